/*
 * Boots the client. _Start sets the frame rate, single touch and, on Android and iOS, no screen
 * sleep, and readies the event, socket and protocol managers. _StartLogin then loads localized
 * text, refreshes the stored OT file when an update is flagged, and hands control to a new
 * SplashScreen object.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Loader;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine.Net.Protocol;
using System.Reflection;

public class InitializeModule : BaseModule{
	string other_bundle_name = "OTHER";
	public InitializeModule() : base(null){}
	protected override void _Start ()
	{
		Application.targetFrameRate = GameConfig.FRAME_RATE;
		Input.multiTouchEnabled = false;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		
		EventManager.instance.Init();
		SocketManager.instance.Init();
		ProtocolManager.instance.Init(Assembly.GetExecutingAssembly());
		_StartLogin();
		
	}
	
	private void _OnVersionPrepareComplete(){
		_StartLogin();
	}
	private void _StartLogin(){
		TPLManager.instance.Init();
		
		AccountManager.instance.Init();
		GuildManager.instance.Init();
		// The downloaded OT text is saved only when assets are not read from Resources, the
		// OTHER_OT entry is flagged for update and the OT loader has completed; it is written to
		// the url of the OT entry.
		if(!GameConfig.USE_RESOURCES && 
		   VersionManager.instance.versionConfig.ContainsKey("OTHER_OT") &&
		   VersionManager.instance.versionConfig["OTHER_OT"].shouldUpdate
		   ){
			AssetsLoader al = AssetsLoader.Get("OT");
			if(al != null && al.isLoadComplete){
				string otText = AssetsLoader.Get("OT").GetText();
				VersionManager.instance.Write(
					VersionManager.instance.versionConfig
					["OT"].url, otText);
			}
		}
		// The text is then read through Resourcer, whether or not it was just saved.
		OTManager.instance.AddOT(Resourcer.Get<TextAsset>("OT").text);
		
		GetUILabelInfo.GetInfoFromXml();
		
		// _InitManagers is called here only when GameConfig.ISSIMULATOR is set.
		if(GameConfig.ISSIMULATOR){
			_InitManagers();
		}
		HttpHelper.HttpRequest(4000, "log_player_action");
		GameObject initObj = new GameObject("SplashScreen", typeof(SplashScreen));

	}
	public static void _InitManagers(){
		
		PlayerManager.instance.Init();
		ItemManager.instance.Init();
		AnnouncementManager.instance.Init();
		MailManager.instance.Init();
		TaskManager.instance.Init();
		BookManager.instance.Init();
		HornManager.instance.Init();
		PVPManager.instance.Init();
		ShopGoodsManager.instance.Init();
		HeroManager.instance.Init();
		SignInManager.instance.Init();
		SkillTimeManager.instance.Init();
		LotteryGoodsManager.Instance.Init();
		VipIntroductionManager.Instance.Init();
		HeroToStoneManager.Instance.Init();
		ChatManager.instance.Init();
		PlayerPhysicalStrengthManager.Instance.Init();
		MysteryShopTimeManager.Instance.Init();
		ShopBossSpeakManager.Instance.Init();
		ShopProductIdManager.instance.Init();
		EnchantingManager.instance.Init();
		NewActivityManager.instance.Init();

	}
	IEnumerator _UnloadAssets(string[] keys){
		for(int i = 0; i < keys.Length; ++i){
			// Each unload waits 5 s first, so three keys unload at about 5, 10 and 15 s.
			yield return new WaitForSeconds(5f);
			AssetsLoader.Unload(keys[i], false);
		}
	}
	protected override void _Dispose ()
	{

	}
	
}
