/*
 * Runs the top resource bar. Clicks on the coin, diamond and stamina buttons or bars open the
 * exchange popups or the diamond shop, and other buttons open the mail and special-activity
 * panels. A stamina hint shows only while the stamina bar is held down. Every listener added in
 * _Init is removed in _Dispose.
 */
using UnityEngine;
using JZWLEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class TownTopBar : Repeater
{
    public UIButton btnAddCoin;
    public UISprite imgCoinBar;
    public UIButton btnAddDiamond;
    public UIButton imgAddDiamond;
    public UISprite imgDiamondBar;
    public UIButton btnAddPhyStrength;
    public UISprite imgPhyStrengthBar;

    public GameObject barPhyStrengthHint;

    public UILabel labBuyStrengthNum;

    public UIButton btnMail;
    public UIButton btnSpecialActivity;

    /// <summary>
    /// Local position given to the coin exchange popup each time it is opened.
    /// </summary>
    private Vector3 addCoinPositioin = new Vector3(0f, -24f, 0f);

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnAddCoin).onClick += _OnClickBtnAddCoin;
        // The coin bar image opens the same exchange as its button; the diamond bar and image do
        // the same for the shop.
        Pool.GetComponent<UIEventListener>(imgCoinBar).onClick += _OnClickBtnAddCoin;
        Pool.GetComponent<UIEventListener>(btnAddDiamond).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgDiamondBar).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgAddDiamond).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(btnAddPhyStrength).onClick += _OnClickBtnAddPhyStrength;

        // Uses press rather than click so the hint follows the touch: shown on press, hidden on
        // release.
        Pool.GetComponent<UIEventListener>(imgPhyStrengthBar).onPress += _OnPressPhyStrengthBar;

        Pool.GetComponent<UIEventListener>(btnSpecialActivity).onClick += _OnClickSpecialActivityBtn;

        Pool.GetComponent<UIEventListener>(btnMail).onClick += _OnClickBtnMail;

        // The hint starts hidden until the bar is pressed.
        barPhyStrengthHint.SetActive(false);

    }

    void _OnPressPhyStrengthBar(GameObject go, bool state)
    {
        if (state)
        {
            barPhyStrengthHint.SetActive(true);
        }
        else
        {
            barPhyStrengthHint.SetActive(false);
        }
    }

    void _OnHoverPhyStrengthBar(GameObject go, bool state)
    {
        if (state)
        {
            barPhyStrengthHint.SetActive(true);
        }
        else
        {
            barPhyStrengthHint.SetActive(false);
        }
    }

	void _OnClickBtnAddPhyStrength(GameObject go)
    {
        Audio.PlayClickOk();
        // The popup is taken from the pool under uiLayer2D and not kept in a field.
        Pool.Get("GUI_ExchangePhyStrength", Scene.Instance.uiLayer2D);
    }

    void _OnClickBtnMail(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_MAIL_PANEL");
    }

    void _OnClickBtnAddDiamond(GameObject go)
	{
        Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
	}
    /// <summary>
    /// Entry point for callers that have no click; it passes the bar's own GameObject as the
    /// sender.
    /// </summary>
    public void OnClickBtnAddCoin()
    {
        _OnClickBtnAddCoin(this.gameObject);
    }

	void _OnClickBtnAddCoin(GameObject go)
    {
        Audio.PlayClickOk();

        // The pooled popup is moved to addCoinPositioin after it is placed on the UI layer.
        GameObject item = Pool.Get ("GUI_ExchangeCoin", Scene.Instance.uiLayer2D);
		item.transform.localPosition = addCoinPositioin;
	}

    void _OnClickSpecialActivityBtn(GameObject go)
    {
        Audio.PlayClickOk();
        // The right bar is hidden before the activity panel is requested.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_NEW_ACTIVITY_PANEL");
    }

	protected override void _Dispose()
	{
        Pool.GetComponent<UIEventListener>(btnAddCoin).onClick -= _OnClickBtnAddCoin;
	    Pool.GetComponent<UIEventListener>(imgCoinBar).onClick -= _OnClickBtnAddCoin;
		Pool.GetComponent<UIEventListener>(btnAddDiamond).onClick -= _OnClickBtnAddDiamond;
		Pool.GetComponent<UIEventListener>(imgDiamondBar).onClick -= _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(btnAddPhyStrength).onClick -= _OnClickBtnAddPhyStrength;

        Pool.GetComponent<UIEventListener>(imgPhyStrengthBar).onPress -= _OnPressPhyStrengthBar;

        Pool.GetComponent<UIEventListener>(btnSpecialActivity).onClick -= _OnClickSpecialActivityBtn;

        Pool.GetComponent<UIEventListener>(imgAddDiamond).onClick -= _OnClickBtnAddDiamond;

        Pool.GetComponent<UIEventListener>(btnMail).onClick -= _OnClickBtnMail;
	}

}
