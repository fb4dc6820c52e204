/// <summary>
/// Pick-up kinds; Default is 0, the value an unset field holds.
/// </summary>
public enum PickUpType
{
    Default = 0,
    Gold = 1,
    EXP = 2,
    Goods = 3,
    Mercenary = 4,
    Diamond = 5,
}
