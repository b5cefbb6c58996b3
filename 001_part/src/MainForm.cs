using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// メインウィンドウ
/// </summary>
public sealed class MainForm : Form
{
    private IContainer components;
    private GroupBox importGroupBox;
    private Button importNumbersButton;
    private Button importListButton;
    private GroupBox numberGroupBox;
    private TextBox numberText;
    private Button checkButton;
    private Button addButton;
    private Button removeButton;
    private Label statusResultLabel;
    private GroupBox listsGroupBox;
    private ListView listsView;
    private ColumnHeader locationColumn;
    private ColumnHeader prefixColumn;
    private ColumnHeader ageColumn;
    private Button viewButton;
    private Button deleteButton;
    private GroupBox scrubGroupBox;
    private Label defaultPrefixLabel;
    private TextBox defaultPrefixText;
    private Button scrubButton;
    private Label statsLabel;

    /// <summary>
    /// 番号リストの保存先
    /// </summary>
    private IRecordStore _store;

    /// <summary>
    /// 取り込み結果を保存するデータベースのパス
    /// </summary>
    private string _historyPath;

    /// <summary>
    /// 起動中の表示を出してメインウィンドウを作成する
    /// </summary>
    public MainForm( IRecordStore store )
    {
        var splash = new SplashForm();
        splash.Show();
        splash.Refresh();

        InitializeComponent();
        _store = store;
        _store.ConfigureQuarantineFilePath( Path.Combine( AppPaths.AppDataFolder, "Lists" ) );
        _historyPath = Path.Combine( AppPaths.AppDataFolder, "history.db" );
        RefreshLists();

        bool enabled = LicenseStore.CurrentState != LicenseState.Expired;
        importGroupBox.Enabled = enabled;
        numberGroupBox.Enabled = enabled;
        listsGroupBox.Enabled = enabled;
        scrubGroupBox.Enabled = enabled;

        splash.Close();
    }

    /// <summary>
    /// ファイルを選んで番号取り込みウィンドウを開く
    /// </summary>
    private void ImportNumbers_Button_Click( object sender, EventArgs e )
    {
        string path = ChooseFile();
        if( path == null )
        {
            return;
        }
        var form = new ImportForm( _store, _historyPath );
        form.SetFilePath( path );
        form.ShowDialog( this );
        form.Dispose();
        RefreshLists();
    }

    /// <summary>
    /// 公開されたリストファイルを取り込み、結果を表示する
    /// </summary>
    private void ImportList_Button_Click( object sender, EventArgs e )
    {
        string path = ChooseFile();
        if( path == null )
        {
            return;
        }
        try
        {
            new FileImporter( _store ).Write( path );
        }
        catch( Exception ex )
        {
            ShowError( ex );
        }
        var report = new ReportForm2( _store.QuarantineLogs() );
        report.ShowDialog( this );
        report.Dispose();
        _store.ClearLogs();
        RefreshLists();
    }

    /// <summary>
    /// 番号を自分のリストに追加または削除し、状態を表示する
    /// </summary>
    private void Number_Button_Click( object sender, EventArgs e )
    {
        string number = numberText.Text.Trim();
        try
        {
            if( sender == addButton )
            {
                _store.Record( ConnectionContext.Archive, number, DateTime.Today );
            }
            else if( sender == removeButton )
            {
                _store.Archive( ConnectionContext.Archive, number, DateTime.Today );
            }
            statusResultLabel.Text = _store.DetermineQuarantineStatus( number ).ToString();
        }
        catch( Exception ex )
        {
            statusResultLabel.Text = string.Empty;
            ShowError( ex );
        }
        RefreshLists();
    }

    /// <summary>
    /// 選んだリストの番号を表示する
    /// </summary>
    private void View_Button_Click( object sender, EventArgs e )
    {
        if( listsView.SelectedItems.Count == 0 )
        {
            return;
        }
        ListViewItem item = listsView.SelectedItems[0];
        try
        {
            new ReportForm2( _store.ListEntries( item.SubItems[1].Text, (ConnectionContext) item.Tag ) ).ShowDialog( this );
        }
        catch( Exception ex )
        {
            ShowError( ex );
        }
    }

    /// <summary>
    /// 選んだリストを削除する
    /// </summary>
    private void Delete_Button_Click( object sender, EventArgs e )
    {
        if( listsView.SelectedItems.Count == 0 )
        {
            return;
        }
        ListViewItem item = listsView.SelectedItems[0];
        _store.Delete( (ConnectionContext) item.Tag, item.SubItems[1].Text );
        RefreshLists();
    }

    /// <summary>
    /// 表をリストと照合し、結果をファイルに書き出して件数を表示する
    /// </summary>
    private void Scrub_Button_Click( object sender, EventArgs e )
    {
        string path = ChooseFile();
        if( path == null )
        {
            return;
        }

        DataTable result;
        QueryStats stats;
        try
        {
            DataTable table = new CsvTable( path, ',' ).CopyDataTable();
            var columns = new List<string>();
            foreach( DataColumn column in table.Columns )
            {
                columns.Add( column.ColumnName );
            }

            int numberIndex = Choose( "番号の列", columns.ToArray() );
            if( numberIndex < 0 )
            {
                return;
            }
            int prefixIndex = Choose( "先頭3桁の列", columns.ToArray() );
            string prefixColumnName = prefixIndex < 0 ? string.Empty : columns[prefixIndex];
            int optionIndex = Choose( "結果の形", Enum.GetNames( typeof( FilterOptions ) ) );
            if( optionIndex < 0 )
            {
                return;
            }
            var option = (FilterOptions) Enum.GetValues( typeof( FilterOptions ) ).GetValue( optionIndex );

            result = _store.Filter( table, defaultPrefixText.Text.Trim(), prefixColumnName, columns[numberIndex], option, out stats );
        }
        catch( Exception ex )
        {
            ShowError( ex );
            return;
        }

        using( var dialog = new SaveFileDialog() )
        {
            if( dialog.ShowDialog( this ) == DialogResult.OK )
            {
                new TableWriter( result, ',', dialog.FileName ).WriteFile();
            }
        }
        statsLabel.Text = string.Format( "対象 {0} / 対象外 {1} / 解除 {2} / その他 {3} / 不正 {4}",
            stats.QuarantinedCount, stats.NotQuarantinedCount, stats.ReleasedCount, stats.OtherCount, stats.InvalidCount );
    }

    /// <summary>
    /// 保持しているリストの一覧を読み直す
    /// </summary>
    private void RefreshLists()
    {
        listsView.Items.Clear();
        try
        {
            foreach( ConnectionContext location in new[] { ConnectionContext.Fileserver, ConnectionContext.Archive } )
            {
                foreach( KeyValuePair<string, int> count in _store.Counts( location ) )
                {
                    string age = count.Value == int.MaxValue ? "-" : count.Value.ToString();
                    var item = new ListViewItem( new[] { location.ToString(), count.Key, age } );
                    item.Tag = location;
                    listsView.Items.Add( item );
                }
            }
        }
        catch( Exception ex )
        {
            ShowError( ex );
        }
    }

    /// <summary>
    /// ファイルを選ぶ。選ばなかったときは null
    /// </summary>
    private string ChooseFile()
    {
        using( var dialog = new OpenFileDialog() )
        {
            return dialog.ShowDialog( this ) == DialogResult.OK ? dialog.FileName : null;
        }
    }

    /// <summary>
    /// 一覧から1つを選ばせる。選ばなかったときは -1
    /// </summary>
    private int Choose( string title, string[] items )
    {
        var choice = new ChoiceForm();
        choice.Text = title;
        choice.SetItems( items );
        choice.ShowDialog( this );
        return choice.GetSelectedIndex();
    }

    private static void ShowError( Exception ex )
    {
        var alert = new MessageAlert( ex.Message, MessageKind.Error );
        alert.ShowMessage();
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing && components != null )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        importGroupBox = new GroupBox();
        importNumbersButton = new Button();
        importListButton = new Button();
        numberGroupBox = new GroupBox();
        numberText = new TextBox();
        checkButton = new Button();
        addButton = new Button();
        removeButton = new Button();
        statusResultLabel = new Label();
        listsGroupBox = new GroupBox();
        listsView = new ListView();
        locationColumn = new ColumnHeader();
        prefixColumn = new ColumnHeader();
        ageColumn = new ColumnHeader();
        viewButton = new Button();
        deleteButton = new Button();
        scrubGroupBox = new GroupBox();
        defaultPrefixLabel = new Label();
        defaultPrefixText = new TextBox();
        scrubButton = new Button();
        statsLabel = new Label();
        importGroupBox.SuspendLayout();
        numberGroupBox.SuspendLayout();
        listsGroupBox.SuspendLayout();
        scrubGroupBox.SuspendLayout();
        SuspendLayout();
        //
        // importGroupBox
        //
        importGroupBox.Controls.Add( importNumbersButton );
        importGroupBox.Controls.Add( importListButton );
        importGroupBox.Location = new Point( 8, 8 );
        importGroupBox.Name = "importGroupBox";
        importGroupBox.Size = new Size( 544, 52 );
        importGroupBox.TabIndex = 0;
        importGroupBox.TabStop = false;
        importGroupBox.Text = "取り込み";
        //
        // importNumbersButton
        //
        importNumbersButton.Location = new Point( 8, 19 );
        importNumbersButton.Name = "importNumbersButton";
        importNumbersButton.Size = new Size( 200, 23 );
        importNumbersButton.TabIndex = 0;
        importNumbersButton.Text = "番号を取り込む...";
        importNumbersButton.UseVisualStyleBackColor = true;
        importNumbersButton.Click += new EventHandler( ImportNumbers_Button_Click );
        //
        // importListButton
        //
        importListButton.Location = new Point( 216, 19 );
        importListButton.Name = "importListButton";
        importListButton.Size = new Size( 200, 23 );
        importListButton.TabIndex = 1;
        importListButton.Text = "リストファイルを取り込む...";
        importListButton.UseVisualStyleBackColor = true;
        importListButton.Click += new EventHandler( ImportList_Button_Click );
        //
        // numberGroupBox
        //
        numberGroupBox.Controls.Add( numberText );
        numberGroupBox.Controls.Add( checkButton );
        numberGroupBox.Controls.Add( addButton );
        numberGroupBox.Controls.Add( removeButton );
        numberGroupBox.Controls.Add( statusResultLabel );
        numberGroupBox.Location = new Point( 8, 66 );
        numberGroupBox.Name = "numberGroupBox";
        numberGroupBox.Size = new Size( 544, 52 );
        numberGroupBox.TabIndex = 1;
        numberGroupBox.TabStop = false;
        numberGroupBox.Text = "番号";
        //
        // numberText
        //
        numberText.Location = new Point( 8, 20 );
        numberText.Name = "numberText";
        numberText.Size = new Size( 110, 20 );
        numberText.TabIndex = 0;
        //
        // checkButton
        //
        checkButton.Location = new Point( 126, 19 );
        checkButton.Name = "checkButton";
        checkButton.Size = new Size( 75, 23 );
        checkButton.TabIndex = 1;
        checkButton.Text = "確認";
        checkButton.UseVisualStyleBackColor = true;
        checkButton.Click += new EventHandler( Number_Button_Click );
        //
        // addButton
        //
        addButton.Location = new Point( 207, 19 );
        addButton.Name = "addButton";
        addButton.Size = new Size( 75, 23 );
        addButton.TabIndex = 2;
        addButton.Text = "追加";
        addButton.UseVisualStyleBackColor = true;
        addButton.Click += new EventHandler( Number_Button_Click );
        //
        // removeButton
        //
        removeButton.Location = new Point( 288, 19 );
        removeButton.Name = "removeButton";
        removeButton.Size = new Size( 75, 23 );
        removeButton.TabIndex = 3;
        removeButton.Text = "削除";
        removeButton.UseVisualStyleBackColor = true;
        removeButton.Click += new EventHandler( Number_Button_Click );
        //
        // statusResultLabel
        //
        statusResultLabel.AutoSize = true;
        statusResultLabel.Location = new Point( 375, 24 );
        statusResultLabel.Name = "statusResultLabel";
        statusResultLabel.TabIndex = 4;
        //
        // listsGroupBox
        //
        listsGroupBox.Controls.Add( listsView );
        listsGroupBox.Controls.Add( viewButton );
        listsGroupBox.Controls.Add( deleteButton );
        listsGroupBox.Location = new Point( 8, 124 );
        listsGroupBox.Name = "listsGroupBox";
        listsGroupBox.Size = new Size( 544, 200 );
        listsGroupBox.TabIndex = 2;
        listsGroupBox.TabStop = false;
        listsGroupBox.Text = "保持しているリスト";
        //
        // listsView
        //
        listsView.Columns.AddRange( new ColumnHeader[] { locationColumn, prefixColumn, ageColumn } );
        listsView.FullRowSelect = true;
        listsView.HideSelection = false;
        listsView.Location = new Point( 8, 19 );
        listsView.MultiSelect = false;
        listsView.Name = "listsView";
        listsView.Size = new Size( 445, 172 );
        listsView.TabIndex = 0;
        listsView.View = View.Details;
        //
        // locationColumn
        //
        locationColumn.Text = "場所";
        locationColumn.Width = 150;
        //
        // prefixColumn
        //
        prefixColumn.Text = "先頭3桁";
        prefixColumn.Width = 120;
        //
        // ageColumn
        //
        ageColumn.Text = "日数";
        ageColumn.Width = 120;
        //
        // viewButton
        //
        viewButton.Location = new Point( 461, 19 );
        viewButton.Name = "viewButton";
        viewButton.Size = new Size( 75, 23 );
        viewButton.TabIndex = 1;
        viewButton.Text = "表示";
        viewButton.UseVisualStyleBackColor = true;
        viewButton.Click += new EventHandler( View_Button_Click );
        //
        // deleteButton
        //
        deleteButton.Location = new Point( 461, 48 );
        deleteButton.Name = "deleteButton";
        deleteButton.Size = new Size( 75, 23 );
        deleteButton.TabIndex = 2;
        deleteButton.Text = "削除";
        deleteButton.UseVisualStyleBackColor = true;
        deleteButton.Click += new EventHandler( Delete_Button_Click );
        //
        // scrubGroupBox
        //
        scrubGroupBox.Controls.Add( defaultPrefixLabel );
        scrubGroupBox.Controls.Add( defaultPrefixText );
        scrubGroupBox.Controls.Add( scrubButton );
        scrubGroupBox.Controls.Add( statsLabel );
        scrubGroupBox.Location = new Point( 8, 330 );
        scrubGroupBox.Name = "scrubGroupBox";
        scrubGroupBox.Size = new Size( 544, 74 );
        scrubGroupBox.TabIndex = 3;
        scrubGroupBox.TabStop = false;
        scrubGroupBox.Text = "照合";
        //
        // defaultPrefixLabel
        //
        defaultPrefixLabel.AutoSize = true;
        defaultPrefixLabel.Location = new Point( 8, 23 );
        defaultPrefixLabel.Name = "defaultPrefixLabel";
        defaultPrefixLabel.TabIndex = 0;
        defaultPrefixLabel.Text = "既定の先頭3桁";
        //
        // defaultPrefixText
        //
        defaultPrefixText.Location = new Point( 126, 20 );
        defaultPrefixText.MaxLength = 3;
        defaultPrefixText.Name = "defaultPrefixText";
        defaultPrefixText.Size = new Size( 43, 20 );
        defaultPrefixText.TabIndex = 1;
        //
        // scrubButton
        //
        scrubButton.Location = new Point( 207, 19 );
        scrubButton.Name = "scrubButton";
        scrubButton.Size = new Size( 156, 23 );
        scrubButton.TabIndex = 2;
        scrubButton.Text = "表を照合する...";
        scrubButton.UseVisualStyleBackColor = true;
        scrubButton.Click += new EventHandler( Scrub_Button_Click );
        //
        // statsLabel
        //
        statsLabel.AutoSize = true;
        statsLabel.Location = new Point( 8, 50 );
        statsLabel.Name = "statsLabel";
        statsLabel.TabIndex = 3;
        //
        // MainForm
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 560, 412 );
        Controls.Add( importGroupBox );
        Controls.Add( numberGroupBox );
        Controls.Add( listsGroupBox );
        Controls.Add( scrubGroupBox );
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        Name = "MainForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "番号リスト";
        importGroupBox.ResumeLayout( false );
        numberGroupBox.ResumeLayout( false );
        numberGroupBox.PerformLayout();
        listsGroupBox.ResumeLayout( false );
        scrubGroupBox.ResumeLayout( false );
        scrubGroupBox.PerformLayout();
        ResumeLayout( false );
    }
}
