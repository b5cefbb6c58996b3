using System;
using System.IO;

/// <summary>
/// プログラムのフォルダ
/// </summary>
public static class AppPaths
{
    /// <summary>
    /// ユーザーのアプリケーションデータフォルダの下にあるプログラムのフォルダ
    /// </summary>
    public static string AppDataFolder
    {
        get
        {
            return Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "Part" );
        }
    }
}
