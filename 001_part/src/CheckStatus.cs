/// <summary>
/// 番号の状態
/// </summary>
public enum CheckStatus
{
    NotQuarantined,
    Quarantined,
    Requarantined,
    Released,
    Archived,
    Deleted
}
