/*
 * Drives the battle HUD and reads all battle state from the DotaProxy, which is fetched from the
 * PureMVC facade on every access. _Init picks which widgets show from the battle type, the replay
 * flag and the auto/manual settings. It hooks button listeners that _Dispose removes, and it
 * starts a music coroutine and a loop that runs once per second. That loop ticks the per-turn
 * countdown set by ResetCountdown, calls proxy.TimeOut when the countdown expires, and in auto
 * mode sends DOTA_GOON once the next-turn tip is showing. A tap on that tip sends the same
 * notification in manual mode, and PickAll reveals the tip after the pickup animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class DotaUI : Panel
{
		public Phalanx phalanx;
		public GameObject goTimeParent;
		public UILabel txtCountdown;
		/// <summary>
		/// Set by ResetCountdown and cleared when time runs out; while false the per-second tick
		/// leaves the label alone.
		/// </summary>
		private bool isCountdowning;
		/// <summary>
		/// Seconds left in the current turn, decremented once per tick of _DoUpdate.
		/// </summary>
		private int leftTime;

		public GameObject goIsRePlay;
		public UIButton btnStop;
		public UIButton btnAuto;
		public UILabel txtCoin;
		public UILabel txtReward;
		public UILabel txtAutoFight;

		public Transform itemPickupPos;
		public Transform coinPickupPos;
		public Transform itemCountPos;
		public Transform coinCountPos;

		public GameObject goRewardParent;
		public UISprite goNextTip;
		public UILabel turnCount;
		public GameObject objReplayInfor;
		public GameObject goGuildTeamInfos;
        public UILabel guildTeamName1Label;
        public UILabel guildTeamName2Label;
        public UILabel guildName1;
        public UILabel guildName2;

		public UISprite teamIcon1;
		public UISprite teamIcon2;
		public UILabel txtTeamName1;
		public UILabel txtTeamName2;

		public GameObject goTooltip;
		public GameObject goToturialTip;
		public GameObject objLeftTime;
		/// <summary>
		/// Added to the time display's local position in _Init when the stop button is hidden.
		/// </summary>
		public Vector3 leftTimeOffset = new Vector3(-70f,0,0);

		/// <summary>
		/// Phalanx position captured in Awake; InitHeroes centres relative to it, so repeated calls
		/// don't drift.
		/// </summary>
		private Vector3 _heroPosition;
		private float _updateTime;

		/// <summary>
		/// Looked up from the facade on each access rather than cached.
		/// </summary>
		public DotaProxy proxy {
				get {
						return PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
				}
		}
		public void UpdatePickup ()
		{
				txtCoin.text = proxy.pickupedCoin.ToString ();
				txtReward.text = proxy.pickupedItem.ToString ();
		}
		
		protected void Awake ()
		{
				base.Awake ();
				// Captured before any InitHeroes call moves the phalanx.
				_heroPosition = phalanx.transform.localPosition;
		}

		protected override void _Init ()
		{
				this.txtAutoFight.text = OTManager.Get("public_auto_fight");
				txtCoin.text = proxy.pickupedCoin.ToString ();
				txtReward.text = proxy.pickupedItem.ToString ();
				goNextTip.gameObject.SetActive (false);
				goIsRePlay.SetActive (proxy.isReplay);
				goTooltip.SetActive(false);
				if(goToturialTip != null)
				{
					goToturialTip.SetActive(false);
				}

				// The turn counter shows only outside PVP, expedition and guild battles, and then
				// only in live battles, not replays.
				if (proxy.type != DotaType.PVP&&proxy.type != DotaType.Expedition&&proxy.type!=DotaType.GuildDota) {
						turnCount.gameObject.SetActive (!proxy.isReplay);
				} else {
						turnCount.gameObject.SetActive (false);
				}

				Pool.GetComponent<UIEventListener> (goNextTip).onClick += _OnClickGoOnTip;
				Pool.GetComponent<UIEventListener> (btnStop).onClick += _OnBtnStopClick;
				// The press handler is registered only when the tutorial flag is set; _Dispose
				// checks the same flag to unregister it.
				if(GameConfig._instance.hasToturial)
				{
					Pool.GetComponent<UIEventListener> (btnStop).onPress+=_OnBtnStopPress;
				}
				// Stop stays available in replays and in every type except live PVP and guild
				// battles.
				if (proxy.isReplay||(proxy.type!=DotaType.PVP&&proxy.type!=DotaType.GuildDota)) {
						btnStop.gameObject.SetActive (true);
				} else {
						btnStop.gameObject.SetActive (false);
						objLeftTime.transform.localPosition += leftTimeOffset;
				}

				// In a replay, or when auto or manual is forced, the toggle shows only for PVP and
				// guild battles, fixed at green. Otherwise it shows, coloured by the current auto
				// state.
				if (proxy.isReplay || proxy.onlyAuto || proxy.onlyManul) {
						if (proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota) {
								btnAuto.gameObject.SetActive (true);
								SetAutoBtnColor (Color.green);
						} else {
								btnAuto.gameObject.SetActive (false);
						}
				} else {
						btnAuto.gameObject.SetActive (true);
						if (proxy.isAuto) {
								SetAutoBtnColor (Color.green);
						} else {
								SetAutoBtnColor (Color.gray);
						}
				}

				if (proxy.isReplay) {
						this.goGuildTeamInfos.SetActive(false);
						objReplayInfor.SetActive (true);
						// Replay names and icons are filled only when battle data exists; each
						// icon value becomes a sprite name as a string.
						if (this.proxy.data != null) {
								txtTeamName1.text = this.proxy.data.playerName1;
								txtTeamName2.text = this.proxy.data.playerName2;
	
								teamIcon1.spriteName = this.proxy.data.playerIcon1.ToString ();
								teamIcon2.spriteName = this.proxy.data.playerIcon2.ToString ();
						}

						goRewardParent.SetActive (false);
						goTimeParent.SetActive (false);
				} else {
						if (proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota || proxy.type == DotaType.Expedition) {
								goRewardParent.SetActive (false);
						} else {
								goRewardParent.SetActive (true);
						}

						this.objReplayInfor.SetActive (false);
						goTimeParent.SetActive (true);
						// Guild battles show both players' names and guild names from the battle
						// data.
						if(proxy.type == DotaType.GuildDota)
						{
								this.goGuildTeamInfos.SetActive(true);
								this.guildTeamName1Label.text = this.proxy.data.playerName1;
								this.guildTeamName2Label.text = this.proxy.data.playerName2;
								this.guildName1.text = this.proxy.data.guildName1;
								this.guildName2.text = this.proxy.data.guildName2;
						}
						else
						{
								this.goGuildTeamInfos.SetActive(false);
						}
				}

				// Tutorial battles override every choice above, so this block must stay after
				// them.
				if (proxy.type == DotaType.Toturial) {
						this.txtCoin.enabled = false;
						this.txtReward.enabled = false;
						this.goNextTip.gameObject.SetActive (false);
						this.goIsRePlay.SetActive (false);
						this.turnCount.gameObject.SetActive (false);
						this.btnStop.gameObject.SetActive (false);
						this.btnAuto.gameObject.SetActive (false);
						this.objReplayInfor.SetActive (false);
						this.txtCountdown.enabled = false;
				}
				// Fires on both press and release; the handler tells the two apart.
				Pool.GetComponent<UIEventListener> (this.btnAuto).onPress += _OnBtnAutoPress;
				StartCoroutine ("_PlayMusic");
				StartCoroutine ("_DoUpdate");

		}

		/// <summary>
		/// Plays the fight click sound, then starts the battle music 0.3 seconds later.
		/// </summary>
		private IEnumerator _PlayMusic ()
		{
				Audio.PlayClip ("ClickFight");
				yield return new WaitForSeconds (0.3f);
				Audio.PlayFightBGM ();
		}

		/// <summary>
		/// Loops until _Dispose stops it by name; that works only because _Init started it by name.
		/// </summary>
		private IEnumerator _DoUpdate ()
		{
				while (true) {
						yield return new WaitForSeconds (1f);
						// Auto mode checks every second whether the next turn can start; manual
						// mode relies on a tip tap.
						if (proxy.isAuto) {
								_CheckGoOn ();
						}
						_CheckCountdown ();
				}
		}
	/// <summary>
	/// In PVP and guild battles a press shows a tooltip instead of toggling auto; any release hides
	/// the tooltip.
	/// </summary>
	private void _OnBtnAutoPress (GameObject go, bool isPress)
	{
		if(isPress)
		{if (proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota) {
				this.goTooltip.SetActive(true);
			} else {
				proxy.isAuto = !proxy.isAuto;
				if (proxy.isAuto) {
						SetAutoBtnColor (Color.green);
				} else {
						SetAutoBtnColor (Color.gray);
				}
			}
		}
		else
		{
			this.goTooltip.SetActive(false);
		}
	}

		/// <summary>
		/// Sets every button state colour plus the tween target sprite, so the colour holds when
		/// pressed, hovered or disabled.
		/// </summary>
		private void SetAutoBtnColor (Color color)
		{
				this.btnAuto.defaultColor = color;
				this.btnAuto.pressed = color;
				this.btnAuto.hover = color;
				this.btnAuto.disabledColor = color;
				this.btnAuto.tweenTarget.GetComponent<UISprite> ().color = color;
		}
		
		/// <summary>
		/// Mirrors the registrations in _Init, including the tutorial-only press handler; music
		/// stops only if the audio singleton still exists.
		/// </summary>
		protected override void _Dispose ()
		{
				Pool.GetComponent<UIEventListener> (goNextTip).onClick -= _OnClickGoOnTip;
				Pool.GetComponent<UIEventListener> (btnStop).onClick -= _OnBtnStopClick;
				Pool.GetComponent<UIEventListener> (btnAuto).onPress -= _OnBtnAutoPress;
				if(GameConfig._instance.hasToturial)
				{
					Pool.GetComponent<UIEventListener> (btnStop).onPress-=_OnBtnStopPress;
				}
				StopCoroutine ("_DoUpdate");
				if (Audio.Instance != null) {
						Audio.StopMusic ();
				}
		}	

		/// <summary>
		/// While the button is held, shows the tutorial tip until the coin exchange tutorial is
		/// passed; release hides it.
		/// </summary>
		private void _OnBtnStopPress(GameObject go,bool state)
		{
			if(state)
			{
				if(!GuideModule.IsToturialPassed(ToturialType.Learn_Exchange_Coin))
				{
					if(!goToturialTip.activeSelf)
						goToturialTip.SetActive(true);
				}
			}
			else
			{
				if(goToturialTip.activeSelf)
					goToturialTip.SetActive(false);
			}
		}
		/// <summary>
		/// Does nothing once the current turn is over or no countdown is running.
		/// </summary>
		private void _CheckCountdown ()
		{
				if (proxy.isCurrentOrderOver) {
						return;
				}
				if (!isCountdowning) {
						return;
				}
				// Shows the value before decrementing, so 75 shows 01:15. After 00:00 the next
				// tick finds -1 and times out once.
				if (leftTime >= 0) {
						int minute = leftTime / 60;
						int second = leftTime % 60;
						txtCountdown.text = minute.ToString ().PadLeft (2, '0') + ":" + second.ToString ().PadLeft (2, '0');
						leftTime--;
				} else {
						proxy.TimeOut ();
						isCountdowning = false;
				}
		}
		/// <summary>
		/// Must be called when each turn starts; nothing else turns the countdown on.
		/// </summary>
		public void ResetCountdown ()
		{
				leftTime = proxy.data.maxTimeEach;
				isCountdowning = true;
		}
		public void SetTurnCount ()
		{
				// One-based turn over the opponent wave count, so order 0 with 3 waves gives 1/3.
				turnCount.text = (proxy.order + 1).ToString () + "/" + proxy.data.dotaOppData.Count.ToString ();
		}

		public void InitHeroes ()
		{
				// Only heroes on the player's real side get a skill item.
				List<Hero> heroes = Hero.allHeros.FindAll (h => h.isRealMine);
				phalanx.Reset (1, heroes.Count, heroes.Count);
				Vector3 temp = _heroPosition;
				// Centres the row on the captured position: 4 heroes at spacing 100 shift left by
				// 150.
				temp.x -= (phalanx.spacing) * (heroes.Count - 1) / 2;
				phalanx.transform.localPosition = temp;
				for (int i = 0; i < phalanx.items.Count; i++) {
						// Items are filled in reverse hero order, so item 0 gets the last hero.
						phalanx.Get<HeroSkillItem> (i).InitHero (heroes [phalanx.items.Count - 1 - i], i);
				}
		}

        public void SetHeroEnergyAndBloodDisable()
        {
            for (int i = 0; i < phalanx.items.Count; i++)
            {
                if (phalanx != null && phalanx.items[i] != null)
                {
                    phalanx.Get<HeroSkillItem>(i).SetEnergyAndBloodDisable();
                }

            }
        }

        public void TurnOverEnergyAndEnergyChange()
        {
            for (int i = 0; i < phalanx.items.Count; i++)
            {
                if (phalanx != null && phalanx.items[i] != null)
                {
                    phalanx.Get<HeroSkillItem>(i).TurnOverHealthChange();
                }
            }
        }

		/// <summary>
		/// Also resets the countdown label, through ShowNoNeedComponent.
		/// </summary>
		public void ShowHeroBar ()
		{
				ShowNoNeedComponent (true);
		}

		public void HideHeroBar ()
		{
		}

		/// <summary>
		/// Tapping advances only in manual mode; in auto mode the per-second loop does it.
		/// </summary>
		private void _OnClickGoOnTip (GameObject go)
		{
				if (!proxy.isAuto) {
						_CheckGoOn ();
				}
		}

		private void _CheckGoOn ()
		{
				// Advances only after the turn ends in a live, unfinished battle with the tip
				// showing. Hiding the tip first stops the loop or a second tap from sending
				// DOTA_GOON again.
				if (proxy.isCurrentOrderOver && !proxy.isReplay && !proxy.isGameOver && goNextTip.gameObject.activeSelf) {
						goNextTip.gameObject.SetActive (false);
						ShowNoNeedComponent (false);
						Facade.Instance.SendNotification ("DOTA_GOON");
				}
		}

		private void _OnBtnStopClick (GameObject go)
		{
			// While the coin exchange tutorial is unpassed, tutorial builds ignore the stop click.
			if(GameConfig._instance.hasToturial)
			{
				if(!GuideModule.IsToturialPassed(ToturialType.Learn_Exchange_Coin))
					return;

			}
				// Opens the pause panel on the 2D UI layer unless the battle is over.
				if (!proxy.isGameOver) {
						Pool.Get ("GUI_DotaPause", Scene.Instance.uiLayer2D);
				}
		}

		public void ShowNoNeedComponent (bool isShow)
		{
				// Sets the countdown label to localized text whenever the groups are toggled.
				txtCountdown.text = OTManager.Get ("dota_fight_time");
				// Toggles each widget's parent, so the other widgets in those groups show or hide
				// with it.
				phalanx.transform.parent.gameObject.SetActive (isShow);
				btnStop.transform.parent.gameObject.SetActive (isShow);
				txtReward.transform.parent.gameObject.SetActive (isShow);
				turnCount.gameObject.transform.parent.gameObject.SetActive (isShow);
				btnAuto.gameObject.transform.parent.gameObject.SetActive (isShow);
		}

		public void SetHeroPhoto (bool enable)
		{
				phalanx.transform.parent.gameObject.SetActive (enable);
		}

		public void PickAll ()
		{
				// The count is taken before PickUpAll. The wait is 0.2 s per item plus 0.5 s, so 5
				// items give 1.5 s.
				float time = 0.2f * ItemRewardDroper.GetPickUpNum () + 0.5f;
				ItemRewardDroper.PickUpAll ();
				JZWLEngine.JZWLBaseEngine.instance.DoAfter (time, () => {
						// Guards against the tip being destroyed before the delay ends.
						if (goNextTip != null)
								goNextTip.gameObject.SetActive (true);
				});
		}
}
