//分享类型
public enum FacebookShareType
{
    /// <summary>
    /// Zero, the default value, is GET_NEW_HERO, so an unset field reads as that type.
    /// </summary>
    GET_NEW_HERO = 0,//获得新英雄
    PVP_FIRST_WIN = 1,//胜利——首次+
	GET_NEW_GOODS =2,//获得道具
    EXPEDITION_REWARD =3//远征章节
}
