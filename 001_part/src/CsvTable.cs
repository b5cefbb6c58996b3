using System.Data;
using System.IO;

/// <summary>
/// 区切り文字のテキストファイルを表に読み込む。先頭行が列名になる
/// </summary>
public sealed class CsvTable
{
    private DataTable _table = new DataTable();

    /// <summary>
    /// 先頭行の後の最大 maxRows 行を読み込む
    /// </summary>
    public CsvTable( string filePath, int maxRows, char separator )
    {
        using( var reader = new StreamReader( filePath ) )
        {
            string line = reader.ReadLine();
            if( line == null )
            {
                return;
            }
            foreach( string name in line.Split( separator ) )
            {
                _table.Columns.Add( name.Trim() );
            }

            while( _table.Rows.Count < maxRows && ( line = reader.ReadLine() ) != null )
            {
                if( line.Trim().Length == 0 )
                {
                    continue;
                }
                string[] values = line.Split( separator );
                DataRow row = _table.NewRow();
                for( int i = 0; i < values.Length && i < _table.Columns.Count; i++ )
                {
                    row[i] = values[i].Trim();
                }
                _table.Rows.Add( row );
            }
        }
    }

    /// <summary>
    /// ファイル全体を読み込む
    /// </summary>
    public CsvTable( string filePath, char separator ) : this( filePath, int.MaxValue, separator )
    {
    }

    /// <summary>
    /// 読み込んだ表のコピーを返す
    /// </summary>
    public DataTable CopyDataTable()
    {
        return _table.Copy();
    }
}
