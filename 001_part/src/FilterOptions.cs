/// <summary>
/// 照合結果の絞り込みと並べ替え
/// </summary>
public enum FilterOptions
{
    None,
    FilterQuarantined,
    SortStatusThenAge
}
