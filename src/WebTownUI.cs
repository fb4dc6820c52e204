/*
 * Town screen built on TownBaseUI. Its menu buttons send PureMVC notifications, a button toggles
 * sound, and red-dot markers show where a feature has something to act on. A state stack (_states
 * plus _depths from the base) decides whether the bottom bar, chat, hero model and horn show. An
 * empty stack shows them all, and either Bar state on top hides them. Each _UpdateState call
 * re-reads the saved music preference and applies it to Audio.
 */
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WebTownUI : TownBaseUI
{
	/// <summary>
	/// Sprite names swapped onto m_spSound to show the sound state.
	/// </summary>
	private const string SOUND_COLSE = "playerinfo_button_sound_off_1";
	private const string SOUND_OPEN = "playerinfo_button_sound_on_1";



	public UISprite m_spSound;

	public UIButton btnHero;
	public UIButton btnBackPack;
	public UIButton btnActivity;
	public UIButton btnMail;
	public UIButton btnTask;
	public GameObject goShowActivity;
	public GameObject goShowHero;
	public GameObject goShowTask;
	public GameObject goShowSign;
	public UIButton btnSound;
	public UIButton btnSystemSeting;
	public GameObject bottom;
	public GameObject chat;

	/// <summary>
	/// Loaded from the music_active preference in _UpdateState; the sound button flips it.
	/// </summary>
	private bool m_bOpenSound = false;

	/// <summary>
	/// Handlers are hooked before base._Init runs. The sound icon and the sfx flag then follow
	/// Audio.musicActive, so sfx is on exactly when music is.
	/// </summary>
	protected override void _Init () {
		Pool.GetComponent<UIEventListener>(btnHero).onClick += _OnBtnHeroClick;
		Pool.GetComponent<UIEventListener>(btnBackPack).onClick += _OnBtnBackPackClick;
		Pool.GetComponent<UIEventListener>(btnActivity).onClick += _OnBtnActivityClick;
		Pool.GetComponent<UIEventListener>(btnTask).onClick += _OnBtnTaskClick;
		Pool.GetComponent<UIEventListener>(btnSound).onClick += _OnBtnSoundClick;
		Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick += _OnSystemSetingClick;
		Pool.GetComponent<UIEventListener>(btnMail).onClick += _OnClickBtnMail;
		UpdateRedbo();
		base._Init ();

		
		if ( Audio.musicActive ) {
			m_spSound.spriteName = SOUND_OPEN;
			Audio.sfxActive = true;
			
		} else {
			m_spSound.spriteName = SOUND_COLSE;
			Audio.sfxActive = false;
		}
	}

	private void _OnClickBtnMail (GameObject go){
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("SHOW_MAIL_PANEL");
	}

	/// <summary>
	/// This screen has no hot-area work; the coroutine ends at once.
	/// </summary>
	protected override IEnumerator _UpdateHotArea () {
		yield break;
	}

	/// <summary>
	/// Unhooks the same seven handlers _Init added before the base disposal runs.
	/// </summary>
	protected override void _Dispose () {
		Pool.GetComponent<UIEventListener>(btnHero).onClick -= _OnBtnHeroClick;
		Pool.GetComponent<UIEventListener>(btnBackPack).onClick -= _OnBtnBackPackClick;
		Pool.GetComponent<UIEventListener>(btnActivity).onClick -= _OnBtnActivityClick;
		Pool.GetComponent<UIEventListener>(btnTask).onClick -= _OnBtnTaskClick;
		Pool.GetComponent<UIEventListener>(btnSound).onClick -= _OnBtnSoundClick;
		Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick -= _OnSystemSetingClick;
		Pool.GetComponent<UIEventListener>(btnMail).onClick -= _OnClickBtnMail;
		base._Dispose ();
	}
	
	private void _OnSystemSetingClick ( GameObject go ) {
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification("SHOW_SYSTEM_SETING");
	}

	/// <summary>
	/// Flips the flag, then applies it to music and sfx together.
	/// </summary>
	private void _OnBtnSoundClick ( GameObject go ) {
		m_bOpenSound = !m_bOpenSound;
		UpdateAudioInformation ();
	}

	/// <summary>
	/// Hides the right bar, the hero panel and the backpack, then opens the task panel with
	/// ActivityType.mission. The activity button does the same with ActivityType.activity.
	/// </summary>
	private void _OnBtnTaskClick ( GameObject go ) {
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("HIDE_TOWNUI_RIGHT_BAR");
		Facade.Instance.SendNotification ("HIDE_HERO_PANEL");
		Facade.Instance.SendNotification ("HIDE_BACKPACK");
		Facade.Instance.SendNotification ("SHOW_TASK_PANEL" , (int)ActivityType.mission);
	}

	private void _OnBtnActivityClick ( GameObject go ) {
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("HIDE_TOWNUI_RIGHT_BAR");
		Facade.Instance.SendNotification ("HIDE_HERO_PANEL");
		Facade.Instance.SendNotification ("HIDE_BACKPACK");
		Facade.Instance.SendNotification ("SHOW_TASK_PANEL" , (int)ActivityType.activity);
	}

	/// <summary>
	/// The backpack and hero buttons each hide the other's panel before showing their own.
	/// </summary>
	private void _OnBtnBackPackClick ( GameObject go ){
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("HIDE_TOWNUI_RIGHT_BAR");
		Facade.Instance.SendNotification ("HIDE_HERO_PANEL");
		Facade.Instance.SendNotification ("SHOW_BACKPACK");
	}

	private void _OnBtnHeroClick ( GameObject go ){
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("HIDE_TOWNUI_RIGHT_BAR");
		Facade.Instance.SendNotification ("HIDE_BACKPACK");
		Facade.Instance.SendNotification ("SHOW_HERO_PANEL");
	}

	private void UpdateAudioInformation () {
		if ( m_bOpenSound ) {
			m_spSound.spriteName = SOUND_OPEN;
			Audio.musicActive = true;
			Audio.sfxActive = true;
		} else {
			m_spSound.spriteName = SOUND_COLSE;
			Audio.musicActive = false;
			Audio.sfxActive = false;
		}
	}

	/// <summary>
	/// Reads music_active from PlayerPrefs: 1 means on, any other stored value means off, and a
	/// missing key defaults to on.
	/// </summary>
	private void UpdateSoundState () {
		if ( PlayerPrefs.HasKey("music_active") ) {
			if ( PlayerPrefs.GetInt("music_active") == 1 ) {
				m_bOpenSound = true;
			} else {
				m_bOpenSound = false;
			}
		} else {
			m_bOpenSound = true;
		}
	}

	/// <summary>
	/// On the first push, the current horn visibility is saved for _UpdateState to restore once the
	/// stacks are empty. Each push records AdjustPanelDepth's value alongside the state.
	/// </summary>
	public override void PushState (State state) {
		JZLog.Log("--------push townui state--->" + state);
		if (_states.Count <= 0) {
			_bHornState = horn.activeSelf;
		}
		_depths.Add(AdjustPanelDepth ());
		_states.Add(state);
		_UpdateState ();
	}

	/// <summary>
	/// Each marker shows exactly when its manager reports something to operate on.
	/// </summary>
	public void UpdateRedbo () {
		bool _bIsCanOperateActivity = TaskManager.instance.CanActivityOperate ();
		bool _bIsCanOperateTask = TaskManager.instance.CanTaskOperate ();
		bool _bIsCanOperateHero = HeroManager.instance.CanOperate ();
		bool _bIsCanOperateSignin = SignInManager.instance.isOperate;

		goShowActivity.gameObject.SetActive (_bIsCanOperateActivity);
		goShowTask.gameObject.SetActive (_bIsCanOperateTask);
		goShowHero.gameObject.SetActive (_bIsCanOperateHero);
		goShowSign.gameObject.SetActive (_bIsCanOperateSignin);
	}

	/// <summary>
	/// Markers and sound are refreshed before the layout, so every state change reapplies the saved
	/// sound setting.
	/// </summary>
	protected override void _UpdateState () {
		UpdateRedbo ();
		UpdateSoundState ();
		UpdateAudioInformation ();
		if (_states.Count > 0) {
			switch (_states[_states.Count-1]) {
			// Both Bar states hide the same set of objects; any other top state leaves visibility
			// unchanged.
			case State.Bar_Menu_DisableTask: 
				center.SetActive(true);
                bottom.gameObject.SetActive(false);
                chat.gameObject.SetActive(false);
				heroObject.gameObject.SetActive(false);
				horn.SetActive(false);
				break;
			case State.Bar_DisableMenu: 
				center.SetActive(true);
				bottom.gameObject.SetActive(false);
                chat.gameObject.SetActive(false);
				heroObject.gameObject.SetActive(false);
				horn.SetActive(false);
				break;
			default: 
				break;
			}
		} else {
			center.SetActive(true);
			// The horn is restored only when no depths remain either, using the value saved on the
			// first push.
			if (_depths.Count <= 0) {
				horn.SetActive(_bHornState);
			}
			heroObject.gameObject.SetActive(true);
			bottom.gameObject.SetActive(true);
            chat.gameObject.SetActive(true);
		}
	}
}
