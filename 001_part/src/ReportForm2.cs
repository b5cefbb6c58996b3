using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 処理結果の行を表示するウィンドウ
/// </summary>
public sealed class ReportForm2 : Form
{
    private IContainer components;
    private TextBox reportText;
    private Button closeButton;

    /// <summary>
    /// 結果の行を表示するウィンドウを作成する
    /// </summary>
    public ReportForm2( string[] lines )
    {
        InitializeComponent();
        reportText.Lines = lines;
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
        reportText = new TextBox();
        closeButton = new Button();
        SuspendLayout();
        //
        // reportText
        //
        reportText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        reportText.BackColor = Color.White;
        reportText.Location = new Point( 2, 1 );
        reportText.Multiline = true;
        reportText.Name = "reportText";
        reportText.ReadOnly = true;
        reportText.ScrollBars = ScrollBars.Both;
        reportText.Size = new Size( 476, 227 );
        reportText.TabIndex = 0;
        reportText.WordWrap = false;
        //
        // closeButton
        //
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.Image = Resources2.GetCloseImage();
        closeButton.ImageAlign = ContentAlignment.MiddleLeft;
        closeButton.Location = new Point( 393, 234 );
        closeButton.Name = "closeButton";
        closeButton.Size = new Size( 85, 23 );
        closeButton.TabIndex = 1;
        closeButton.Text = "閉じる";
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new EventHandler( Close_Button_Click );
        //
        // ReportForm2
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 480, 262 );
        Controls.Add( closeButton );
        Controls.Add( reportText );
        Name = "ReportForm2";
        StartPosition = FormStartPosition.CenterParent;
        Text = "結果";
        ResumeLayout( false );
        PerformLayout();
    }
}
