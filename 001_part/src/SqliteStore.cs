using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// 取り込み結果の行を SQLite データベースに保存する
/// </summary>
public sealed class SqliteStore
{
    private string _databasePath;

    public SqliteStore( string databasePath )
    {
        _databasePath = databasePath;
    }

    /// <summary>
    /// テーブルがなければ作り、値を1行ずつ追加する
    /// </summary>
    public void InsertValueList( string tableName, IEnumerable<string> values )
    {
        string table = "\"" + tableName.Replace( "\"", "\"\"" ) + "\"";
        using( var connection = new SqliteConnection( "Data Source=" + _databasePath ) )
        {
            connection.Open();
            using( var transaction = connection.BeginTransaction() )
            {
                using( var create = connection.CreateCommand() )
                {
                    create.CommandText = "CREATE TABLE IF NOT EXISTS " + table + " (Id INTEGER PRIMARY KEY AUTOINCREMENT, Value TEXT)";
                    create.ExecuteNonQuery();
                }
                using( var insert = connection.CreateCommand() )
                {
                    insert.CommandText = "INSERT INTO " + table + " (Value) VALUES (@value)";
                    SqliteParameter parameter = insert.Parameters.Add( "@value", System.Data.DbType.String );
                    foreach( string value in values )
                    {
                        parameter.Value = value;
                        insert.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }
    }
}
