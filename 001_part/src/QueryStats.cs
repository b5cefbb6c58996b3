/// <summary>
/// 照合結果の件数
/// </summary>
public struct QueryStats
{
    public int OtherCount;
    public int QuarantinedCount;
    public int InvalidCount;
    public int NotQuarantinedCount;
    public int ReleasedCount;
}
