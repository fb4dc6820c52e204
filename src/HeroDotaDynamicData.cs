/// <summary>
/// Plain holders: drop coin and count, one of them also flagging its own team.
/// </summary>
public class HeroDotaDynamicData
{
    public bool isMine;																	//自己队伍
    public int dropCoin;
    public int dropCount;
}

public class HeroDrop
{
    public int coin;
    public int dropCount;
}
