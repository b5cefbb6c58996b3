/// <summary>
/// リストの置き場所
/// </summary>
public enum ConnectionContext
{
    Fileserver,
    Archive
}
