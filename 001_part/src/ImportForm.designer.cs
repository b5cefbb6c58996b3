/// <summary>
/// ファイルから番号を取り込むウィンドウ
/// </summary>
public sealed partial class ImportForm
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.GroupBox Win_Box;

    private System.Windows.Forms.ComboBox prefixColumnBox;
    private System.Windows.Forms.Label prefixColumnLabel;
    private System.Windows.Forms.MaskedTextBox defaultPrefixText;
    private System.Windows.Forms.Label defaultPrefixLabel;
    private System.Windows.Forms.ComboBox numberColumnBox;
    private System.Windows.Forms.Label numberColumnLabel;
    protected System.Windows.Forms.Button importButton;
    private System.Windows.Forms.Label Label1;

    /// <summary>
    /// 読み込んだデータ
    /// </summary>
    private System.Data.DataTable _dataTable;

    /// <summary>
    /// ファイルの種類による読み込み方法
    /// </summary>
    private ImportMode _importMode;

    /// <summary>
    /// 選択したシート名
    /// </summary>
    private string _sheetName = string.Empty;

    /// <summary>
    /// 選択したテーブル名
    /// </summary>
    private string _tableName = string.Empty;

    /// <summary>
    /// データベースのパスワード
    /// </summary>
    private string _password = string.Empty;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コードエディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ImportForm ) );
        Win_Box = new System.Windows.Forms.GroupBox();
        importButton = new System.Windows.Forms.Button();
        numberColumnBox = new System.Windows.Forms.ComboBox();
        numberColumnLabel = new System.Windows.Forms.Label();
        defaultPrefixText = new System.Windows.Forms.MaskedTextBox();
        defaultPrefixLabel = new System.Windows.Forms.Label();
        prefixColumnBox = new System.Windows.Forms.ComboBox();
        prefixColumnLabel = new System.Windows.Forms.Label();
        Label1 = new System.Windows.Forms.Label();
        gridGroupBox.SuspendLayout();
        Win_Box.SuspendLayout();
        SuspendLayout();
        //
        // gridGroupBox
        //
        gridGroupBox.Controls.Add( Label1 );
        gridGroupBox.Size = new System.Drawing.Size( 605, 218 );
        gridGroupBox.Controls.SetChildIndex( Label1, 0 );
        //
        // closeButton
        //
        closeButton.Image = Resources2.GetCloseImage();
        closeButton.Location = new System.Drawing.Point( 7, 286 );
        //
        // statusLabel
        //
        statusLabel.Location = new System.Drawing.Point( 109, 291 );
        statusLabel.Size = new System.Drawing.Size( 0, 13 );
        statusLabel.Text = string.Empty;
        //
        // Win_Box
        //
        Win_Box.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        Win_Box.Controls.Add( importButton );
        Win_Box.Controls.Add( numberColumnBox );
        Win_Box.Controls.Add( numberColumnLabel );
        Win_Box.Controls.Add( defaultPrefixText );
        Win_Box.Controls.Add( defaultPrefixLabel );
        Win_Box.Controls.Add( prefixColumnBox );
        Win_Box.Controls.Add( prefixColumnLabel );
        Win_Box.Location = new System.Drawing.Point( 57, 222 );
        Win_Box.Name = StringResources.GetString( 696953904 );
        Win_Box.Size = new System.Drawing.Size( 495, 59 );
        Win_Box.TabIndex = 4;
        Win_Box.TabStop = false;
        Win_Box.Text = StringResources.GetString( 696945162 );
        //
        // importButton
        //
        importButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        importButton.Image = (System.Drawing.Image) resources.GetObject( StringResources.GetString( 696958372 ) );
        importButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        importButton.Location = new System.Drawing.Point( 399, 29 );
        importButton.Name = StringResources.GetString( 696958362 );
        importButton.Size = new System.Drawing.Size( 85, 23 );
        importButton.TabIndex = 5;
        importButton.Text = StringResources.GetString( 696945275 );
        importButton.UseVisualStyleBackColor = true;
        importButton.Click += new System.EventHandler( Import_Button_Click );
        //
        // numberColumnBox
        //
        numberColumnBox.FormattingEnabled = true;
        numberColumnBox.Location = new System.Drawing.Point( 254, 31 );
        numberColumnBox.Name = StringResources.GetString( 696945254 );
        numberColumnBox.Size = new System.Drawing.Size( 121, 21 );
        numberColumnBox.TabIndex = 5;
        //
        // numberColumnLabel
        //
        numberColumnLabel.AutoSize = true;
        numberColumnLabel.Location = new System.Drawing.Point( 254, 16 );
        numberColumnLabel.Name = StringResources.GetString( 696958657 );
        numberColumnLabel.Size = new System.Drawing.Size( 116, 13 );
        numberColumnLabel.TabIndex = 4;
        numberColumnLabel.Text = StringResources.GetString( 696945246 );
        //
        // defaultPrefixText
        //
        defaultPrefixText.Location = new System.Drawing.Point( 149, 32 );
        defaultPrefixText.Mask = StringResources.GetString( 696945336 );
        defaultPrefixText.Name = StringResources.GetString( 696945314 );
        defaultPrefixText.Size = new System.Drawing.Size( 43, 20 );
        defaultPrefixText.TabIndex = 3;
        //
        // defaultPrefixLabel
        //
        defaultPrefixLabel.AutoSize = true;
        defaultPrefixLabel.Location = new System.Drawing.Point( 146, 16 );
        defaultPrefixLabel.Name = StringResources.GetString( 696958709 );
        defaultPrefixLabel.Size = new System.Drawing.Size( 94, 13 );
        defaultPrefixLabel.TabIndex = 2;
        defaultPrefixLabel.Text = StringResources.GetString( 696945304 );
        //
        // prefixColumnBox
        //
        prefixColumnBox.FormattingEnabled = true;
        prefixColumnBox.Location = new System.Drawing.Point( 6, 32 );
        prefixColumnBox.Name = StringResources.GetString( 696945392 );
        prefixColumnBox.Size = new System.Drawing.Size( 121, 21 );
        prefixColumnBox.TabIndex = 1;
        //
        // prefixColumnLabel
        //
        prefixColumnLabel.AutoSize = true;
        prefixColumnLabel.Location = new System.Drawing.Point( 6, 16 );
        prefixColumnLabel.Name = StringResources.GetString( 696951700 );
        prefixColumnLabel.Size = new System.Drawing.Size( 95, 13 );
        prefixColumnLabel.TabIndex = 0;
        prefixColumnLabel.Text = StringResources.GetString( 696945383 );
        //
        // Label1
        //
        Label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        Label1.AutoSize = true;
        Label1.Font = new System.Drawing.Font( StringResources.GetString( 696954661 ), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            (byte) 0 );
        Label1.Location = new System.Drawing.Point( 196, 184 );
        Label1.Name = StringResources.GetString( 696958749 );
        Label1.Size = new System.Drawing.Size( 226, 13 );
        Label1.TabIndex = 1;
        Label1.Text = StringResources.GetString( 696945372 );
        Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // ImportForm
        //
        AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
        ClientSize = new System.Drawing.Size( 606, 314 );
        Controls.Add( Win_Box );
        Name = StringResources.GetString( 696945453 );
        Text = StringResources.GetString( 696945438 );
        Load += new System.EventHandler( ImportForm_Load );
        Controls.SetChildIndex( statusLabel, 0 );
        Controls.SetChildIndex( Win_Box, 0 );
        Controls.SetChildIndex( closeButton, 0 );
        Controls.SetChildIndex( gridGroupBox, 0 );
        gridGroupBox.ResumeLayout( false );
        gridGroupBox.PerformLayout();
        Win_Box.ResumeLayout( false );
        Win_Box.PerformLayout();
        ResumeLayout( false );
        PerformLayout();
    }
}
