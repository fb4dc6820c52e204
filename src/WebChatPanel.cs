/*
 * Drives the chat panel. It switches between world and guild channels, resizes the input per
 * channel, and sends messages under a cooldown and a free-send quota. OnEnable hooks the button
 * handlers; on its first run only, it also records the input width and position, restores the
 * cooldown from the proxy's last speak time and opens the world channel. OnDisable unhooks the
 * handlers. UpdateNews fills the PhalanxTeam list from ChatManager and stacks the items by height.
 */
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;

public class WebChatPanel : MonoBehaviour {

	/// <summary>
	/// Cooldown length, counted one step per second by SpeakSpacing.
	/// </summary>
	private const int SPEAK_SPACING = 10;
	/// <summary>
	/// Starting quota. UpdateNews replaces it with ChatManager.ChatTimes for the world list, and
	/// restores it when a refreshed list is empty.
	/// </summary>
	private const int MAX_SEND_NUM = 10;
	private const int ADD_INPUT_WIDTH = 80;
	/// <summary>
	/// Capacity passed to ph.Reset when messages are shown.
	/// </summary>
	private const int MAX_CHAT_NUM = 30;

	/// <summary>
	/// Fetched from the facade on every access rather than cached.
	/// </summary>
	private ChatProxy proxy {
		get { return Facade.Instance.RetrieveProxy (ChatProxy.NAME) as ChatProxy; }
	}

	public PhalanxTeam ph;
	public UIInput uiInput;
    public UISprite inputbg;
	public UIButton send, world, guild;
	public UIButton btnPlus , btnDecrease;
	public UILabel inputlable;
	public UILabel inputChat;
	public UILabel Num;
	public GameObject show;
	public GameObject buyshow;

	public UISprite imgChatBg;
	public UISprite imgChatBox;
	public UISprite imgChatSlide;



	public float fSpeakOffset = 4.0f;

	public UIScrollView scroll;
	public Vector3 vec3MoveOffset;
	public BoxCollider inputBoxCollider;
	
	private int type = (int)ChatManager.WORLD_CHAT;
	private Vector3 vec3InitPosition;
	private bool bResetPosition = false;
	private int _iInputlableWidth;
	private float _fOpenDelayTime;
	private bool _bOpenFinish = false;
	private int iSendNum = MAX_SEND_NUM;
	private bool bCanSpeak = true;
	private int iCooldownTime = SPEAK_SPACING;

	private bool isInit = true;

	void Start () {
		btnPlus.gameObject.SetActive(false);
	}
	void OnEnable () {
		EventManager.instance.AddEventListener<System.Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);
		Pool.GetComponent<UIEventListener>(send).onClick += _OnClickSend;
		Pool.GetComponent<UIEventListener>(world).onClick += OnClickWorld;
		Pool.GetComponent<UIEventListener>(guild).onClick += OnClickGuild;
		Pool.GetComponent<UIEventListener>(btnPlus).onClick += _OnClickPlus;
		Pool.GetComponent<UIEventListener>(btnDecrease).onClick += _OnClickDecrease;

		Pool.GetComponent<UIEventListener>(inputChat).onClick += _OnSelect;
		if (isInit) {
			if (bResetPosition) {
				transform.localPosition = vec3InitPosition;
			} else {
				// The label's scene width becomes the base that every later channel width is
				// offset from.
				_iInputlableWidth = inputlable.width;
				vec3InitPosition = transform.localPosition;
				bResetPosition = true;
			}
			

			_bOpenFinish = false;
			ph.Reset(0,1,0);

			// World sizing: the label gets the base width and the background is 85 wider, e.g.
			// base 200 gives 200 and 285. The collider width then matches the background.
			if ( proxy.type == (int)ChatManager.WORLD_CHAT ) {

				show.SetActive(true);
				inputlable.width = _iInputlableWidth;
				inputbg.width = _iInputlableWidth +  85;
				inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
				world.isEnabled = false;
				guild.isEnabled = true;
				
			} else {

				show.SetActive(false);
				inputlable.width = _iInputlableWidth + ADD_INPUT_WIDTH;
				inputbg.width = _iInputlableWidth + ADD_INPUT_WIDTH + 20;
				inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
				world.isEnabled = true;
				guild.isEnabled = false;
			}
			
			// If fewer than SPEAK_SPACING units have passed since iLastSpeakTime, the cooldown
			// resumes with that much already counted. For example, 4 elapsed leaves SpeakSpacing 6
			// one-second steps.
			int divist = (int)TimeManager.instance.GetTimeInterval(proxy.iLastSpeakTime);
			if ( divist < SPEAK_SPACING ) {
				ResetSpeak(divist);
			} else {
				bCanSpeak = true;
			}
			
			// Ends on the world channel, which resizes the input again after the block above.
			OnClickWorld(null);
			isInit = false;
		}
	}

	/// <summary>
	/// Leaving or losing the guild switches the panel back to the world channel.
	/// </summary>
	private void _OnBeRemoved(){
		this.OnClickWorld(this.gameObject);
	}

	/// <summary>
	/// Expands the panel: the list, the channel buttons and the chat backgrounds show, and the
	/// buttons swap.
	/// </summary>
	void _OnClickPlus (GameObject go) {
		ph.gameObject.SetActive(true);
		guild.gameObject.SetActive(true);
		world.gameObject.SetActive(true);
		imgChatBg.gameObject.SetActive(true);
		imgChatBox.gameObject.SetActive(true);
		imgChatSlide.gameObject.SetActive(true);
		btnDecrease.gameObject.SetActive(true);
		btnPlus.gameObject.SetActive(false);
	}

	/// <summary>
	/// Collapses the panel to just the plus button.
	/// </summary>
	void _OnClickDecrease (GameObject go) {
		ph.gameObject.SetActive(false);
		guild.gameObject.SetActive(false);
		world.gameObject.SetActive(false);
		imgChatBg.gameObject.SetActive(false);
		imgChatBox.gameObject.SetActive(false);
		imgChatSlide.gameObject.SetActive(false);
		btnPlus.gameObject.SetActive(true);
		btnDecrease.gameObject.SetActive(false);


	}

	/// <summary>
	/// Checks in order: text not null, no cooldown running, and not a "gm" command. Empty text is
	/// dropped silently. World sends also need the player level to reach worldChatLevel.
	/// </summary>
	void _OnClickSend ( GameObject go ){
		if ( inputlable.text != null && bCanSpeak && !inputlable.text.StartsWith("gm")) {

			// check chat content is null
			// if content is null return
			if (string.IsNullOrEmpty (inputlable.text)) {
				return;
			}

			// if chat type is world check the player is limit speak
			if ( proxy.type == (int)ChatManager.WORLD_CHAT ) {

				// if the player chat word level is less than chat level show some tips
				if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel) {
					Hint.Show(OTManager.Get("chat_level_no_enough" ,PlayerManager.instance.worldChatLevel.ToString()));
					return;
				}

				// check if the player is limit speak
				if ( iSendNum <= 0 ) {
					// With no free sends left, a confirm alert offers a send costing 5 diamonds.
					// Confirming with fewer than 5 opens the not-enough-diamonds alert; otherwise
					// it sends and restarts the full cooldown.
					var alert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
					alert.GetComponent<Alert>()
						.SetAlertInfo(OTManager.Get("chat_whether_user_diamond", "5" ) ,
						              delegate {


							            if ( PlayerManager.me.playerDiamond < 5 ) {
								            Alert alertDiamond = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>();
								            alertDiamond.ShowDiamondNotEnough(string.Empty);
							            } else {
								             // send the chat content to server using chat proxy
								             proxy.SendNews(1, inputlable.text);

								            // clear input text
								            uiInput.value = string.Empty;

								           // reset to speak
								           ResetSpeak(0);
							           }
						              
						
						              
				});


					return;
				}
			}

			// send the chat content to server using chat proxy
			proxy.SendNews(1, inputlable.text);

			// clear input text
			uiInput.value = string.Empty;

			// reset to speak
			ResetSpeak ();
		
		} else if (inputlable.text.StartsWith("gm")) {

			// Text starting with "gm" skips the cooldown, level and quota checks, and does not
			// restart the cooldown.
			proxy.SendNews(1, inputlable.text);
			uiInput.value = string.Empty;

		} else {
			// Reached while the cooldown is still running.
			Hint.Show(OTManager.Get("chat_cooldown"));
		}
	}

	/// <summary>
	/// Counts iCooldownTime up once per second until it reaches SPEAK_SPACING, then allows sending.
	/// Starting from 4, it waits 6 seconds.
	/// </summary>
	IEnumerator SpeakSpacing () {
		while (iCooldownTime < SPEAK_SPACING ) {
			iCooldownTime++;
			yield return new WaitForSeconds(1);
		}
		bCanSpeak = true;
	}

	/// <summary>
	/// Back-dates iLastSpeakTime by spacingTime, so a later OnEnable computes the same elapsed
	/// amount. Because the coroutine is started by name, StopCoroutine("SpeakSpacing") can cancel a
	/// running one before it restarts.
	/// </summary>
	void ResetSpeak (int spacingTime = 0) {
		bCanSpeak = false;
		proxy.iLastSpeakTime = (int)TimeManager.instance.GetTimeInterval(0) - spacingTime;
		iCooldownTime = spacingTime;
		StopCoroutine("SpeakSpacing");
		StartCoroutine("SpeakSpacing");
	}
	
	/// <summary>
	/// Without a guild, only a hint shows and the channel stays. Guild sizing: label base+10,
	/// background base+80, e.g. base 200 gives 210 and 280.
	/// </summary>
	public void OnClickGuild ( GameObject go ) {
		if (!GuildManager.instance.isHaveGuild) {

			Hint.Show(OTManager.Get("chat_not_join_guild_notice"),110);

			return;
		}
		show.SetActive(false);
        inputlable.width = _iInputlableWidth + ADD_INPUT_WIDTH -70;
        inputbg.width  = _iInputlableWidth + ADD_INPUT_WIDTH ;
		inputBoxCollider.size = new Vector2(inputbg.width, inputBoxCollider.size.y);
		world.isEnabled = true;
		guild.isEnabled = false;
		proxy.GetGuildData ();
	}

	/// <summary>
	/// World sizing: label base-50, background base+80, e.g. base 200 gives 150 and 280.
	/// </summary>
	public void OnClickWorld ( GameObject go ) {
		show.SetActive(true);
		inputlable.width = _iInputlableWidth - 50;
        inputbg.width =_iInputlableWidth + ADD_INPUT_WIDTH;
		inputBoxCollider.size = new Vector2(inputbg.width, inputBoxCollider.size.y);
		guild.isEnabled = true;
		world.isEnabled = false;
		proxy.GetWorldData ();
	}

	/// <summary>
	/// Picks the list by proxy.type. For world chat it also copies ChatManager.ChatTimes into
	/// iSendNum, and shows the remaining-count label, or buyshow when it is zero or less.
	/// </summary>
	public void UpdateNews () {

		List<Get_msgDown> news;

		// GuildNews
		if (proxy.type == (int)ChatManager.GUILD_CHAT) {
			news = ChatManager.instance.newsGuild;
		} else {
			// WorldNews
			news = ChatManager.instance.newsWorld;

			if ( ChatManager.instance.ChatTimes <= 0 ) {
				Num.gameObject.SetActive(false);
				buyshow.SetActive(true);
				iSendNum = ChatManager.instance.ChatTimes;


			} else {

                buyshow.SetActive(false);
                Num.gameObject.SetActive(true);

				Num.text = OTManager.Get ("chat_free_time", ChatManager.instance.ChatTimes.ToString ());
				iSendNum = ChatManager.instance.ChatTimes;
			}
		}
		if (news.Count >= 1) {
			// Reset gets capacity 30 and the message count. Items are then filled from the end of
			// the list backward, so item 0 holds the last entry.
			ph.Reset(MAX_CHAT_NUM, 1, news.Count);
			type = news[0].type;
			for ( int i = 0 ; i < ph.items.Count ; i++ ) {
                
				ph.items[i].GetComponent<NewsItem>().UpdateNews(news[news.Count - i - 1]);
				if (i > 0) {
                    // Each later item sits at the previous item's y, minus that item's content
                    // height, plus fSpeakOffset. For example, previous y 0, height 40 and offset 4
                    // give y -36.
                    ph.items[i].transform.localPosition = new Vector3(ph.items[i].transform.localPosition.x, ph.items[i - 1].transform.localPosition.y - ph.items[i-1].GetComponent<NewsItem>().content.height + fSpeakOffset , 0);
				}
			}
		} else {
			// With no messages the list is cleared and the quota goes back to MAX_SEND_NUM.
			ph.Reset(0,1,0);
			iSendNum = MAX_SEND_NUM;
		}
		scroll.ResetPositionToBottom ();
	}

	void OnClickMove (GameObject go , Vector3 v) {
		// Tween time grows with horizontal distance. For example, |x - v.x| = 100 with
		// vec3MoveOffset.x = 200 gives 100 / 200 * 0.2 = 0.1 seconds.
		_fOpenDelayTime = Mathf.Abs (go.transform.localPosition.x - v.x) / vec3MoveOffset.x * 0.2f;
		TweenPosition.Begin (go, _fOpenDelayTime , v);
	}

	void _OnSelect (GameObject go){
		InputPanel.Show (inputChat);
	}

	/// <summary>
	/// Removes exactly the handlers OnEnable added, so re-enabling the panel does not stack
	/// duplicates.
	/// </summary>
	void OnDisable () {
		EventManager.instance.RemoveEventListener<System.Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);
		Pool.GetComponent<UIEventListener>(send).onClick -= _OnClickSend;
		Pool.GetComponent<UIEventListener>(world).onClick -= OnClickWorld;
		Pool.GetComponent<UIEventListener>(guild).onClick -= OnClickGuild;
		Pool.GetComponent<UIEventListener>(btnPlus).onClick -= _OnClickPlus;
		Pool.GetComponent<UIEventListener>(btnDecrease).onClick -= _OnClickDecrease;

		Pool.GetComponent<UIEventListener>(inputChat).onClick -= _OnSelect;

	}
}
