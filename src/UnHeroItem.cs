/*
 * Shows a hero the player does not own yet, with its icon, name, type badge, a star row centred on
 * its original position and a soul-stone progress bar. The item keeps the hero it was given, and a
 * click asks for that hero's soul-stone source view. Awake must run before UpdateItem, because the
 * star row's base position is captured there.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class UnHeroItem : MonoBehaviour 
{
    private float power = 0;
    private float maxPower = 100;
    private float _maxWidth = 0;
    private Vector3 pos;
	public Phalanx ph;
	public UISprite bg;
	public UILabel sum_text;
	public UISprite _powSlider;
	private bool isGet;
	public UILabel name;
	public UISprite imgItem;
    public UISprite herokind;
	public HeroData hd;
    private bool isSet = false;

    void Awake()
    {
        // Captures the star row's original position, which UpdateItem uses to centre each star
        // count.
        pos = ph.transform.localPosition;
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickBtnRead;
    }

    void _OnClickBtnRead(GameObject go)
    {
        // Sends the hero id with false as the payload to open the soul-stone source view.
        PureMVC.Patterns.Facade.Instance.SendNotification(HeroNotes.SHOW_HERO_SOULSTONE_SOURCE, new object[] { hd.tplID, false });
        Audio.PlayClickOk();
    }
    
    public void UpdateItem(HeroData itemdata = null)
    {
        if(itemdata != null)
        {
            hd = itemdata;
            imgItem.spriteName = itemdata.icon;
            name.text = itemdata.name;
            switch (itemdata.type)
            {
                case Hero.Type.Agility:
                    herokind.spriteName = "Agility";
                    break;
                case Hero.Type.Intelligence:
                    herokind.spriteName = "Intelligence";
                    break;
                case Hero.Type.Strength:
                    herokind.spriteName = "Strength";
                    break;
            }
            // Shows one row of up to five slots, filled to the hero's base star count.
            ph.Reset(1,itemdata.baseStar,5);
            // Shifts left by half the width of the extra stars. With 3 stars the row moves one
            // spacing left of its base position.
            ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (itemdata.baseStar - 1) / 2, pos.y, pos.z);
            UpdateSum(ItemManager.instance.GetGoodsNum(itemdata.tplID), itemdata.birthSoulStone);
        }
    }

    /// <summary>
    /// The parameters hide the fields of the same names. Example: 30 owned of 80 needed fills 0.375
    /// and shows "30/80".
    /// </summary>
    private void UpdateSum(float power, float maxPower)
    {
        float fillAmount;
        if (power < maxPower)
        {
            fillAmount = power / maxPower;
        }
        else
        {
            // Reaching or passing the requirement fills the bar and sets isGet.
            isGet = true;
            fillAmount = 1;
        }
        _powSlider.fillAmount = fillAmount;
        sum_text.text = string.Format("{0}/{1}", power, maxPower);
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickBtnRead;
    }
}
