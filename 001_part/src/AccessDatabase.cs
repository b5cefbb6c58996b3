using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

/// <summary>
/// パスワード付きの Access データベースのテーブルを OleDb で読み込む
/// </summary>
public sealed class AccessDatabase
{
    private DataTable _data = new DataTable();

    public DataTable GetData()
    {
        return _data;
    }

    /// <summary>
    /// テーブル名の一覧を返す
    /// </summary>
    public string[] GetTableNames( string filePath, string password )
    {
        return ReadTableNames( BuildConnectionString( filePath, password ), new object[] { null, null, null, "TABLE" } );
    }

    /// <summary>
    /// 接続先のテーブル名の一覧を返す
    /// </summary>
    internal static string[] ReadTableNames( string connectionString, object[] restrictions )
    {
        var names = new List<string>();
        using( var connection = new OleDbConnection( connectionString ) )
        {
            connection.Open();
            DataTable schema = connection.GetOleDbSchemaTable( OleDbSchemaGuid.Tables, restrictions );
            foreach( DataRow row in schema.Rows )
            {
                names.Add( row["TABLE_NAME"].ToString() );
            }
        }
        return names.ToArray();
    }

    /// <summary>
    /// テーブルの先頭の行を読み込む
    /// </summary>
    public void LoadTopRows( string filePath, string password, string tableName, int maxRows )
    {
        _data = ReadRows( BuildConnectionString( filePath, password ), tableName, maxRows );
    }

    /// <summary>
    /// テーブル全体を読み込む
    /// </summary>
    public void LoadTable( string filePath, string password, string tableName )
    {
        _data = ReadRows( BuildConnectionString( filePath, password ), tableName, int.MaxValue );
    }

    /// <summary>
    /// 接続先のテーブルから最大 maxRows 行を読み込む
    /// </summary>
    internal static DataTable ReadRows( string connectionString, string tableName, int maxRows )
    {
        var table = new DataTable();
        using( var connection = new OleDbConnection( connectionString ) )
        {
            var command = new OleDbCommand( "SELECT * FROM [" + tableName.Replace( "]", "]]" ) + "]", connection );
            using( var adapter = new OleDbDataAdapter( command ) )
            {
                adapter.Fill( 0, maxRows, table );
            }
        }
        return table;
    }

    private static string BuildConnectionString( string filePath, string password )
    {
        var builder = new OleDbConnectionStringBuilder();
        builder.Provider = "Microsoft.Jet.OLEDB.4.0";
        builder.DataSource = filePath;
        builder["Jet OLEDB:Database Password"] = password;
        return builder.ConnectionString;
    }
}
