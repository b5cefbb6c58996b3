/*
 * Publishes a list of names to an IRecordStore under ConnectionContext.Archive, grouped by their
 * first three characters and dated today.
 */
using System;
using System.Collections.Generic;

public sealed class NameGroupProcessor : IMessageWriter
{
    private IRecordStore _Parent;
    private List<string> _Names;

    public NameGroupProcessor(IRecordStore parent)
    {
        _Parent = parent;
    }
    public List<string> GetNames()
    {
        return _Names;
    }
    public void SetNames(List<string> value)
    {
        _Names = value;
    }
    public void Write(string filePath)
    {
        throw new NotSupportedException();
    }
    public void Write(List<string> transactions)
    {
        // The stored list is the caller's own object, and Flush sorts it in place, so the caller
        // sees its order change.
        this.SetNames(transactions);
        this.Flush();
    }
    public void Flush()
    {
        List<string> transactions = this.GetNames();
        // Sorting puts equal prefixes next to each other, so each prefix is published once;
        // CompareTo uses culture-sensitive ordering. Calling Flush before any names are set throws
        // on the null list.
        transactions.Sort(delegate(string x, string y) { return x.CompareTo(y); });

        string prefix = string.Empty;
        string lastPrefix = string.Empty;

        List<ImportEntry> currentTrans = new List<ImportEntry>();
        foreach (string trans in this.GetNames())
        {
            // Each name needs at least three characters; the code keeps everything from index 3
            // on, so ABC123 gives prefix ABC and code 123.
            prefix = trans.Substring(0, 3);
            if (prefix != lastPrefix)
            {
                if (lastPrefix != string.Empty)
                {
                    _Parent.Publish(ConnectionContext.Archive, currentTrans, DateTime.Today, lastPrefix, false);
                    currentTrans.Clear();
                }
                lastPrefix = prefix;
            }
            ImportEntry entry = new ImportEntry();
            entry.SetCode(trans.Substring(3));
            entry.SetKind(QuarantineActionType.Add);
            currentTrans.Add(entry);
        }
        // An empty list still publishes once, with an empty prefix.
        _Parent.Publish(ConnectionContext.Archive, currentTrans, DateTime.Today, prefix, false);
    }
}
