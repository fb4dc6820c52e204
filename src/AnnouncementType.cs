/// <summary>
/// Numbered announcement kinds, starting at 1, so no member is zero.
/// </summary>
public enum AnnouncementType
{
    heroList = 1,
    activeLevel = 2,
    chargeStore = 3,
    boxUI = 4,
    PvPModule = 5,
    ghModule = 6,
    browser = 7,
    weixin = 8
}
