/*
 * Writes a DataTable to a delimited text file: a header line of formatted column names, then one
 * line per row, with fields joined by the given separator character. WriteFile overwrites any
 * existing file at the path.
 */
using System;
using System.Text;
using System.Data;
using System.IO;

public sealed class TableWriter
{
    private DataTable _Rows;
    private char _Separator;
    private string _FilePath;

    public TableWriter(DataTable rows, char separator, string filePath)
    {
        _Rows = rows;
        _Separator = separator;
        _FilePath = filePath;
    }

    public void WriteFile()
    {
        string columnNames = GetHeader();

        using (StreamWriter sw = new StreamWriter(_FilePath, false))
        {
            sw.WriteLine(columnNames);
            foreach (DataRow row in _Rows.Rows)
            {
                string tmpRow = string.Empty;
                int counter = 0;
                // Each item's text has one resource string replaced by another and is then wrapped
                // in the first string on both sides; DBNull items become empty text. The separator
                // follows every item but the last, so three items get two separators.
                foreach (object item in row.ItemArray)
                {
                    string tmpItem = item.ToString();
                    tmpItem = tmpItem.Replace(StringResources.GetString(696949584), StringResources.GetString(696949592));
                    tmpItem = StringResources.GetString(696949584) + tmpItem + StringResources.GetString(696949584);

                    counter++;
                    if (counter < row.ItemArray.Length)
                    {
                        tmpItem += _Separator;
                    }
                    tmpRow += tmpItem;
                }
                sw.WriteLine(tmpRow);
            }
        }
    }

    private string GetHeader()
    {
        string columns = string.Empty;

        int counter = 0;
        foreach (DataColumn col in _Rows.Columns)
        {
            // Column names go through a resource format string instead of the replace-and-wrap
            // step used for row values.
            columns += string.Format(StringResources.GetString(696949571), col.ColumnName);

            counter++;
            if (counter < _Rows.Columns.Count)
            {
                columns += _Separator;
            }
        }
        return columns;
    }
}
