/// <summary>
/// 照合結果の件数
/// </summary>
public struct QueryStats
{
    public int RowCount;
    public int PageCount;
    public int TotalRows;
    public int PageSize;
    public int PageIndex;
}
