/// <summary>
/// リストの置き場所(XmlImport は Fileserver、WebsiteDownload は Archive の別名)
/// </summary>
public enum ConnectionContext
{
    Fileserver,
    Archive,
    XmlImport = Fileserver,
    WebsiteDownload = Archive
}
