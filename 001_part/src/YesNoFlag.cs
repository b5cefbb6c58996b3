/// <summary>
/// 取り込む番号の種類
/// </summary>
public enum YesNoFlag
{
    No,
    Yes
}
