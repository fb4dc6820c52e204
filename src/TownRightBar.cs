/*
 * Runs the slide-out right-hand menu. It plays five position tweens forward on init and in reverse
 * when closed, and sends HIDE_TOWNUI_RIGHT_BAR once the background tween finishes. When other
 * panels are open, it places a pooled click-catching mask above them, sized to the panel bounds
 * plus maskOffset, so a tap outside closes the bar just as the up button does. Each menu button
 * hides the bar and sibling panels before requesting its own panel. _Dispose moves the tweened
 * objects to fixed positions and releases the mask and handlers.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class TownRightBar : Panel {

	public GameObject goShowMain;
	public GameObject goShowActivity;
	public GameObject goShowHero;
	public GameObject goShowTask;
	public UIButton btnUp;
	public UIButton btnHero;
	public UIButton btnBackPack;
	public UIButton btnActivity;
	public UIButton btnTask;
    public TweenPosition tweenBg;
    public TweenPosition tweenHero;
    public TweenPosition tweenBackPackage;
    public TweenPosition tweenTask;
    public TweenPosition tweenActivity;
    /// <summary>
    /// Created in _Init and added to tweenBg.onFinished only when closing; _RecycleSelf removes it,
    /// so it does not fire on later forward plays.
    /// </summary>
    public EventDelegate tweenFinishDelegate;

	/// <summary>
	/// Added to _GetMaxSize() to size the mask sprite and its collider, 100 in each direction by
	/// default.
	/// </summary>
	public Vector2 maskOffset = new Vector2(100f, 100f);
	public bool shieldSomeFunction = true;

	/// <summary>
	/// Stays null when no other panel was open at init, which is what _Dispose checks.
	/// </summary>
	GameObject _barMask;

	void OnEnable ()
	{
		base.OnEnable ();
	}

    public void SetBtnEnable(TownBaseUI.State state){
    }
    protected override void _Init ()
    {
        tweenBg.PlayForward ( );
        tweenHero.PlayForward ( );
        tweenBackPackage.PlayForward ( );
        tweenTask.PlayForward ( );
        tweenActivity.PlayForward ( );
        tweenFinishDelegate = new EventDelegate(_RecycleSelf);

		// Counts open panels, excluding this bar if it is listed. For example, the bar plus one
		// other panel gives 2 > 1, so a mask is created; the bar alone gives 1 > 1, which is
		// false.
		if (allPanels.Count > (allPanels.Exists(p => p is TownRightBar) ? 1 : 0))
		{
			_barMask = Pool.Get("GUI_Mask", Scene.Instance.uiLayer2D);

			var maskSize = _GetMaxSize() + maskOffset;

			var sp = _barMask.GetComponent<UISprite>();
			sp.width = (int)maskSize.x;
			sp.height = (int)maskSize.y;

			var bc = _barMask.GetComponent<BoxCollider>();
			// The collider matches the sprite size so the whole masked area takes clicks.
			bc.center = new Vector3(0f, 0f, 1f);
			bc.size = new Vector3(maskSize.x, maskSize.y, 1f);

			// Places the mask above the open panels' depth range; for example, 3 panels give depth
			// 5 + 15 = 20.
			_barMask.GetComponent<UIPanel>().depth = 5 + (allPanels.Count * 5);

			// A click on the mask takes the same closing path as the up button.
			Pool.GetComponent<UIEventListener>(_barMask).onClick += _OnBtnUpClick;
		}

		Pool.GetComponent<UIEventListener>(btnUp).onClick += _OnBtnUpClick;
		Pool.GetComponent<UIEventListener>(btnHero).onClick += _OnBtnHeroClick;
		Pool.GetComponent<UIEventListener>(btnBackPack).onClick += _OnBtnBackPackClick;
		Pool.GetComponent<UIEventListener>(btnActivity).onClick += _OnBtnActivityClick;
		Pool.GetComponent<UIEventListener>(btnTask).onClick += _OnBtnTaskClick;

		bool bOpenActivity = TaskManager.instance.CanActivityOperate();
		bool bOpenTask = TaskManager.instance.CanTaskOperate();
		bool bOpenHero = HeroManager.instance.CanOperate();

		goShowActivity.gameObject.SetActive(bOpenActivity);
		goShowTask.gameObject.SetActive(bOpenTask);
		goShowHero.gameObject.SetActive(bOpenHero);
		// The main entry marker shows if any of the three features can be operated.
		goShowMain.gameObject.SetActive(bOpenHero || bOpenActivity || bOpenTask);


	}

	protected override void _Dispose ()
	{
        // Moves every tweened object to fixed local positions before the bar is pooled.
        tweenBg.transform.localPosition = new Vector3(-49.99988f, 310.3f, 0f);
        tweenHero.transform.localPosition = new Vector3(-52.7f, 310.3f, 0f);
        tweenBackPackage.transform.localPosition = new Vector3(-52.7f, 310.3f, 0f);
        tweenTask.transform.localPosition = new Vector3(-52.7f, 310.3f, 0f);
        tweenActivity.transform.localPosition = new Vector3(-52.7f, 310.3f, 0f);
        if (_barMask != null) {
			Pool.GetComponent<UIEventListener>(_barMask).onClick -= _OnBtnUpClick;

			Pool.Recycle(_barMask);
			_barMask = null;
		}

		Pool.GetComponent<UIEventListener>(btnUp).onClick -= _OnBtnUpClick;
		Pool.GetComponent<UIEventListener>(btnHero).onClick -= _OnBtnHeroClick;
		Pool.GetComponent<UIEventListener>(btnBackPack).onClick -= _OnBtnBackPackClick;
		Pool.GetComponent<UIEventListener>(btnActivity).onClick -= _OnBtnActivityClick;
		Pool.GetComponent<UIEventListener>(btnTask).onClick -= _OnBtnTaskClick;
	}

	/// <summary>
	/// Task and activity open the same panel with different arguments: 2 here, 1 in
	/// _OnBtnActivityClick.
	/// </summary>
	void _OnBtnTaskClick(GameObject go)
	{
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");

        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
		Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
	}
	void _OnBtnActivityClick (GameObject go)
	{
        Audio.PlayClickOk();
		Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 1);
	}

	void _OnBtnBackPackClick(GameObject go)
	{
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("SHOW_BACKPACK");
	}

	void _OnBtnHeroClick (GameObject go)
	{
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");
	}


	/// <summary>
	/// Shortens all five tweens to 0.1 s for closing; nothing here sets the durations back.
	/// </summary>
	void _OnBtnUpClick (GameObject go)
	{
        Audio.PlayClickOk();
        tweenBg.duration = 0.1f;
        tweenHero.duration = 0.1f;
        tweenBackPackage.duration = 0.1f;
        tweenTask.duration = 0.1f;
        tweenActivity.duration = 0.1f;

        tweenBg.PlayReverse();
        tweenHero.PlayReverse();
        tweenBackPackage.PlayReverse();
        tweenTask.PlayReverse();
        tweenActivity.PlayReverse();
        // Only the background tween's finish triggers _RecycleSelf, which hides the bar.
        tweenBg.onFinished.Add(tweenFinishDelegate);
    }

    /// <summary>
    /// Removes the delegate before hiding, so the next forward play of tweenBg does not hide the
    /// bar again.
    /// </summary>
    void _RecycleSelf()
    {
        tweenBg.RemoveOnFinished(tweenFinishDelegate);
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
    }

}
