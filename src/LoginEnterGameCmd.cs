/*
 * Runs when the login completes. On the first entry it registers the game's feature modules and
 * sends the initial server requests. On every entry it then waits, frame by frame, until
 * SenderWatcher reports no outstanding sends. While waiting it measures elapsed time against a
 * 30-second limit and keeps login markers in PlayerPrefs. When the wait ends it may report a guide
 * step to the server, then moves on to the guide module or to the town module.
 */
using System;
using System.Collections;
using Config;
using JZWLEngine;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class LoginEnterGameCmd : SimpleCommand
{
    /// <summary>
    /// Static so it survives between command instances; only the first Execute registers modules
    /// and sends requests, and later ones just re-init managers and wait.
    /// </summary>
    public static bool firstEnterGame = true;
    /// <summary>
    /// Static, so starting another wait resets the counter of any wait already running.
    /// </summary>
    private static float time;
    /// <summary>
    /// Seconds of waiting after which the login counts as slow.
    /// </summary>
    private readonly float offlineTime = 30f;
    private readonly string LOGIN_FAILD = "loginFaild";
    private readonly string FIRST_LOGIN = "firstLogin";

    public override void Execute(INotification notification)
    {
        // Runs on every entry, including re-entries after the first.
        InitializeModule._InitManagers();
        if (firstEnterGame)
        {
            ModuleManager.instance.AddAdditionalModule(typeof(UIModule));
            ModuleManager.instance.AddAdditionalModule(typeof(DeviceExtModule));
            ModuleManager.instance.AddAdditionalModule(typeof(SetupModule));
            ModuleManager.instance.AddAdditionalModule(typeof(MailModule));
            ModuleManager.instance.AddAdditionalModule(typeof(TaskModule));
            ModuleManager.instance.AddAdditionalModule(typeof(HornMoudule));
            ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
            ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
            ModuleManager.instance.AddAdditionalModule(typeof(EquipmentStrengthenModule));
            ModuleManager.instance.AddAdditionalModule(typeof(HeroModule));

            ModuleManager.instance.AddAdditionalModule(typeof(SignInModule));
            ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
            ModuleManager.instance.AddAdditionalModule(typeof(AnnouncementModule));
            ModuleManager.instance.AddAdditionalModule(typeof(PlayerModule));
            ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
            ModuleManager.instance.AddAdditionalModule(typeof(ChatMoudule));
            ModuleManager.instance.AddAdditionalModule(typeof(PVPModule));
            ModuleManager.instance.AddAdditionalModule(typeof(ActivityModule));
            ModuleManager.instance.AddAdditionalModule(typeof(EnchantingModule));
            ModuleManager.instance.AddAdditionalModule(typeof(SocialModule));
            ModuleManager.instance.AddAdditionalModule(typeof(NewActivityModule));

            // The requests go out only after all modules are added, and PingManager and the
            // offline sender are set up just once.
            SendInitPts();
            JZLog.InitPushLog((int) PLAYER_ACTION.PLY_RECONNECT);
            PingManager.instance.Init();
            ProtocolManager.instance.offlineSender = new OfflineSender();
        }
        // Started on every entry, so the move to the guide or town module happens even when setup
        // was done on an earlier entry.
        JZWLBaseEngine.instance.StartCoroutine(_WaitForAllPtsReturn());

        firstEnterGame = false;
    }

    /// <summary>
    /// Starts the same wait without the module setup or requests that Execute does.
    /// </summary>
    public void WaitForAllPtsReturn()
    {
        JZWLBaseEngine.instance.StartCoroutine(_WaitForAllPtsReturn());
    }

    /// <summary>
    /// Example: if sends stay pending for 31 seconds, LOGIN_FAILD is stored during the wait. On
    /// completion a guide step is recorded and the key is deleted, then stored again because time
    /// is still above 30.
    /// </summary>
    private IEnumerator _WaitForAllPtsReturn()
    {
        time = 0;
        // Polls once per frame; yield return null resumes on the next frame.
        while (true)
        {
            if (SenderWatcher.instance.sendCount > 0)
            {
                time += Time.deltaTime;
                // The key is written only once, when the wait first passes 30 seconds.
                if (time > offlineTime && !PlayerPrefs.HasKey(LOGIN_FAILD))
                    PlayerPrefs.SetString(LOGIN_FAILD, "true");
                yield return null;
            }
            else
            {
                // FIRST_LOGIN becomes "true" only when this code finds the key missing; every
                // later completion overwrites it with "false".
                if (!PlayerPrefs.HasKey(FIRST_LOGIN))
                {
                    PlayerPrefs.SetString(FIRST_LOGIN, "true");
                }
                else
                    PlayerPrefs.SetString(FIRST_LOGIN, "false");
                // A marker left by an earlier slow wait, or a slow current wait, triggers a
                // report: step 3001 for the first login, 3002 otherwise.
                if (PlayerPrefs.HasKey(LOGIN_FAILD) || time > offlineTime)
                {
                    if (PlayerPrefs.GetString(FIRST_LOGIN) == "true")
                    {
                        ProtocolManager.instance
                            .SendMessage(PackageType.RECORD_GUIDE_ACTION, new Record_guide_actionUp {step = 3001});
                    }
                    else
                    {
                        ProtocolManager.instance
                            .SendMessage(PackageType.RECORD_GUIDE_ACTION, new Record_guide_actionUp {step = 3002});
                    }
                    // Clearing the marker keeps a later fast login from reporting again.
                    PlayerPrefs.DeleteKey(LOGIN_FAILD);
                }
                // Re-stores the marker after the delete when this wait was slow, so the next
                // completed wait also reports.
                if (time > offlineTime)
                {
                    PlayerPrefs.SetString(LOGIN_FAILD, "true");
                }
                // Ends on the guide module when the config enables the tutorial, else goes to
                // TownModule; yield break stops the coroutine.
                if (GameConfig._instance.hasToturial)
                {
                    ModuleManager.instance.AddAdditionalModule(typeof (GuideModule));
                }
                else
                    ModuleManager.instance.GotoModule(typeof (TownModule));
                yield break;
            }
        }
    }

    #region SendInitpts

    /// <summary>
    /// Static, and sends each request without handling replies here; most requests carry no body,
    /// only null.
    /// </summary>
    public static void SendInitPts()
    {
        ProtocolManager.instance.SendMessage(PackageType.AUTO, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_ASSIST_RANDOM, null);
        ProtocolManager.instance.SendMessage(PackageType.WISH_INITIAL, null);
        ProtocolManager.instance.SendMessage(PackageType.HELL_COLDTIME, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_TOTURIAL_PROCESS, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_MSG, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_SOCIAL_INFO, null);
        ProtocolManager.instance.SendMessage(PackageType.MISSION, null);
        ProtocolManager.instance.SendMessage(PackageType.UPDATE_ACHIEVEMENT, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_ACTIVITY_MSG, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_FRIENDS_LIST, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_HERO_ALTAR, null);
        ProtocolManager.instance.SendMessage(PackageType.UPDATE_MAILS, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_CDKEY_PACK_INFOS, null);
        Debug.Log("send PackageType.GET_COPY_ACTIVE_DAY");
        // Two requests of the same package type, differing only in type 1 and 2.
        ProtocolManager.instance.SendMessage(PackageType.GET_COPY_ACTIVE_DAY, new Get_copy_dataUp {type = 1});
        ProtocolManager.instance.SendMessage(PackageType.GET_COPY_ACTIVE_DAY, new Get_copy_dataUp {type = 2});

        //BOOK
        BookManager.instance.chapters.Find(o => o.type == DotaType.Activity).chapters.ForEach(item =>
        {
            // One request per sub-chapter of the Activity book entry; the id is cast to byte, so
            // only its low 8 bits are sent.
            ProtocolManager.Send(PackageType.GET_COPY_ACTIVE_DATA,
                new Get_copy_active_dataUp {type_id = (byte) item.id});
        });

        //params
        ProtocolManager.instance.SendMessage(PackageType.GIOVE_EXP, null);
        ProtocolManager.instance.SendMessage(PackageType.GET_CAMP_PARAMS, null);

        // The team update sends hero ids 1, 2 and 3 as fixed values.
        ProtocolManager.instance.SendMessage(PackageType.UPDATE_TEAM, new Update_teamUp {hero_id = new[] {1, 2, 3}});

        ProtocolManager.instance.SendMessage(PackageType.GET_VIP_INFO, null);

        ProtocolManager.instance.SendMessage(PackageType.GET_ACTIVITY_LIST, null);
    }

    #endregion
}
