/// <summary>
/// ファイルの種類による読み込み方法
/// </summary>
public enum ImportMode
{
    Csv,
    Excel,
    Access
}
