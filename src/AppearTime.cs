/// <summary>
/// Start and end of three turns, numbered 1 to 6 in order.
/// </summary>
public enum AppearTime
{
    FirstTurnStart = 1,
    FirstTurnEnd = 2,
    SecondTurnStart = 3,
    SecondTurnEnd = 4,
    ThirdTurnStart = 5,
    ThirdTurnEnd = 6,
}
