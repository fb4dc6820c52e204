/*
 * Drives one card of the lottery carousel: it shows a goods entry's name, icon, cost and free-draw
 * countdown, and sends a buy notification when its button is pressed. The panel assigns ItemData
 * to fill the card and toggles CanClick so that one card is buyable. Update refreshes the
 * countdown twice a second. Dragging the card sets the shared IsDrag flag that the panel reads.
 * Soul-box cards also bind hero icons, a press-to-preview popup and details/back buttons that
 * slide the content between an upper and a lower half.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class LotteryItem : MonoBehaviour 
{
	public UISprite m_spGoodsIcon;
	public UISprite m_spMoneyIcon;
	public UISprite m_spRedDot;
	public UILabel  m_labName;
	public UILabel  m_labMoneyNum;
	public UILabel  m_labIntro;
	public UIButton m_BuyBtn;
	public UILabel  m_labTime;
	/// <summary>
	/// Only used as the second value in the coin card's free-times text.
	/// </summary>
	public int MAXFREENUM = 5;
	public int rotateSpeed;
	public Transform m_Transform;

	/// <summary>
	/// Soul-box cards need weeklyHero, dailyHeros, btnDetails, btnBack, content and both halves
	/// assigned, because Awake and OnDestroy use them without checks.
	/// </summary>
	public LotteryGoodsManager.LotterType type;

	public Vector3 upperPosition;
	public GameObject content;
	public float duration;

	public UIButton btnDetails;
	public UIButton btnBack;
	public UILabel labelCostLower;
	public GameObject goUpper;
	public GameObject goLower;
	public LotteryHero weeklyHero;
	public List<LotteryHero> dailyHeros;

	/// <summary>
	/// Half to deactivate when the current slide ends; both slide directions share it.
	/// </summary>
	GameObject _goHiding;
	Vector3 _originalContentPosition;
	/// <summary>
	/// Local position captured in Awake and exposed through OldPosition.
	/// </summary>
	private Vector3 m_vec3OldPosition;
	/// <summary>
	/// Seconds accumulated since the last countdown refresh.
	/// </summary>
	float m_fUpdateTime;

	void Awake()
	{
		m_fUpdateTime = 0;
		m_Transform = transform;
		m_vec3OldPosition = m_Transform.localPosition;
		UIEventListener btnListener = Pool.GetComponent<UIEventListener>(m_BuyBtn);
		btnListener.onClick += new UIEventListener.VoidDelegate(_OnClickBuy);
		///自己的拖动事件
		UIEventListener trigger = Pool.GetComponent<UIEventListener>(gameObject);
		trigger.onDrag += new UIEventListener.VectorDelegate(_OnDrag);
		
		///被点击后，居中事件
		trigger.onClick += new UIEventListener.VoidDelegate(_OnLotteryItemClick);
		// Each hero icon gets a press listener, so holding one shows its preview.
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
			Pool.GetComponent<UIEventListener>(weeklyHero).onPress += _OnPressShow;
			dailyHeros.ForEach(item=>{
				Pool.GetComponent<UIEventListener>(item).onPress += _OnPressShow;
			});
		}
		_InitSpecial();
	}

	void _InitSpecial(){
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
			// Captured before any slide so the back button can return the content here.
			_originalContentPosition = content.transform.localPosition;
			Pool.GetComponent<UIEventListener>(btnDetails).onClick += _OnClickDetailsBtn;
			Pool.GetComponent<UIEventListener>(btnBack).onClick += _OnClickBackBtn;
			// Starts with the upper half visible and the lower half hidden.
			goUpper.SetActive(true);
			goLower.SetActive(false);
		}
	}

	/// <summary>
	/// Unsubscribes every listener Awake added; removing a new delegate built from the same method
	/// and target removes the earlier one.
	/// </summary>
	void OnDestroy()
	{
		UIEventListener btnListener = Pool.GetComponent<UIEventListener>(m_BuyBtn);
		btnListener.onClick -= new UIEventListener.VoidDelegate(_OnClickBuy);
		///自己的拖动事件
		UIEventListener trigger = Pool.GetComponent<UIEventListener>(gameObject);
		trigger.onDrag -= new UIEventListener.VectorDelegate(_OnDrag);
		
		///被点击后，居中事件
		trigger.onClick -= new UIEventListener.VoidDelegate(_OnLotteryItemClick);
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
			Pool.GetComponent<UIEventListener>(weeklyHero).onPress -= _OnPressShow;
			dailyHeros.ForEach(item=>{
				Pool.GetComponent<UIEventListener>(item).onPress -= _OnPressShow;
			});
		}

		_DestorySpecial();
	}

	void _DestorySpecial(){
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
			Pool.GetComponent<UIEventListener>(btnDetails).onClick -= _OnClickDetailsBtn;
			Pool.GetComponent<UIEventListener>(btnBack).onClick -= _OnClickBackBtn;
		}
	}

	void _OnLotteryItemClick(GameObject go )
	{	
	
		// Sends this card's transform so a listener can center the carousel on it.
		Facade.Instance.SendNotification("CENTER_ON_CLICK_LOTTERY", transform);
	}

	/// <summary>
	/// Waits for the tween's duration, then hides whichever half _goHiding names at that moment; if
	/// both buttons fire within one duration, both waits hide the half assigned last.
	/// </summary>
	IEnumerator _hidePortion(){
		yield return new WaitForSeconds(duration); 
		_goHiding.SetActive(false);
	}

	/// <summary>
	/// The lower half is shown at once and the upper half is hidden only when the tween ends, so
	/// both are visible during the slide.
	/// </summary>
	void _OnClickDetailsBtn(GameObject go){
		TweenPosition.Begin(content, duration, upperPosition);
		_goHiding = goUpper;
		goLower.SetActive(true);
		StartCoroutine (_hidePortion());
	}

	/// <summary>
	/// Reverse of the details slide, back to the position saved in _InitSpecial.
	/// </summary>
	void _OnClickBackBtn(GameObject go){
		TweenPosition.Begin(content, duration, _originalContentPosition);
		_goHiding = goLower;
		goUpper.SetActive(true);
		StartCoroutine (_hidePortion());
	}

	void _OnClickBuy( GameObject go )
	{	
		// Only a card enabled through CanClick reacts.
		if(!_CanClick){
			return;
		}

		/// 检查vip等级
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX && PlayerManager.me.playerVipLevel<11){
			Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("lottery_vip_limit",11.ToString()),
				()=>{
					Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
				});		
		}
		else{
			switch(m_LotteryGoods.Lottery_CostType)
			{
			case (int)LotteryCostType.LCT_COIN:
				// When coins fall short, a draw is still sent if free draws remain and the money
				// label currently shows the free text set by UpdateTime; otherwise a not-enough
				// alert appears.
				if(PlayerManager.me.playerCoin < m_LotteryGoods.Lottery_CostNum)
				{
					if(m_LotteryGoods.Lottery_FreeCount <= 0)
					{
						Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowMoneyNotEnough();
						return;
					}
					else if(m_labMoneyNum.text == OTManager.Get("lottery_free"))
					{
						Facade.Instance.SendNotification("BUY_LOTTERY_GOODS",m_LotteryGoods.Lottery_Id);
						return;
					}
					else
					{
						Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowMoneyNotEnough();
						return;
					}
				}
				break;
			// Same rule as for coins, checked against the diamond balance.
			case (int)LotteryCostType.LCT_DIAMOND:
				if(PlayerManager.me.playerDiamond < m_LotteryGoods.Lottery_CostNum)
				{
					if(m_LotteryGoods.Lottery_FreeCount <= 0)
					{
						Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert> ().ShowDiamondNotEnough ();
						return;
					}
					else if(m_labMoneyNum.text == OTManager.Get("lottery_free"))
					{
						Facade.Instance.SendNotification("BUY_LOTTERY_GOODS",m_LotteryGoods.Lottery_Id);
						return;
					}
					else
					{
						Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert> ().ShowDiamondNotEnough ();
						return;
					}
				}
				break;
			}
			
			// Reached when the balance covers the cost, or when the cost type matches neither
			// case.
			Facade.Instance.SendNotification("BUY_LOTTERY_GOODS",m_LotteryGoods.Lottery_Id);
		}
	}

	private LotteryHeroShow _lotteryHeroShow;

	/// <summary>
	/// Only marks dragging; the panel clears the flag after the carousel stops.
	/// </summary>
	void _OnDrag( GameObject go, Vector2 delta )
	{
		if(LotteryGoodsManager.Instance.IsDrag == false){
			LotteryGoodsManager.Instance.IsDrag = true;
		}
	}
	/// <summary>
	/// A press shows one preview, placed 109 left and 119 up from the pressed hero's local
	/// position, and the release returns it to the pool; further presses while a preview is open
	/// are ignored.
	/// </summary>
	void _OnPressShow(GameObject go, bool state){
		if(state)
		{
			if(_lotteryHeroShow == null)
			{
				
				GameObject goHeroShow = Pool.Get("GUI_Lottery_Hero_Show", Scene.Instance.uiLayer2D);
				_lotteryHeroShow = goHeroShow.GetComponent<LotteryHeroShow>();
				_lotteryHeroShow.transform.localPosition = new Vector3(go.transform.localPosition.x - 109 , go.transform.localPosition.y + 119, 0);
				LotteryHero lotteryHero = go.GetComponent<LotteryHero>();
				_lotteryHeroShow.lotteryHeroShowId = lotteryHero._lottryHeroId;
			}
		}
		else
		{
			if(_lotteryHeroShow != null)
			{
				Pool.Recycle(_lotteryHeroShow.gameObject);
				_lotteryHeroShow = null;
			}
		}
	}

	private bool _CanClick = false;
	private LotteryGoods m_LotteryGoods;
	/// <summary>
	/// Write-only; assigning refreshes the static fields and the soul-box heroes, and starts the
	/// countdown in Update, which waits for non-null goods.
	/// </summary>
	public LotteryGoods ItemData{
		set
		{
			m_LotteryGoods = value;
			UpdateItemData();
			_UpdateItemData_Special();
		}
	}
	
	void _UpdateItemData_Special(){
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
			weeklyHero.lotteryHeroId = LotteryGoodsManager.Instance.weeklyHeroId;
			// Assumes dailyHeros holds at least as many entries as dailyHeroIds.
			for(int i=0;i<LotteryGoodsManager.Instance.dailyHeroIds.Length;i++){
				dailyHeros[i].lotteryHeroId = LotteryGoodsManager.Instance.dailyHeroIds[i];
			}
		}
	}


	void UpdateItemData(){
		// The red dot is cleared here and set again only by UpdateTime once a free draw is ready.
		m_spRedDot.gameObject.SetActive(false);
		m_labName.text = m_LotteryGoods.Lottery_Name;
		m_labIntro.text = m_LotteryGoods.Lottery_Intor;
		m_spGoodsIcon.spriteName = m_LotteryGoods.Lottery_Icon;

		// An unknown cost type keeps the current money icon.
		switch(m_LotteryGoods.Lottery_CostType)
		{
		case (int)LotteryCostType.LCT_COIN:
			m_spMoneyIcon.spriteName = "goldicon";
			break;
		case (int)LotteryCostType.LCT_DIAMOND:
			m_spMoneyIcon.spriteName = "Diamond_Single";
			break;

		}
	}

	void Update()
	{
		if(m_LotteryGoods != null)
		{
			m_fUpdateTime += Time.deltaTime;

			// Refreshes about every half second; the counter resets to 0 instead of carrying the
			// excess over.
			if(m_fUpdateTime > 0.5f)
			{
				UpdateTime();
				m_fUpdateTime = 0;
			}
		}
	}

	private void UpdateTime()
	{
		// While free draws remain, the card shows a countdown to the next free draw, or the free
		// state once it reaches zero.
		if(m_LotteryGoods.Lottery_FreeCount > 0)
		{
			// Seconds elapsed since the goods' local time, truncated to int.
			int num = (int)TimeManager.instance.GetTimeInterval(m_LotteryGoods.Lottery_LocalTime);
			
			if(m_LotteryGoods.Lottery_CostType == (int)LotteryCostType.LCT_COIN)
			{
				// Remaining seconds; e.g. timestamp 3800 with 75 elapsed gives 3725, shown as
				// 01:02:05.
				int time = m_LotteryGoods.Lottery_Timestamp - num;
				if(time <= 0)
				{
					// Coin cards show the remaining free count against MAXFREENUM, while diamond
					// cards show a can-buy text instead.
					m_labTime.text = OTManager.Get("lottery_today_free_times",m_LotteryGoods.Lottery_FreeCount.ToString(),MAXFREENUM.ToString());
					m_labMoneyNum.text = OTManager.Get("lottery_free");
					if(!m_spRedDot.gameObject.activeSelf)
					{
						m_spRedDot.gameObject.SetActive(true);
					}
				}
				else
				{
					int h = time / 3600;
					int m = time % 3600 / 60;
					int s = time % 60;
					m_labMoneyNum.text = m_LotteryGoods.Lottery_CostNum.ToString();
					m_labTime.text = OTManager.Get("lottery_free_time",ChangeTimeToString(h,m,s));
				}
			}
			else
			{
				int time = m_LotteryGoods.Lottery_Timestamp - num;
				if(time <= 0)
				{
					m_labTime.text = OTManager.Get("lottery_can_buy");
					m_labMoneyNum.text = OTManager.Get("lottery_free");
					if(!m_spRedDot.gameObject.activeSelf)
					{
						m_spRedDot.gameObject.SetActive(true);
					}
				}
				else
				{
					int h = time / 3600;
					int m = time % 3600 / 60;
					int s = time % 60;
					m_labMoneyNum.text = m_LotteryGoods.Lottery_CostNum.ToString();
					m_labTime.text = OTManager.Get("lottery_free_time",ChangeTimeToString(h,m,s));
				}
			}
		}
		else
		{
			// With no free draws left only the cost is shown, and only the goods with id 1 gets
			// the free-times-over text.
			m_labMoneyNum.text = m_LotteryGoods.Lottery_CostNum.ToString();
			
			if(m_LotteryGoods.Lottery_Id == 1)
			{
				m_labTime.text = OTManager.Get("lottery_today_free_times_over");
			}
			else
			{
				m_labTime.text = "";
			}
		}
		// Soul-box cards mirror the price onto their lower half.
		if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
			labelCostLower.text = m_labMoneyNum.text;
		}
	}
	
	string ChangeTimeToString(int h,int m,int s)
	{
		string str = string.Empty;
		
		// Each part is padded to two digits; values of 100 or more keep all their digits.
		str = string.Format("{0}:{1}:{2}",h.ToString().PadLeft(2,'0'),m.ToString().PadLeft(2,'0'),s.ToString().PadLeft(2,'0'));

		return str;
	}

	#region public method
	/// <summary>
	/// Setting this also enables or disables the buy button, and the details button on soul-box
	/// cards, so both follow the same state.
	/// </summary>
	public bool CanClick
	{
		get{ return _CanClick;}
		set{
			_CanClick = value;
			m_BuyBtn.isEnabled = value;
			if(type == LotteryGoodsManager.LotterType.LOTTERY_SOUL_BOX){
				btnDetails.isEnabled = value;
			}
		}
	}
	
	public Vector3 OldPosition
	{
		get{ return m_vec3OldPosition;}
		set{ m_vec3OldPosition = value;}
	}


	#endregion
}
