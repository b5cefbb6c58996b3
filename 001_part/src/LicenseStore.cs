/*
 * Keeps a six-field usage record in a text file under AppPaths.AppDataFolder and checks the
 * pattern of a ten-character registration code. Every static method that touches the file calls
 * ResolvePaths first, so the path fields are set before use. SaveRecord overwrites the file with
 * one prefixed line per field; LoadRecord splits it back into lines and key/value pairs, leaving
 * any missing field empty. CurrentState is a shared flag that starts as Expired and is set by
 * Program at startup.
 */
using System;
using System.IO;

/// <summary>
/// 利用情報ファイルの保存と登録コードの確認
/// </summary>
public sealed class LicenseStore
{
    /// <summary>
    /// 現在の利用状態
    /// </summary>
    public static LicenseState CurrentState = LicenseState.Expired;

    /// <summary>
    /// Both paths stay empty until ResolvePaths runs, and are recomputed on every call rather than
    /// cached.
    /// </summary>
    private static string _folderPath = string.Empty;
    private static string _filePath = string.Empty;

    /// <summary>
    /// 利用情報ファイルのフォルダとパスを決める
    /// </summary>
    private static void ResolvePaths()
    {
        string folder = AppPaths.AppDataFolder;
        string file = Path.Combine( folder, StringResources.GetString( 696945784 ) );
        _folderPath = folder;
        _filePath = file;
    }

    /// <summary>
    /// 利用情報をファイルに書き込む
    /// </summary>
    public static void SaveRecord( string installDate, string code, string extra1, string extra2, string extra3, string version )
    {
        ResolvePaths();
        // Creating the folder first lets the StreamWriter open the file on a first run.
        if( !Directory.Exists( _folderPath ) )
        {
            Directory.CreateDirectory( _folderPath );
        }

        // Passing false overwrites the file, so it only ever holds the latest six lines.
        using( var writer = new StreamWriter( _filePath, false ) )
        {
            writer.WriteLine( StringResources.GetString( 696945749 ) + installDate );
            writer.WriteLine( StringResources.GetString( 696945735 ) + code );
            writer.WriteLine( StringResources.GetString( 696945849 ) + extra1 );
            writer.WriteLine( StringResources.GetString( 696945832 ) + extra2 );
            writer.WriteLine( StringResources.GetString( 696945816 ) + extra3 );
            writer.WriteLine( StringResources.GetString( 696945805 ) + version );
        }
    }

    /// <summary>
    /// 利用情報ファイルがあるか
    /// </summary>
    public static bool HasRecord()
    {
        ResolvePaths();
        return File.Exists( _filePath );
    }

    /// <summary>
    /// 利用情報ファイルの最後の項目を返す
    /// </summary>
    public static string ReadStoredCode()
    {
        // Only the version field is returned, not the code field.
        string installDate, code, extra1, extra2, extra3, version;
        LoadRecord( out installDate, out code, out extra1, out extra2, out extra3, out version );
        return version;
    }

    /// <summary>
    /// 利用情報をファイルから読み込む
    /// </summary>
    public static void LoadRecord( out string installDate, out string code, out string extra1, out string extra2, out string extra3, out string version )
    {
        ResolvePaths();
        installDate = string.Empty;
        code = string.Empty;
        extra1 = string.Empty;
        extra2 = string.Empty;
        extra3 = string.Empty;
        version = string.Empty;

        // A missing file leaves all six outputs empty instead of throwing.
        if( File.Exists( _filePath ) )
        {
            using( var reader = new StreamReader( _filePath ) )
            {
                string[] lines = reader.ReadToEnd().Split( '\n' );
                foreach( string line in lines )
                {
                    // Text before the first '>' is the key and text up to a second '>' is the
                    // value; anything after a second '>' is lost, and lines without '>' are
                    // skipped.
                    string[] parts = line.Split( '>' );
                    if( parts.Length > 1 )
                    {
                        string key = parts[0];
                        string value = parts[1].Replace( StringResources.GetString( 696945962 ), string.Empty );

                        // Unknown keys are ignored; if a key appears twice, the later line wins.
                        if( key == StringResources.GetString( 696945891 ) )
                        {
                            installDate = value;
                        }
                        else if( key == StringResources.GetString( 696945874 ) )
                        {
                            code = value;
                        }
                        else if( key == StringResources.GetString( 696958610 ) )
                        {
                            extra1 = value;
                        }
                        else if( key == StringResources.GetString( 696958672 ) )
                        {
                            extra2 = value;
                        }
                        else if( key == StringResources.GetString( 696945861 ) )
                        {
                            extra3 = value;
                        }
                        else if( key == StringResources.GetString( 696945975 ) )
                        {
                            version = value;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 10文字の登録コードが正しいか確認する
    /// </summary>
    public bool IsValidCode( string code )
    {
        // The code must be ten characters: positions 0-1, 2-3, 6-7 and 8-9 are two-digit numbers
        // divisible by 9, 7, 3 and 8 in turn, and positions 4 and 5 are letters. A null code
        // throws on Length.
        if( code.Length != 10 )
        {
            return false;
        }

        string part1 = code.Substring( 0, 2 );
        if( !char.IsNumber( part1, 0 ) || !char.IsNumber( part1, 1 ) )
        {
            return false;
        }
        // For example "27" passes since 27 % 9 = 0, while "28" fails; "00" passes every
        // divisibility test.
        if( Convert.ToInt32( part1 ) % 9 != 0 )
        {
            return false;
        }

        string part2 = code.Substring( 2, 2 );
        if( !char.IsNumber( part2, 0 ) || !char.IsNumber( part2, 1 ) )
        {
            return false;
        }
        if( Convert.ToInt32( part2 ) % 7 != 0 )
        {
            return false;
        }

        string part3 = code.Substring( 4, 1 );
        if( !char.IsLetter( part3, 0 ) )
        {
            return false;
        }

        string part4 = code.Substring( 5, 1 );
        if( !char.IsLetter( part4, 0 ) )
        {
            return false;
        }

        string part5 = code.Substring( 6, 2 );
        if( !char.IsNumber( part5, 0 ) || !char.IsNumber( part5, 1 ) )
        {
            return false;
        }
        if( Convert.ToInt32( part5 ) % 3 != 0 )
        {
            return false;
        }

        string part6 = code.Substring( 8, 2 );
        if( !char.IsNumber( part6, 0 ) || !char.IsNumber( part6, 1 ) )
        {
            return false;
        }
        if( Convert.ToInt32( part6 ) % 8 != 0 )
        {
            return false;
        }

        return true;
    }
}
