/// <summary>
/// 利用状態
/// </summary>
public enum LicenseState
{
    Expired,
    Trial,
    Registered
}
