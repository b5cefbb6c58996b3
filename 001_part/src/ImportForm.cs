/*
 * Lets the user choose which columns of a CSV, spreadsheet or Access file hold a number and its
 * prefix, previews the first rows, then builds ten-digit numbers from the whole file and processes
 * them on a worker thread. The Load handler shows the path and calls LoadData, which fixes
 * _importMode and, for the chosen source, _sheetName or _tableName and _password.
 * Import_Button_Click relies on those fields to reload the same sheet or table in full. After
 * processing, the quarantine logs of the shared dataStore are saved to a SqliteStore named by
 * targetName, shown in ReportForm2, then cleared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// ファイルから番号を取り込むウィンドウ
/// </summary>
public sealed partial class ImportForm : BaseGridForm
{
    /// <summary>
    /// 番号を取り込むウィンドウを作成する
    /// </summary>
    public ImportForm( IRecordStore store, string target )
    {
        InitializeComponent();
        // The same store is given to NameGroupProcessor and later asked for quarantine logs, so
        // processing and reporting share one instance.
        dataStore = store;
        // Names the SqliteStore that receives the quarantine logs after each import.
        targetName = target;
    }

    /// <summary>
    /// 起動時にファイル名を表示して先頭の行を読み込む
    /// </summary>
    private void ImportForm_Load( object sender, EventArgs e )
    {
        gridGroupBox.Text = GetFilePath();
        LoadData();
    }

    /// <summary>
    /// 拡張子から読み込み方法を決め、先頭10行を表示して列の選択肢をセットする
    /// </summary>
    private void LoadData()
    {
        // Lower-casing lets the extension comparisons below match whatever letter case the file
        // name uses.
        string extension = Path.GetExtension( GetFilePath() ).ToLower();

        try
        {
            if( extension == StringResources.GetString( 696946161 ) || extension == StringResources.GetString( 696946170 ) )
            {
                _importMode = ImportMode.Csv;
            }
            else if( extension == StringResources.GetString( 696946151 ) || extension == StringResources.GetString( 696956840 ) )
            {
                _importMode = ImportMode.Excel;
            }
            else if( extension == StringResources.GetString( 696946128 ) )
            {
                _importMode = ImportMode.Access;
            }
            else
            {
                // Any extension not matched above is read as CSV with a comma separator.
                _importMode = ImportMode.Csv;
            }

            switch( _importMode )
            {
                case ImportMode.Csv:
                    // Only 10 rows are read here as a preview; the import button reads the file
                    // again without the limit.
                    var csv = new CsvTable( GetFilePath(), 10, ',' );
                    _dataTable = csv.CopyDataTable();
                    break;

                case ImportMode.Excel:
                    var book = new AccessDatabase2();
                    string[] sheets = book.GetTableNames( GetFilePath(), GetFileFormat() );
                    // A workbook with no sheets goes to the catch block below, which shows the
                    // message and closes the form.
                    if( sheets.Length == 0 )
                    {
                        throw new Exception( StringResources.GetString( 696946141 ) );
                    }
                    if( sheets.Length == 1 )
                    {
                        _sheetName = sheets[0];
                    }
                    else
                    {
                        // With several sheets the user picks one; a negative index (no choice)
                        // closes the form before the grid or column lists are filled.
                        var choice = new ChoiceForm();
                        choice.SetItems( sheets );
                        choice.ShowDialog();
                        int index = choice.GetSelectedIndex();
                        if( index >= 0 )
                        {
                            _sheetName = sheets[index];
                        }
                        else
                        {
                            Close();
                            return;
                        }
                    }
                    book.LoadTopRows( GetFilePath(), _sheetName, 10, GetFileFormat() );
                    _dataTable = book.GetTable();
                    break;

                case ImportMode.Access:
                    var dialog = new TableSelectDialog( GetFilePath() );
                    dialog.ShowDialog();
                    // The password is kept so the full load on import can open the same database
                    // again.
                    _password = dialog.GetPassword();
                    if( dialog.GetSelectedIndex() >= 0 )
                    {
                        _tableName = dialog.GetTableNames()[dialog.GetSelectedIndex()];
                    }
                    else
                    {
                        Close();
                        return;
                    }
                    var database = new AccessDatabase();
                    database.LoadTopRows( GetFilePath(), _password, _tableName, 10 );
                    _dataTable = database.GetData();
                    break;
            }

            dataGrid.DataSource = _dataTable;
        }
        catch( Exception ex )
        {
            var alert = new MessageAlert( ex.Message, MessageKind.Error );
            alert.ShowMessage();

            // Any read failure closes the window, since there would be no columns to choose from.
            Close();
            return;
        }

        //列の選択肢
        prefixColumnBox.Items.Clear();
        numberColumnBox.Items.Clear();
        // This entry is selected by default and stays selected unless a column name matches below.
        prefixColumnBox.Items.Add( StringResources.GetString( 696945192 ) );
        numberColumnBox.Items.Add( StringResources.GetString( 696945192 ) );
        prefixColumnBox.SelectedItem = StringResources.GetString( 696945192 );
        numberColumnBox.SelectedItem = StringResources.GetString( 696945192 );

        foreach( DataColumn column in _dataTable.Columns )
        {
            prefixColumnBox.Items.Add( column.ToString() );
            numberColumnBox.Items.Add( column.ToString() );

            // A column whose upper-cased name contains the resource text is preselected; if
            // several match, the last one wins because each match overwrites the selection.
            if( column.ColumnName.ToUpper().LastIndexOf( StringResources.GetString( 696945173 ) ) > -1 )
            {
                prefixColumnBox.SelectedItem = column.ColumnName;
            }
            if( column.ColumnName.ToUpper().LastIndexOf( StringResources.GetString( 696945182 ) ) > -1 )
            {
                numberColumnBox.SelectedItem = column.ColumnName;
            }
        }
    }

    /// <summary>
    /// ファイル全体を読み込み、選択した列から10桁の番号を集めて処理し、結果を表示する
    /// </summary>
    private void Import_Button_Click( object sender, EventArgs e )
    {
        DateTime startTime = DateTime.Now;
        MessageAlert alert;

        //-------ファイル全体を読み込む-------
        try
        {
            if( _importMode == ImportMode.Csv )
            {
                // The full file is read here using the mode LoadData fixed, so the grid preview
                // and this data have the same columns.
                var csv = new CsvTable( GetFilePath(), ',' );
                _dataTable = csv.CopyDataTable();
            }
            if( _importMode == ImportMode.Excel )
            {
                var book = new AccessDatabase2();
                AccessDatabase2.DatabaseFormat format = GetFileFormat();
                book.LoadTable( GetFilePath(), _sheetName, format );
                _dataTable = book.GetTable();
            }
            if( _importMode == ImportMode.Access )
            {
                var database = new AccessDatabase();
                database.LoadTable( GetFilePath(), _password, _tableName );
                _dataTable = database.GetData();
            }
        }
        catch( Exception ex )
        {
            alert = new MessageAlert( ex.Message, MessageKind.Error );
            alert.ShowMessage();
            return;
        }

        string prefix = string.Empty;
        string prefixColumn;
        string numberColumn;
        // A non-blank prefix box gives a trimmed fallback prefix, used only for rows whose own
        // value fails the check.
        if( defaultPrefixText.Text.Trim().Length > 0 )
        {
            prefix = defaultPrefixText.Text.Trim();
        }
        prefixColumn = prefixColumnBox.SelectedItem.ToString();
        numberColumn = numberColumnBox.SelectedItem.ToString();

        //-------番号の列が選択されていなかった場合-------
        if( numberColumn.ToLower() == StringResources.GetString( 696946046 ) )
        {
            alert = new MessageAlert( StringResources.GetString( 696946027 ), MessageKind.Warning );
            alert.ShowMessage();
            return;
        }

        //-------10桁の番号を集める-------
        string number;
        var numbers = new List<string>();
        foreach( DataRow row in _dataTable.Rows )
        {
            number = string.Empty;
            // The prefix column value is joined in front only when its selection differs from that
            // same resource string.
            if( prefixColumn.ToLower() != StringResources.GetString( 696946046 ) )
            {
                number = string.Concat( number, row[prefixColumn] );
            }
            number = string.Concat( number, row[numberColumn] );

            // A row is first tried as is: non-digits are stripped, PhoneUtil.IsValidPhone must
            // pass, and only a result of exactly 10 digits is kept; e.g. prefix "03" and number
            // "1234-5678" give "0312345678".
            if( PhoneUtil.IsValidPhone( PhoneUtil.StripNonDigits( number ) ) )
            {
                number = PhoneUtil.StripNonDigits( number );
                if( number.Length == 10 )
                {
                    numbers.Add( number );
                }
            }
            else
            {
                // Otherwise the default prefix is put in front and the same check repeated; rows
                // failing both tries are dropped.
                number = string.Concat( prefix, number );
                if( PhoneUtil.IsValidPhone( PhoneUtil.StripNonDigits( number ) ) )
                {
                    number = PhoneUtil.StripNonDigits( number );
                    if( number.Length == 10 )
                    {
                        numbers.Add( number );
                    }
                }
            }
        }

        //-------別スレッドで処理する-------
        var processor = new NameGroupProcessor( dataStore );
        processor.SetNames( numbers );

        // Flush runs on its own thread; the UI thread polls every 500 ms and pumps messages with
        // DoEvents so the window keeps repainting while both buttons are disabled.
        var worker = new Thread( new ThreadStart( processor.Flush ) );
        worker.Start();
        closeButton.Enabled = false;
        importButton.Enabled = false;
        StartAnimation();
        while( worker.ThreadState != ThreadState.Stopped )
        {
            Thread.Sleep( 500 );
            Application.DoEvents();
        }

        DateTime endTime = DateTime.Now;
        // The time counts from the top of the handler, so it includes reading the file and
        // collecting numbers as well as processing.
        TimeSpan elapsed = endTime.Subtract( startTime );
        StopAnimation();
        statusLabel.Text = string.Concat( StringResources.GetString( 696946105 ), string.Format( StringResources.GetString( 696955479 ), elapsed.TotalMinutes ),
            StringResources.GetString( 696955460 ) );
        closeButton.Enabled = true;
        importButton.Enabled = true;

        //-------結果を保存して表示する-------
        var store = new SqliteStore( targetName );
        try
        {
            // A failure saving the logs only warns; the report below is still shown.
            store.InsertValueList( StringResources.GetString( 696957909 ), dataStore.QuarantineLogs() );
        }
        catch( Exception ex )
        {
            var error = new MessageAlert( ex.Message, MessageKind.Warning );
            error.ShowMessage();
        }

        var report = new ReportForm2( dataStore.QuarantineLogs() );
        report.ShowDialog();
        report.Dispose();
        // Clearing after the report means the next import starts with an empty log in the shared
        // store.
        dataStore.ClearLogs();
    }
}
