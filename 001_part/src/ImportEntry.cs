/// <summary>
/// Holds one imported code and its add/remove kind. The code stays null until it is set.
/// </summary>
public sealed class ImportEntry
{
    private string _Code;
    private QuarantineActionType _Kind;

    public ImportEntry()
    {
    }

    public string GetCode()
    {
        return _Code;
    }

    public void SetCode(string value)
    {
        _Code = value;
    }

    public QuarantineActionType GetKind()
    {
        return _Kind;
    }

    public void SetKind(QuarantineActionType value)
    {
        _Kind = value;
    }
}
