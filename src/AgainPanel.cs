/*
 * Shows the outcome of a fight: each side's name, level, icon, win or loss marker and hero lineup,
 * with buttons to replay it, watch it again, open the fight statistics, leave the replay or close
 * the panel. GetRewardFightData fills the view and stores the MutualDotaData that the replay and
 * exit buttons later use, so it has to run before those buttons are pressed. Replaying hands the
 * stored data to VersionHelper.LoadFlightHero and adds the DotaModule only when that load calls
 * back. Which of two button groups is shown depends on whether the panel was opened after a fight
 * ended.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Net;
using NetProtocol;
using System;
using JZWLEngine.Net.Protocol;

public class AgainPanel : Panel
{
    #region EXPORT_UNITY_FIELD

    public UIButton close;
    public UIButton again;

    public UIButton btnLookAgain;
    public UIButton btnFightDataRecord;
    public UIButton btnExitReplay;

    public UILabel name1;
    public UILabel level1;
    public UISprite imgItem1;
    public UISprite winOrLose1;

    public UILabel name2;
    public UILabel level2;
    public UISprite imgItem2;
    public UISprite winOrLose2;
    
    public Phalanx ph1;
    public Phalanx ph2;

    public GameObject goParent1;
    public GameObject goParent2;

    #endregion//End EXPORT_UNITY_FIELD

    private MutualDotaData _data;

    /// <summary>
    /// Sprite names for the win and loss markers; GetRewardFightData always gives the two sides
    /// opposite ones.
    /// </summary>
    public string victorySpriteName = "Victory";
    public string failedSpriteName = "Failed";

    #region G_S

    public ChatProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        }
    }

    #endregion//End G_S

    /// <summary>
    /// _Dispose removes exactly these five handlers, so keep the two lists in step.
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(close).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(again).onClick += _OnClickAgain;
        Pool.GetComponent<UIEventListener>(btnLookAgain).onClick += _OnClickLookAgain;
        Pool.GetComponent<UIEventListener>(btnFightDataRecord).onClick += _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnExitReplay).onClick += _OnClickExitReplay;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(close).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(again).onClick -= _OnClickAgain;
        Pool.GetComponent<UIEventListener>(btnLookAgain).onClick -= _OnClickLookAgain;
        Pool.GetComponent<UIEventListener>(btnFightDataRecord).onClick -= _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnExitReplay).onClick -= _OnClickExitReplay;
    }

    private void _OnClickExitReplay(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(DotaNotes.DOTA_CLEAR_UI);
       ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        // The second entry is false; ChatMediator reads the first entry and switches the camera
        // back to the town when the fight is a replay.
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { _data,false });
        Facade.Instance.SendNotification(ChatNotes.HIDE_REPLAY_END);
    }

    private void _OnClickFightRecord(GameObject go)
    {
        Audio.PlayClickOk();
        Pool.Get("GUI_DotaDataUI", Scene.Instance.uiLayer2D);
    }

    private void _OnClickLookAgain(GameObject go)
    {
        // The running fight UI and module are torn down first, then the module is added again with
        // the same data once LoadFlightHero finishes.
        Facade.Instance.SendNotification(DotaNotes.DOTA_CLEAR_UI);
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        Facade.Instance.SendNotification(ChatNotes.HIDE_REPLAY_END);
        
        VersionHelper.instance.LoadFlightHero(_data, () =>
        {
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
        });
    }

    private void _OnClickAgain(GameObject go)
    {

        Audio.PlayClickOk(); 
        VersionHelper.instance.LoadFlightHero(_data, () =>
        {
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
        });
    }

    private void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification(ChatNotes.HIDE_WORLD_OR_GUILD);
        Audio.PlayClickClose();
    }
      
    /// <summary>
    /// isFightEnd selects goParent2 (true) or goParent1 (false). Null data only switches the groups
    /// and leaves the labels and _data as they were. Example: isAttkerWin true gives side 1
    /// victorySpriteName and side 2 failedSpriteName.
    /// </summary>
    public void GetRewardFightData(MutualDotaData data,bool isFightEnd = false)
    {
		Debug.Log("GetRewardFightData"+isFightEnd);
        goParent1.SetActive(!isFightEnd);
        goParent2.SetActive(isFightEnd);

        if (data != null)
        {
			Debug.Log("md != null");
            _data = data;
            name1.text = _data.playerName1;
            level1.text = _data.playerlevel1.ToString();
            // The numeric icon id is used directly as the sprite name.
            imgItem1.spriteName = _data.playerIcon1.ToString();
            winOrLose1.spriteName = _data.isAttkerWin ? victorySpriteName : failedSpriteName;

            name2.text = _data.playerName2;
            level2.text = _data.playerlevel2.ToString();
            imgItem2.spriteName = _data.playerIcon2.ToString();
            winOrLose2.spriteName = _data.isAttkerWin ? failedSpriteName : victorySpriteName;

            _UpdateTeam(_data.dotaMyData, ph1);//战斗英雄
            // Side 2 shows only the first lineup in dotaOppData.
            _UpdateTeam(_data.dotaOppData[0], ph2);
        }
    }

    /// <summary>
    /// A null list leaves the phalanx untouched; otherwise Reset is called with the list length and
    /// item i gets hero i's data through its HeroPhoto.
    /// </summary>
    private void _UpdateTeam(List<HeroData> teamData, Phalanx phalanx)
    {
        if (teamData != null)
        {
            phalanx.Reset(1, teamData.Count, teamData.Count);

            for (int i = 0; i < teamData.Count; i++)
            {
                phalanx.items[i].GetComponent<HeroPhoto>().UpdateContent(teamData[i]);                
            }
        }
    }
}
