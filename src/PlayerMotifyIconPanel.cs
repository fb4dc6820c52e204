/*
 * Lets the player pick a new avatar from a fixed row of default icons and from the icons of owned
 * heroes of grade 7 or higher. Clicking any icon sends MOTIFY_PLAYERICON with the icon's sprite
 * name as a number, then hides the panel. The default icons' names are collected first so that the
 * hero list can leave out icons that are already among the defaults.
 */
using System.Collections.Generic;

using PureMVC.Patterns;
using NetProtocol;


public class PlayerMotifyIconPanel : Panel
{
    private const int PURPLE_GRADE = 7;
    /// <summary>
    /// Number of hero icons per row in the phalanx grid.
    /// </summary>
    private const int PERROWHEROCOUNT = 5;

    public UIButton btnClose;

    public UnityEngine.GameObject dragcontent;

    public List<UISprite> defaultIcons;

    public Phalanx phalanx;

    /// <summary>
    /// Heroes shown in the grid, in the same order as phalanx.items.
    /// </summary>
    private List<HeroData> _heroData;

    /// <summary>
    /// Sprite names of the default icons, used to filter duplicates out of the hero list.
    /// </summary>
    private List<string> _heroName;

    protected override void _Init()
    {
        _heroName = new List<string>();
        
        Pool.GetComponent<UIEventListener>(Mask).onClick += this._OnClickMask;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this._OnClickMask;

        //默认头像
        for (int i = 0; i < defaultIcons.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(defaultIcons[i]).onClick += this._OnIconClick;
            _heroName.Add(defaultIcons[i].spriteName);
        }

        //英雄头像
        int bernotCount = 0;
        _heroData = HeroManager.instance.mercenaries.FindAll((item) => {
            // Keeps a hero only if its grade is at least PURPLE_GRADE and its icon is not already
            // one of the default icons.
            return item.dynamicData.grade >= PURPLE_GRADE && !_heroName.Exists((n)=>item.icon == n);
        });

        bernotCount = _heroData.Count;
        // Row count is count / 5 + 1, or 1 when there are fewer than 5 heroes. For example, 12
        // heroes give 2 + 1 = 3 rows and 3 heroes give 1 row; the last argument caps the number of
        // items at the hero count.
        phalanx.Reset(bernotCount / PERROWHEROCOUNT == 0 ? 1 : bernotCount / PERROWHEROCOUNT + 1, PERROWHEROCOUNT, bernotCount);

        for (int i = 0; i < bernotCount; i++)
        {
            phalanx.items[i].GetComponent<UISprite>().spriteName = _heroData[i].icon;
            Pool.GetComponent<UIEventListener>(phalanx.items[i]).onClick += this._OnIconClick;
        }

        //高度兼容拖动容器没有碰撞盒的时候
        if (dragcontent.GetComponent<UnityEngine.BoxCollider>() == null)
        {
            dragcontent.AddComponent<UnityEngine.BoxCollider>();
        }
    }

    private void _OnClickMask(UnityEngine.GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERICON_PANEL);
    }

    private void _OnIconClick(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        // short.Parse requires every sprite name to be a numeric string, or the click throws. The
        // name is sent empty because only the icon changes.
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNote.MOTIFY_PLAYERICON, new Motify_Player_Info_Up() { name = string.Empty, icon = short.Parse(go.GetComponent<UISprite>().spriteName) });
        // The panel hides right after the request is sent; the success hint comes later from
        // PlayerProxy when the reply arrives.
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERICON_PANEL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= this._OnClickMask;
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= this._OnClickMask;
        //默认头像
        for (int i = 0; i < defaultIcons.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(defaultIcons[i]).onClick -= this._OnIconClick;
        }

        //英雄头像
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            phalanx.items[i].GetComponent<UISprite>().spriteName = _heroData[i].icon;
            Pool.GetComponent<UIEventListener>(phalanx.items[i]).onClick -= this._OnIconClick;
        }
        

        _heroData = null;
        _heroName = null;
    }

}
