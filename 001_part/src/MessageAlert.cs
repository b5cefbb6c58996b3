using System.Windows.Forms;

/// <summary>
/// 種類に合ったアイコンでメッセージを表示する
/// </summary>
public sealed class MessageAlert
{
    private string _message;
    private MessageKind _kind;

    public MessageAlert( string message, MessageKind kind )
    {
        _message = message;
        _kind = kind;
    }

    public void ShowMessage()
    {
        MessageBoxIcon icon = _kind == MessageKind.Error ? MessageBoxIcon.Error : MessageBoxIcon.Warning;
        MessageBox.Show( _message, Application.ProductName, MessageBoxButtons.OK, icon );
    }
}
