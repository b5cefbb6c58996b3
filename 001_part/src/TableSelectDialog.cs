using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// データベースのパスワードを入力してテーブルを選ぶウィンドウ
/// </summary>
public sealed class TableSelectDialog : Form
{
    private IContainer components;
    private Label passwordLabel;
    private TextBox passwordText;
    private Button listButton;
    private ListBox tableList;
    private Button okButton;
    private string _filePath;
    private string[] _tableNames = new string[0];
    private int _selectedIndex = -1;

    /// <summary>
    /// テーブル選択ウィンドウを作成する
    /// </summary>
    public TableSelectDialog( string filePath )
    {
        InitializeComponent();
        _filePath = filePath;
    }

    public string GetPassword()
    {
        return passwordText.Text;
    }

    /// <summary>
    /// 選んだテーブルの番号(選ばずに閉じたときは -1)
    /// </summary>
    public int GetSelectedIndex()
    {
        return _selectedIndex;
    }

    public string[] GetTableNames()
    {
        return _tableNames;
    }

    /// <summary>
    /// 入力したパスワードでデータベースを開いてテーブルを一覧にする
    /// </summary>
    private void List_Button_Click( object sender, EventArgs e )
    {
        try
        {
            _tableNames = new AccessDatabase().GetTableNames( _filePath, passwordText.Text );
            tableList.Items.Clear();
            tableList.Items.AddRange( _tableNames );
        }
        catch( Exception ex )
        {
            var alert = new MessageAlert( ex.Message, MessageKind.Error );
            alert.ShowMessage();
        }
    }

    /// <summary>
    /// 選んだテーブルを記録してウィンドウを閉じる
    /// </summary>
    private void OK_Button_Click( object sender, EventArgs e )
    {
        _selectedIndex = tableList.SelectedIndex;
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
        passwordLabel = new Label();
        passwordText = new TextBox();
        listButton = new Button();
        tableList = new ListBox();
        okButton = new Button();
        SuspendLayout();
        //
        // passwordLabel
        //
        passwordLabel.AutoSize = true;
        passwordLabel.Location = new Point( 8, 11 );
        passwordLabel.Name = "passwordLabel";
        passwordLabel.TabIndex = 0;
        passwordLabel.Text = "パスワード";
        //
        // passwordText
        //
        passwordText.Location = new Point( 80, 8 );
        passwordText.Name = "passwordText";
        passwordText.Size = new Size( 111, 20 );
        passwordText.TabIndex = 1;
        passwordText.UseSystemPasswordChar = true;
        //
        // listButton
        //
        listButton.Location = new Point( 197, 6 );
        listButton.Name = "listButton";
        listButton.Size = new Size( 75, 23 );
        listButton.TabIndex = 2;
        listButton.Text = "開く";
        listButton.UseVisualStyleBackColor = true;
        listButton.Click += new EventHandler( List_Button_Click );
        //
        // tableList
        //
        tableList.Location = new Point( 8, 36 );
        tableList.Name = "tableList";
        tableList.Size = new Size( 264, 160 );
        tableList.TabIndex = 3;
        //
        // okButton
        //
        okButton.Image = Resources2.GetOkImage();
        okButton.ImageAlign = ContentAlignment.MiddleLeft;
        okButton.Location = new Point( 197, 202 );
        okButton.Name = "okButton";
        okButton.Size = new Size( 75, 23 );
        okButton.TabIndex = 4;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler( OK_Button_Click );
        //
        // TableSelectDialog
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 280, 233 );
        Controls.Add( okButton );
        Controls.Add( tableList );
        Controls.Add( listButton );
        Controls.Add( passwordText );
        Controls.Add( passwordLabel );
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "TableSelectDialog";
        StartPosition = FormStartPosition.CenterParent;
        Text = "テーブルの選択";
        ResumeLayout( false );
        PerformLayout();
    }
}
