/*
 * Shows resultLog.txt from the application's startup folder in a read-only box and tells the
 * caller through Tag whether OK was pressed. The OK button sets Tag to "OK" before closing; the
 * other button closes without touching Tag. Callers read Tag after ShowDialog returns. If the file
 * cannot be read, an error is shown and Application.Exit is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed class LicenseForm : Form
{
    private IContainer components;
    private TextBox resultText;
    private GroupBox buttonGroupBox;
    private Button noViewButton;
    private Button okButton;

    /// <summary>
    /// 起動フォルダのテキストファイル(resultLog.txt)を表示するウィンドウを作成する
    /// </summary>
    public LicenseForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 起動時にテキストファイルを読み込んで表示する
    /// </summary>
    private void Result_Form_Load( object sender, EventArgs e )
    {
        try
        {
            using( var sr = new StreamReader( Path.Combine( Application.StartupPath, "resultLog.txt" ) ) )
            {
                resultText.Text = sr.ReadToEnd();
                sr.Close();
            }
            // Puts the caret after the last character with nothing selected.
            resultText.Select( resultText.Text.Length, 0 );
        }
        catch
        {
            var alert = new MessageAlert( "resultLog.txt ファイルがない", MessageKind.Error );
            alert.ShowMessage();

            Application.Exit();
        }
    }

    /// <summary>
    /// OKを返さずにウィンドウを閉じる
    /// </summary>
    private void NoView_Button_Click( object sender, EventArgs e )
    {
        Close();
    }

    /// <summary>
    /// OKを返してウィンドウを閉じる
    /// </summary>
    private void OK_Button_Click( object sender, EventArgs e )
    {
        // Program.CheckLicense compares Tag with "OK" after the dialog closes.
        Tag = "OK";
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
        var resources = new ComponentResourceManager( typeof( LicenseForm ) );
        resultText = new TextBox();
        buttonGroupBox = new GroupBox();
        noViewButton = new Button();
        okButton = new Button();
        buttonGroupBox.SuspendLayout();
        SuspendLayout();
        //
        // resultText
        //
        resultText.BackColor = Color.White;
        resultText.Font = new Font( StringResources.GetString( 696954661 ), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0 );
        resultText.ForeColor = Color.Black;
        resultText.Location = new Point( 2, 1 );
        resultText.Multiline = true;
        resultText.Name = StringResources.GetString( 696946597 );
        resultText.ReadOnly = true;
        resultText.ScrollBars = ScrollBars.Vertical;
        resultText.Size = new Size( 667, 227 );
        resultText.TabIndex = 0;
        //
        // buttonGroupBox
        //
        buttonGroupBox.Controls.Add( noViewButton );
        buttonGroupBox.Controls.Add( okButton );
        buttonGroupBox.Location = new Point( 177, 234 );
        buttonGroupBox.Name = StringResources.GetString( 696953904 );
        buttonGroupBox.Size = new Size( 307, 51 );
        buttonGroupBox.TabIndex = 1;
        buttonGroupBox.TabStop = false;
        buttonGroupBox.Text = StringResources.GetString( 696946578 );
        //
        // noViewButton
        //
        noViewButton.Image = (Image) Resources2.GetCancelImage();
        noViewButton.ImageAlign = ContentAlignment.MiddleLeft;
        noViewButton.Location = new Point( 191, 19 );
        noViewButton.Name = StringResources.GetString( 696946646 );
        noViewButton.Size = new Size( 75, 23 );
        noViewButton.TabIndex = 1;
        noViewButton.Text = StringResources.GetString( 696946628 );
        noViewButton.UseVisualStyleBackColor = true;
        noViewButton.Click += new EventHandler( NoView_Button_Click );
        //
        // okButton
        //
        okButton.Image = (Image) Resources2.GetOkImage();
        okButton.ImageAlign = ContentAlignment.MiddleLeft;
        okButton.Location = new Point( 36, 19 );
        okButton.Name = StringResources.GetString( 696945713 );
        okButton.Size = new Size( 75, 23 );
        okButton.TabIndex = 0;
        okButton.Text = StringResources.GetString( 696945697 );
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler( OK_Button_Click );
        //
        // LicenseForm
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 672, 290 );
        Controls.Add( buttonGroupBox );
        Controls.Add( resultText );
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Icon = (Icon) resources.GetObject( StringResources.GetString( 696952517 ) );
        Name = StringResources.GetString( 696945708 );
        Text = StringResources.GetString( 696945689 );
        Load += new EventHandler( Result_Form_Load );
        buttonGroupBox.ResumeLayout( false );
        ResumeLayout( false );
        PerformLayout();
    }
}
