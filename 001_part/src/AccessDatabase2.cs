using System.Data;
using System.Data.OleDb;

/// <summary>
/// Excel ブックのシートを OleDb で読み込む
/// </summary>
public sealed class AccessDatabase2
{
    /// <summary>
    /// ブックの形式
    /// </summary>
    public enum DatabaseFormat
    {
        Excel97,
        Excel2007
    }

    private DataTable _table = new DataTable();

    public DataTable GetTable()
    {
        return _table;
    }

    /// <summary>
    /// シート名の一覧を返す
    /// </summary>
    public string[] GetTableNames( string filePath, DatabaseFormat format )
    {
        return AccessDatabase.ReadTableNames( BuildConnectionString( filePath, format ), null );
    }

    /// <summary>
    /// シートの先頭の行を読み込む
    /// </summary>
    public void LoadTopRows( string filePath, string sheetName, int maxRows, DatabaseFormat format )
    {
        _table = AccessDatabase.ReadRows( BuildConnectionString( filePath, format ), sheetName, maxRows );
    }

    /// <summary>
    /// シート全体を読み込む
    /// </summary>
    public void LoadTable( string filePath, string sheetName, DatabaseFormat format )
    {
        _table = AccessDatabase.ReadRows( BuildConnectionString( filePath, format ), sheetName, int.MaxValue );
    }

    private static string BuildConnectionString( string filePath, DatabaseFormat format )
    {
        var builder = new OleDbConnectionStringBuilder();
        builder.DataSource = filePath;
        if( format == DatabaseFormat.Excel2007 )
        {
            builder.Provider = "Microsoft.ACE.OLEDB.12.0";
            builder["Extended Properties"] = "Excel 12.0 Xml;HDR=YES";
        }
        else
        {
            builder.Provider = "Microsoft.Jet.OLEDB.4.0";
            builder["Extended Properties"] = "Excel 8.0;HDR=YES";
        }
        return builder.ConnectionString;
    }
}
