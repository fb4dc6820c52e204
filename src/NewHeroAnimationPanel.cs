/*
 * Shows a newly obtained hero, with its name, a looping walk animation and a background chosen
 * from the hero background table. Clicking Enter recycles the panel. The cleanup in _Dispose then
 * runs the optional onEnter callback once and returns the animation object to the pool.
 */
using UnityEngine;

public class NewHeroAnimationPanel : Panel
{
    public UIButton btnEnter;
    public UILabel txtHeroName;
    public UITexture imgBg;
    public Transform animationParent;

    GameObject goHeroAnimation;

    /// <summary>
    /// Stored by SetHeroInfo and invoked once in _Dispose; it runs when the panel is torn down, not
    /// when Enter is clicked.
    /// </summary>
    private event System.Action _onEnter;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
    }

    /// <summary>
    /// Recycling the panel leads to _Dispose, which fires the stored callback.
    /// </summary>
    void _OnClickEnter(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }

    public void SetHeroInfo(int heroTplId, System.Action onEnter = null)
    { 
        HeroData data = HeroManager.instance.GetAllHeroByPetid(heroTplId);
        txtHeroName.text = data.name;
        CreateHeroAnimation(heroTplId);

        HeroBgTplItem tpl = null;
        foreach(var item in TPLManager.instance.heroBgTplitmes)
        {
            if (item.hero_id == heroTplId)
            {
                tpl = item;
                break;
            }
        }

        // If the hero has no table row, an error is logged and a row with BG 0 is used, so the
        // default background is shown.
        if (tpl == null)
        {
            JZLog.LogError("Hero Bg Item No Find In HeroBgTpl !!! Hero ID : " + heroTplId);
            tpl = new HeroBgTplItem();
            tpl.hero_id = heroTplId;
            tpl.BG = 0;
        }

        // BG 1 and any unmatched value use "BG_hero02"; only BG 2 uses "BG_hero01".
        switch (tpl.BG)
        {  
            case 1:
                imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", "BG_hero02");
                break;
            case 2:
                imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", "BG_hero01");
                break;
            default:
                imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", "BG_hero02");
                break;
        }

        // A null argument keeps any callback stored by an earlier call.
        if(onEnter != null)
            _onEnter = onEnter;
    }

    void CreateHeroAnimation(int heroTplId)
    {
        goHeroAnimation = Pool.Get(heroTplId + "_animation", animationParent, "ANIMATION");
        // The pooled animation is scaled up 50 times to fit the UI.
        goHeroAnimation.transform.localScale = Vector3.one * 50; 

        // Only the direct children are moved to the "UIFX" layer; deeper descendants keep their
        // own layer.
        foreach(Transform child in goHeroAnimation.transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer("UIFX");
        }
        goHeroAnimation.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, HeroAnimation.Walk.ToString(), true);
    }

    protected override void _Dispose()
    {
        if (_onEnter != null)
        {
            _onEnter();
            _onEnter = null;
        }
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;

        if (goHeroAnimation != null)
        {
            Pool.Recycle(goHeroAnimation);
        }
    }
}
