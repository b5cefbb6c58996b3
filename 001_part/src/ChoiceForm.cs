using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 一覧から1つを選ぶウィンドウ
/// </summary>
public sealed class ChoiceForm : Form
{
    private IContainer components;
    private ListBox itemList;
    private Button okButton;
    private int _selectedIndex = -1;

    /// <summary>
    /// 選択ウィンドウを作成する
    /// </summary>
    public ChoiceForm()
    {
        InitializeComponent();
    }

    public void SetItems( string[] items )
    {
        itemList.Items.Clear();
        itemList.Items.AddRange( items );
    }

    /// <summary>
    /// 選んだ項目の番号(選ばずに閉じたときは -1)
    /// </summary>
    public int GetSelectedIndex()
    {
        return _selectedIndex;
    }

    /// <summary>
    /// 選んだ項目を記録してウィンドウを閉じる
    /// </summary>
    private void OK_Button_Click( object sender, EventArgs e )
    {
        _selectedIndex = itemList.SelectedIndex;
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
        itemList = new ListBox();
        okButton = new Button();
        SuspendLayout();
        //
        // itemList
        //
        itemList.Location = new Point( 8, 8 );
        itemList.Name = "itemList";
        itemList.Size = new Size( 264, 186 );
        itemList.TabIndex = 0;
        itemList.DoubleClick += new EventHandler( OK_Button_Click );
        //
        // okButton
        //
        okButton.Image = Resources2.GetOkImage();
        okButton.ImageAlign = ContentAlignment.MiddleLeft;
        okButton.Location = new Point( 197, 202 );
        okButton.Name = "okButton";
        okButton.Size = new Size( 75, 23 );
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler( OK_Button_Click );
        //
        // ChoiceForm
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 280, 233 );
        Controls.Add( okButton );
        Controls.Add( itemList );
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ChoiceForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "選択";
        ResumeLayout( false );
    }
}
