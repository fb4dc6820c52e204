/*
 * ScriptableObject asset holding shop speech rows keyed by commodity, shop type and speech type.
 */
using UnityEngine;

public class ShopBossSpeakTpl : ScriptableObject
{
    public ShopBossSpeakTplItem[] tpls;
}

[System.Serializable]
public class ShopBossSpeakTplItem
{
    public int commodity_id;
    public int shop_type;
    public int speak_type;
    public string speak; 

}
