using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 現在の利用状態を表示するウィンドウ
/// </summary>
public sealed class AboutForm : Form
{
    private IContainer components;
    private Label stateLabel;
    private Button closeButton;

    /// <summary>
    /// 利用状態を表示するウィンドウを作成する
    /// </summary>
    public AboutForm()
    {
        InitializeComponent();
        stateLabel.Text = "利用状態: " + LicenseStore.CurrentState;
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
        stateLabel = new Label();
        closeButton = new Button();
        SuspendLayout();
        //
        // stateLabel
        //
        stateLabel.AutoSize = true;
        stateLabel.Font = new Font( FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Point, 0 );
        stateLabel.Location = new Point( 20, 24 );
        stateLabel.Name = "stateLabel";
        stateLabel.TabIndex = 0;
        //
        // closeButton
        //
        closeButton.Image = Resources2.GetCloseImage();
        closeButton.ImageAlign = ContentAlignment.MiddleLeft;
        closeButton.Location = new Point( 187, 72 );
        closeButton.Name = "closeButton";
        closeButton.Size = new Size( 85, 23 );
        closeButton.TabIndex = 1;
        closeButton.Text = "閉じる";
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new EventHandler( Close_Button_Click );
        //
        // AboutForm
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 280, 104 );
        Controls.Add( closeButton );
        Controls.Add( stateLabel );
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AboutForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "バージョン情報";
        ResumeLayout( false );
        PerformLayout();
    }
}
