/// <summary>
/// メッセージの種類
/// </summary>
public enum MessageKind
{
    Error,
    Warning
}
