/*
 * One cell in the hero list, drawn either as an owned hero with level, grade, stars and equipment
 * slots, or greyed out as a hero the player does not own yet. UpdateItem chooses the layout by
 * whether the HeroData has dynamicData and remembers the data for the click handler. Clicking an
 * owned hero loads its assets and then asks for the detail panel; clicking an unowned one passes
 * its template id to the hero proxy. Cells are reused across refreshes, so a cell that once drew
 * the grey layout restores its colours and hidden children at the start of each later update.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class GetHeroItem : MonoBehaviour
{
    private const string _addGray = "Add_gray";
    public Phalanx ph;
    public UISprite herokind;
    public UILabel name;
    public UISprite bg;
    public UISprite imgItem;
    public UISprite selecticon;
    public UILabel level;
    public UISprite isCan;
    public List<GameObject> equip;
    public List<UISprite> icons;
    public GameObject slider;

    private HeroData _currentHeroData;
    /// <summary>
    /// Tints for the empty-slot icon: green when a slot can be filled now, yellow when the
    /// equipment exists but forging level or grade falls short.
    /// </summary>
    public Color colorYellow = new Color(1f, 0.89f, 0.61f);
    public Color colorGreen = new Color(0.64f, 0.99f, 0.29f);

    /// <summary>
    /// ph's local position captured in Awake; each update offsets from this value rather than from
    /// the current position.
    /// </summary>
    private Vector3 pos;
    /// <summary>
    /// Set once the cell has drawn the grey layout; it is never cleared, so every later UpdateItem
    /// runs the restore block first.
    /// </summary>
    private bool desin;
    bool isSet;

    public HeroData currentHeroData
    {
        get { return _currentHeroData; }
    }

    /// <summary>
    /// Gets the proxy.
    /// </summary>
    public HeroProxy proxy
    {
        get
        {
            return (Facade.Instance.RetrieveProxy(HeroProxy.NAME)) as HeroProxy;

        }
    }

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(base.gameObject).onClick += _OnClickBtnRead;
        // Read before any UpdateItem call moves it.
        pos = ph.transform.localPosition;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(base.gameObject).onClick -= _OnClickBtnRead;
        _currentHeroData = null;
    }

    public void OnClickBtnRead()
    { _OnClickBtnRead(base.gameObject); }

    private void _OnClickBtnRead(GameObject go)
    {
        Audio.PlayClickOk();

        // Throws if UpdateItem has not yet stored hero data, since _currentHeroData is read
        // without a null check.
        if (_currentHeroData.dynamicData != null)
        {
            // The detail panel notification is sent only after the hero's assets have loaded,
            // inside the callback.
            VersionHelper.instance.LoadHero(_currentHeroData.tplID, () =>
            {
                Facade.Instance.SendNotification("SHOW_ALLHERO_DETAIL_PANEL", _currentHeroData.tplID);
            });
        }
        else
        {
            proxy.HeroUpdate(_currentHeroData.tplID);
        }
    }


    public void UpdateItem(HeroData itemdata)
    {
        // Undoes the grey layout from an earlier update: colours go back to white and the
        // equipment slots, slider and level label reappear or hide as in the owned layout.
        if (desin)
        {
            slider.SetActive(false);
            level.gameObject.SetActive(true);
            bg.color = Color.white;
            imgItem.color = Color.white;
            selecticon.color = Color.white;
            for (int i = 0; i < equip.Count; i++)//set equip(item) white
            {
                equip[i].gameObject.SetActive(true);
            }
            ph.gameObject.SetActive(true);
        }
        if (itemdata != null)
        {
            if (itemdata.dynamicData != null)
            {
                slider.SetActive(false);
                _currentHeroData = itemdata;
                level.text = itemdata.dynamicData.level.ToString();
                imgItem.spriteName = itemdata.icon.ToString();
                // The frame sprite name carries the grade as two digits, e.g. grade 3 gives
                // "BG03".
                selecticon.spriteName = "BG" + itemdata.dynamicData.grade.ToString().PadLeft(2, '0');
                string gradeText = HeroManager.instance.ShowGradeTxtByLevel(itemdata.dynamicData.grade);
                // The name is forced to white with an NGUI colour tag, and the grade text follows
                // in its own colour.
                name.text = string.Format("[ffffff]{0}[-]{1}",itemdata.name, gradeText);
                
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
                herokind.color = Color.white;
                // Hidden first, then shown again if any slot below turns green, so the marker
                // means at least one slot can be filled now.
                isCan.gameObject.SetActive(false);
                // Slots are counted by equip, so icons and itemdata.equips must have at least
                // equip.Count entries.
                for (int i = 0; i < equip.Count; i++)
                {
                    icons[i].color = Color.white;
                    // Slot order: an equipped item shows its icon; otherwise owned equipment gives
                    // the grey add icon in green or yellow; otherwise enough forging materials
                    // give a green add icon; otherwise the slot is blank.
                    if (itemdata.equips[i].dynamicData.isEnabled)
                    {
                        icons[i].spriteName = itemdata.equips[i].icon;
                    }
                    else if (ItemManager.instance.IfHasEquipment(itemdata.tplID, i))
                    {
                        icons[i].spriteName = _addGray;
                        if (ItemManager.instance.IsForgingLevelEnough(itemdata.tplID, i) && ItemManager.instance.IsForgingGradeEnough(itemdata.tplID, i))
                        {
                            isCan.gameObject.SetActive(true);
                            icons[i].color = colorGreen;
                        }
                        else
                        {
                            icons[i].color = colorYellow;
                        }
                    }
                    else if (ItemManager.instance.IsForgingMaterialsEnough(itemdata.tplID, i))
                    {
                        isCan.gameObject.SetActive(true);
                        icons[i].spriteName = _addGray;
                        icons[i].color = colorGreen;
                    }
                    else
                    {
                        icons[i].spriteName = string.Empty;
                    }
                }
                ph.Reset(1, itemdata.dynamicData.star, 5);
                // Offsets x by half a spacing for each star beyond the first, e.g. 3 stars move it
                // one full spacing left of the saved position.
                ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (itemdata.dynamicData.star - 1) / 2, pos.y, pos.z);
            }
            else
            {
                _currentHeroData = itemdata;
                desin = true;
                slider.SetActive(true);
                level.gameObject.SetActive(true);
                level.text = OTManager.Get("Hero_defaultHeroLevel");
                // Unowned heroes always use the first grade frame and their base star count
                // instead of any earned grade.
                selecticon.spriteName = "BG01";
                name.text = string.Format("{0}",itemdata.name);
                imgItem.spriteName = itemdata.icon.ToString();
                switch (_currentHeroData.type)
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
                bg.color = Color.gray;
                imgItem.color = Color.gray;
                selecticon.color = Color.gray;
                herokind.color = Color.gray;
                for (int i = 0; i < equip.Count; i++)
                {
                    equip[i].gameObject.SetActive(false);
                }
                ph.Reset(1, itemdata.baseStar, 5);
                ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (itemdata.baseStar - 1) / 2, pos.y, pos.z);
            }
        }
    }

}
