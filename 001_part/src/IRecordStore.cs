using System;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// 番号リストの保存先
/// </summary>
public interface IRecordStore
{
    CheckStatus DetermineQuarantineStatus( string quarantineReferenceCode );
    void Publish( ConnectionContext location, List<ImportEntry> quarantineFiles, DateTime date, string quarantineReferenceCode, bool replaceExisting );
    void Record( ConnectionContext location, string quarantineReferenceCode, DateTime date );
    void Archive( ConnectionContext location, string quarantineReferenceCode, DateTime date );
    void Delete( ConnectionContext location, string quarantineReferenceCode );
    bool IsPLU( string quarantineReferenceCode );
    string[] QuarantineLogs();
    void ClearLogs();
    Dictionary<string, int> Counts( ConnectionContext location );
    string QuarantineShortName( string quarantineReferenceCode );
    DateTime FetchOverrideDate( string quarantineReferenceCode, ConnectionContext location );
    int DetermineFileAge( string quarantineReferenceCode, ConnectionContext location );
    DataTable Filter( DataTable source, string defaultPrefix, string prefixCol, string numberCol, FilterOptions identifyBy, out QueryStats tracking );
    void ConfigureQuarantineFilePath( string quarantineFilePath );
    string[] ListEntries( string quarantineReferenceCode, ConnectionContext location );
}
