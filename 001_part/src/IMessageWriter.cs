using System.Collections.Generic;

/// <summary>
/// 番号を受け取って保存先に渡す
/// </summary>
public interface IMessageWriter
{
    void Write( string filePath );
    void Write( List<string> transactions );
    void Flush();
}
