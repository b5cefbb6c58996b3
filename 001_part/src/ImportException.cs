/*
 * Exception whose Message is always one fixed resource string, whatever the context.
 */
using System;
using System.Text;

public sealed class ImportException : Exception
{
    public ImportException()
    {
    }
    public override string Message
    {
        get
        {
            return StringResources.GetString(696949155);
        }
    }
}
