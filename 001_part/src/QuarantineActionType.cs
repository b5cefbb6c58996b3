/// <summary>
/// 取り込む番号の種類(追加か削除か)
/// </summary>
public enum QuarantineActionType
{
    Add,
    Remove
}
