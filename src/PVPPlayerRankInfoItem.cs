/*
 * Renders one row of the ranking list and opens that player's info popup when tapped. PVPRankPanel
 * feeds each row a Player_list through UpdatePlayerRankInfo, which stores it and picks the rank
 * display. Ranks 1 to 3 get a medal sprite, an empty rank label and a tinted background. Every
 * other rank gets localized rank text and a white background. A tap asks PVPProxy for the player's
 * details and sends the stored object itself with SHOW_PVP_PLAYERINFO_PANEL.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine;
using JZWLEngine.Managers;
using UnityEngine;

public class PVPPlayerRankInfoItem : MonoBehaviour
{
    private const string FIRSTSP = "pvp_rank_1st";

    private const string SECONDSP = "pvp_rank_2nd";

    private const string THIRDSP = "pvp_rank_3rd";

    private const string LV = "LV.";

    #region UI Elements
    public UILabel txtRank;

    public UILabel txtNickName;

    public UILabel txtLevel;

    public UISprite imgPlayerIcon;

    public UISprite spRank;

    public UISprite spBg;
    #endregion

    private Player_list _playerRankInfo;

    /// <summary>
    /// Each channel is divided by 255 to give Unity's 0 to 1 colour range. Being public, the value
    /// can be changed per instance.
    /// </summary>
    public Color FIRSTCOLOR = new Color(243 / 255f, 131 / 255f, 65 / 255f);

    public Color SECONDCOLOR = new Color(240 / 255f, 182 / 255f, 98 / 255f);

    public Color THIRDCOLOR = new Color(212 / 255f, 190 / 255f, 140 / 255f);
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

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnPVPPlayerRankInfoItemClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnPVPPlayerRankInfoItemClick;
        _playerRankInfo = null;
    }

    private void _OnPVPPlayerRankInfoItemClick(GameObject go)
    {
        Audio.PlayClickOk();
        proxy.GetPlayerInfo(_playerRankInfo.player_id);
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_PLAYERINFO_PANEL, _playerRankInfo);        
    }

    public void UpdatePlayerRankInfo(Player_list playerRankInfo)
    {
        _playerRankInfo = playerRankInfo;
        txtNickName.text = playerRankInfo.nickname;

        imgPlayerIcon.spriteName = playerRankInfo.playerIcon.ToString();

        // For example, rank 7 takes the default case: the medal sprite is cleared and the label is
        // formatted with "7".
        switch (playerRankInfo.rank)
        {
            case 1:
                spRank.spriteName = FIRSTSP;
                txtRank.text = string.Empty;
                spBg.color = FIRSTCOLOR;
                break;
            case 2:
                spRank.spriteName = SECONDSP;
                txtRank.text = string.Empty;
                spBg.color = SECONDCOLOR;
                break;
            case 3:
                spRank.spriteName = THIRDSP; ;
                txtRank.text = string.Empty;
                spBg.color = THIRDCOLOR;
                break;
            default:
                spRank.spriteName = string.Empty;
                txtRank.text = OTManager.Get("PVP_pvp_rank_list", playerRankInfo.rank.ToString());
                spBg.color = Color.white;
                break;
        }

        txtLevel.text = playerRankInfo.player_level.ToString();
    }

}
