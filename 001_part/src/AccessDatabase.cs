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
        var names = new List<string>();
        using( var connection = new OleDbConnection( BuildConnectionString( filePath, password ) ) )
        {
            connection.Open();
            DataTable schema = connection.GetOleDbSchemaTable( OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" } );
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
        Load( filePath, password, tableName, maxRows );
    }

    /// <summary>
    /// テーブル全体を読み込む
    /// </summary>
    public void LoadTable( string filePath, string password, string tableName )
    {
        Load( filePath, password, tableName, int.MaxValue );
    }

    private void Load( string filePath, string password, string tableName, int maxRows )
    {
        _data = new DataTable();
        using( var connection = new OleDbConnection( BuildConnectionString( filePath, password ) ) )
        {
            var command = new OleDbCommand( "SELECT * FROM [" + tableName.Replace( "]", "]]" ) + "]", connection );
            using( var adapter = new OleDbDataAdapter( command ) )
            {
                adapter.Fill( 0, maxRows, _data );
            }
        }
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
