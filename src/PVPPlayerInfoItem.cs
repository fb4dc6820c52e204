/*
 * Fills one opponent row on the PVP panel and handles its two clicks. PVPPanel passes a
 * Player_list_hero to UpdatePVPPlayerInfo, which stores it and its player_id. The icon click asks
 * PVPProxy for that player's details and opens the info panel with a Player_list copied from the
 * stored fields. The challenge click records the id on the proxy and sends CHECK_CHALLENGE_TIME.
 * UpdatePVPPlayerInfo has to run before either click, since both read what it stored.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using JZWLEngine;
using JZWLEngine.Util;
using UnityEngine;

public class PVPPlayerInfoItem : MonoBehaviour
{
    public UISprite playerIcon;

    public UILabel txtplayerName;

    public UILabel txtplayerFightPower;

    public UILabel txtplayerLevel;

    public UILabel txtplayerRank;

    public UIButton challengeBtn;

    /// <summary>
    /// Copy of player_id kept for the challenge click.
    /// </summary>
    private long _player_Id;

    private Player_list_hero _playerListInfo;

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

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the pair must stay matched.
        Pool.GetComponent<UIEventListener>(playerIcon.gameObject).onClick += _OnBtnPlayerImageClick;
        Pool.GetComponent<UIEventListener>(challengeBtn.gameObject).onClick += _OnBtnChallengeClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(playerIcon.gameObject).onClick -= _OnBtnPlayerImageClick;
        Pool.GetComponent<UIEventListener>(challengeBtn.gameObject).onClick -= _OnBtnChallengeClick;
        _playerListInfo = null;
    }

    private void _OnBtnPlayerImageClick(GameObject go)
    {
        Audio.PlayClickOk();
        proxy.GetPlayerInfo(_playerListInfo.player_id);
        // A Player_list is built field by field because this note is sent a Player_list, as the
        // rank rows also send, while the row holds a Player_list_hero.
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_PLAYERINFO_PANEL, new Player_list
        {
            nickname = _playerListInfo.nickname,
            player_id = _playerListInfo.player_id,
            player_level = _playerListInfo.player_level,
            playerIcon = _playerListInfo.playerIcon,
            power = _playerListInfo.power,
            rank = _playerListInfo.rank,
            win_count = _playerListInfo.win_count
        });
    }

    private void _OnBtnChallengeClick(GameObject go)
    {
        Audio.PlayClickOk();   

        //check if we have yet set team
        if (HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)FormationPanelType.TYPE_PVP).Count == 0)
        {
            Hint.Show(OTManager.Get("PVP_no_pvp_defend_team"));
            return;
        }    
        proxy.currentChallengePlayerId = _player_Id;
        Facade.Instance.SendNotification(PVPNote.CHECK_CHALLENGE_TIME);
    }

    public void UpdatePVPPlayerInfo(Player_list_hero playerinfo)
    {
        _playerListInfo = playerinfo;

        playerIcon.spriteName = playerinfo.playerIcon.ToString();
        txtplayerName.text = playerinfo.nickname;
        txtplayerFightPower.text = playerinfo.power.ToString();
        txtplayerLevel.text = playerinfo.player_level.ToString();
        txtplayerRank.text = playerinfo.rank.ToString();
        _player_Id = playerinfo.player_id;
    }

}
