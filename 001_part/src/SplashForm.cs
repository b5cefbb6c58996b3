/*
 * Borderless, centred window with no taskbar entry that shows a logo and a title label inside a
 * bordered panel, with no behaviour beyond building these controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 起動中に表示するウィンドウ
/// </summary>
public sealed class SplashForm : Form
{
    private IContainer components;
    private Panel framePanel;
    private Label titleLabel;
    private PictureBox logoPicture;

    /// <summary>
    /// 起動中に表示するウィンドウを作成する
    /// </summary>
    public SplashForm()
    {
        InitializeComponent();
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
        framePanel = new Panel();
        logoPicture = new PictureBox();
        titleLabel = new Label();
        framePanel.SuspendLayout();
        ( (ISupportInitialize) logoPicture ).BeginInit();
        SuspendLayout();
        //
        // framePanel
        //
        framePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        framePanel.BorderStyle = BorderStyle.FixedSingle;
        framePanel.Controls.Add( logoPicture );
        framePanel.Controls.Add( titleLabel );
        framePanel.Cursor = Cursors.AppStarting;
        framePanel.Location = new Point( 1, 0 );
        framePanel.Name = StringResources.GetString( 696945938 );
        framePanel.Size = new Size( 390, 94 );
        framePanel.TabIndex = 0;
        //
        // logoPicture
        //
        logoPicture.Image = Resources2.GetLogoImage();
        logoPicture.Location = new Point( 112, 23 );
        logoPicture.Name = StringResources.GetString( 696951225 );
        logoPicture.Size = new Size( 50, 51 );
        logoPicture.TabIndex = 1;
        logoPicture.TabStop = false;
        //
        // titleLabel
        //
        titleLabel.AutoSize = true;
        titleLabel.Font = new Font( StringResources.GetString( 696954661 ), 20f, FontStyle.Regular, GraphicsUnit.Point, 0 );
        titleLabel.Location = new Point( 161, 30 );
        titleLabel.Name = StringResources.GetString( 696951700 );
        titleLabel.Size = new Size( 134, 31 );
        titleLabel.TabIndex = 0;
        titleLabel.Text = StringResources.GetString( 696945921 );
        //
        // SplashForm
        //
        AutoScaleDimensions = new SizeF( 6f, 13f );
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size( 391, 94 );
        Controls.Add( framePanel );
        FormBorderStyle = FormBorderStyle.None;
        Name = StringResources.GetString( 696946032 );
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringResources.GetString( 696946032 );
        framePanel.ResumeLayout( false );
        framePanel.PerformLayout();
        ( (ISupportInitialize) logoPicture ).EndInit();
        ResumeLayout( false );
    }
}
