/*
 * Shows another player's PVP summary and hero lineup in a popup that closes when its mask is
 * tapped. UpdatePlayerInfoPanel writes rank, power, name, level, icon and win count from a
 * Player_list. UpdatePlayerPetInfo rebuilds the hero photos from PVPProxy.playerPet_List, one
 * HeroPhoto per entry. The two updates read different sources and are called separately.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using JZWLEngine;
using JZWLEngine.Util;
using UnityEngine;

public class PVPPlayerInfoPanel : Panel
{
    #region ------- UI Elements -------
    /// <summary>
    /// 其他玩家的头像
    /// </summary>
    public UISprite pngPlayerIcon;

    public UIAtlas uiAtlas;

    public UILabel txtPVPRank;

    public UILabel txtAllHeroPower;

    public UILabel txtName;

    public UILabel txtLevel;

    public UILabel txtWinCount;

    public Phalanx phalanx;
    #endregion
    /// <summary>
    /// 通过继承INotifier的IProxy类进行数据交互
    /// obtain the proxy at proper time
    /// </summary>
    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        // Mask is null-checked because it may already be gone when the panel is disposed.
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        }
    }

    private void _OnMaskClick(GameObject go)
    {
        Facade.Instance.SendNotification(PVPNote.HIDE_PVP_PLAYERINFO_PANEL);
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification(PVPNote.HIDE_PVP_PLAYERINFO_PANEL);
    }

    public void UpdatePlayerInfoPanel(Player_list rank_player_list)
    {
        txtPVPRank.text = rank_player_list.rank.ToString();//ranking
        txtAllHeroPower.text = rank_player_list.power.ToString();
        txtName.text = rank_player_list.nickname;//name
        txtLevel.text = rank_player_list.player_level.ToString();//level
        // The icon goes through UIUtil.SetPlayerIconSprite instead of being set directly on
        // spriteName as the list rows do.
        UIUtil.SetPlayerIconSprite(pngPlayerIcon, rank_player_list.playerIcon.ToString());
        txtWinCount.text = rank_player_list.win_count.ToString();
    }
    /// <summary>
    /// 获取角色列表信息&布阵信息相关内容    
    /// </summary>
    public void UpdatePlayerPetInfo()
    {
        int count;
        // playerPet_List must be set before this call; reading Length on a null array throws.
        count = proxy.playerPet_List.Length;
        phalanx.Reset(1, count, count);              
        for (int i = 0; i < count; i++)
        {
            // Level, star and grade come from the server entry, while the icon comes from the
            // local hero config looked up by cfg_pet_id.
            phalanx.items[i].GetComponent<HeroPhoto>().UpdateContent(proxy.playerPet_List[i].hero_level, proxy.playerPet_List[i].star, proxy.playerPet_List[i].grade,
                HeroManager.instance.GetAllHeroByPetid(proxy.playerPet_List[i].cfg_pet_id).icon
            );          
        }
    }   
}
