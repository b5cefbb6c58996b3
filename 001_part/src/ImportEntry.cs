/// <summary>
/// Holds one imported code and its yes/no kind. The code stays null until it is set.
/// </summary>
public sealed class ImportEntry
{
    private string _Date;
    private YesNoFlag _TransType;

    public ImportEntry()
    {
    }

    public string GetCode()
    {
        return _Date;
    }

    public void SetCode(string value)
    {
        _Date = value;
    }

    public YesNoFlag GetKind()
    {
        return _TransType;
    }

    public void SetKind(YesNoFlag value)
    {
        _TransType = value;
    }
}
