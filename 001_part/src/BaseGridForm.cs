using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// ファイルの内容を表に表示するウィンドウの共通部分
/// </summary>
public class BaseGridForm : Form
{
    private IContainer components;
    protected GroupBox gridGroupBox;
    protected DataGridView dataGrid;
    protected Button closeButton;
    protected Label statusLabel;
    private ProgressBar busyBar;

    /// <summary>
    /// 保存先
    /// </summary>
    protected IRecordStore dataStore;

    /// <summary>
    /// 結果を保存するデータベースのパス
    /// </summary>
    protected string targetName = string.Empty;

    private string _filePath = string.Empty;

    /// <summary>
    /// 表を表示するウィンドウを作成する
    /// </summary>
    public BaseGridForm()
    {
        InitializeComponent();
    }

    public string GetFilePath()
    {
        return _filePath;
    }

    public void SetFilePath( string value )
    {
        _filePath = value;
    }

    /// <summary>
    /// 拡張子からブックの形式を決める
    /// </summary>
    public AccessDatabase2.DatabaseFormat GetFileFormat()
    {
        if( Path.GetExtension( _filePath ).ToLower() == ".xlsx" )
        {
            return AccessDatabase2.DatabaseFormat.Excel2007;
        }
        return AccessDatabase2.DatabaseFormat.Excel97;
    }

    /// <summary>
    /// 処理中の表示を始める
    /// </summary>
    protected void StartAnimation()
    {
        busyBar.Visible = true;
        Cursor = Cursors.WaitCursor;
    }

    /// <summary>
    /// 処理中の表示を終える
    /// </summary>
    protected void StopAnimation()
    {
        busyBar.Visible = false;
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// ウィンドウを閉じる
    /// </summary>
    private void Close_Button_Click( object sender, EventArgs e )
    {
        Close();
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
        gridGroupBox = new GroupBox();
        dataGrid = new DataGridView();
        closeButton = new Button();
        statusLabel = new Label();
        busyBar = new ProgressBar();
        gridGroupBox.SuspendLayout();
        ( (ISupportInitialize) dataGrid ).BeginInit();
        SuspendLayout();
        //
        // gridGroupBox
        //
        gridGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        gridGroupBox.Controls.Add( dataGrid );
        gridGroupBox.Location = new Point( 0, 0 );
        gridGroupBox.Name = "gridGroupBox";
        gridGroupBox.Size = new Size( 605, 218 );
        gridGroupBox.TabIndex = 0;
        gridGroupBox.TabStop = false;
        //
        // dataGrid
        //
        dataGrid.AllowUserToAddRows = false;
        dataGrid.AllowUserToDeleteRows = false;
        dataGrid.Dock = DockStyle.Fill;
        dataGrid.Name = "dataGrid";
        dataGrid.ReadOnly = true;
        dataGrid.TabIndex = 0;
        //
        // closeButton
        //
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        closeButton.ImageAlign = ContentAlignment.MiddleLeft;
        closeButton.Location = new Point( 7, 286 );
        closeButton.Name = "closeButton";
        closeButton.Size = new Size( 85, 23 );
        closeButton.TabIndex = 1;
        closeButton.Text = "閉じる";
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new EventHandler( Close_Button_Click );
        //
        // statusLabel
        //
        statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        statusLabel.AutoSize = true;
        statusLabel.Location = new Point( 109, 291 );
        statusLabel.Name = "statusLabel";
        statusLabel.TabIndex = 2;
        //
        // busyBar
        //
        busyBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        busyBar.Location = new Point( 494, 288 );
        busyBar.MarqueeAnimationSpeed = 30;
        busyBar.Name = "busyBar";
        busyBar.Size = new Size( 100, 18 );
        busyBar.Style = ProgressBarStyle.Marquee;
        busyBar.Visible = false;
        //
        // BaseGridForm
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 606, 314 );
        Controls.Add( busyBar );
        Controls.Add( statusLabel );
        Controls.Add( closeButton );
        Controls.Add( gridGroupBox );
        Name = "BaseGridForm";
        gridGroupBox.ResumeLayout( false );
        ( (ISupportInitialize) dataGrid ).EndInit();
        ResumeLayout( false );
        PerformLayout();
    }
}
