using System.Drawing;

/// <summary>
/// 画面で使う画像(空白の仮画像)
/// </summary>
public static class Resources2
{
    public static Image GetLogoImage()
    {
        return new Bitmap( 50, 51 );
    }

    public static Image GetCancelImage()
    {
        return new Bitmap( 16, 16 );
    }

    public static Image GetOkImage()
    {
        return new Bitmap( 16, 16 );
    }

    public static Image GetCloseImage()
    {
        return new Bitmap( 16, 16 );
    }
}
