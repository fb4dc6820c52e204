/// <summary>
/// Day of the week an activity chapter opens; numbered as System.DayOfWeek, since callers compare
/// the two as ints.
/// </summary>
public enum Week
{
    Sunday = 0,
    Monday = 1,
    Tuesday = 2,
    Wednesday = 3,
    Thursday = 4,
    Friday = 5,
    Saturday = 6,
}
