/*
 * Drives one hero tile in the formation grid. A click adds that hero to the team held by
 * FormationProxy or removes it. UpdateContent binds a HeroData and fills the photo. In Expedition
 * mode only, it also fills the HP/MP bars or the dead label from HeroManager.usedHeroData.
 * _UpdateState then tints the tile by team membership and death. The proxy is looked up from the
 * Facade on every access, so it must be registered before any click or UpdateContent call.
 */
using UnityEngine;
using PureMVC.Patterns;

[RequireComponent(typeof(HeroPhoto))]
public class FormationItem : MonoBehaviour
{
    public UISprite imgHP;
    public UISprite imgMP;
    public UILabel txtDead;
    public GameObject barState;

    public UISprite imgChcker;

    private HeroData _data;

    public HeroData data
    {
        get { return _data; }
    }

    public FormationProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }

    public Color darkColor = new Color(0.5f, 0.5f, 0.5f);

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickFormationItem;
    }

    public void OnClickFormationItem()
    {
        _OnClickFormationItem(gameObject);
    }

    private void _OnClickFormationItem(GameObject go)
    {
        // Membership toggles: a hero already in the team is removed. Otherwise it is added, unless
        // the team already holds MAX_TEAMER heroes, in which case only TEAM_FULL is sent. The
        // tile's tint is not changed here; JoinTeam and QuitTeam send TEAM_UPDATE instead.
        if (proxy.IsInTeam(_data))
        {
            proxy.QuitTeam(_data);
        }
        else if (proxy.team.Count >= FormationProxy.MAX_TEAMER)
        {
            Facade.Instance.SendNotification("TEAM_FULL");
        }
        else
        {
            proxy.JoinTeam(_data);
        }
    }

    public void UpdateContent(HeroData data)
    {
        _data = data;
        GetComponent<HeroPhoto>().UpdateContent(_data);

        if (proxy.type == (byte) FormationModule.Type.Expedition)
        {
            // A hero with no entry in usedHeroData shows a full HP bar and an empty MP bar.
            if (!HeroManager.instance.usedHeroData.ContainsKey(data.tplID))
            {
                barState.SetActive(true);
                txtDead.enabled = false;
                imgHP.fillAmount = 1;
                imgMP.fillAmount = 0;
            }
            else if (HeroManager.instance.usedHeroData[data.tplID].heroHp <= 0
                     && HeroManager.instance.usedHeroData[data.tplID].heroHp != -1)
            {
                // A hero at zero HP or below, other than -1, loses its collider, so its tile cannot be clicked.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                barState.SetActive(false);
                txtDead.enabled = true;
            }
            else
            {
                barState.SetActive(true);
                txtDead.enabled = false;
                // An HP of -1 is drawn as a full bar. Otherwise the bar is current over max: 300
                // of 1200 gives 0.25, and the float cast on the numerator keeps the division from
                // truncating.
                if(HeroManager.instance.usedHeroData[data.tplID].heroHp == -1)
                {
                    imgHP.fillAmount = 1;
                }
                else
                {
                    imgHP.fillAmount = (float) HeroManager.instance.usedHeroData[data.tplID].heroHp 
                                            / HeroManager.instance.usedHeroData[data.tplID].maxHp;
                }
                
                imgMP.fillAmount = (float) HeroManager.instance.usedHeroData[data.tplID].heroMp / data.maxEnergy;
            }
        }
        else
        {
            txtDead.enabled = false;
            barState.SetActive(false);
        }
        // Runs last so the tint reflects the hero just bound.
        _UpdateState();
    }

    private void _UpdateState()
    {
        var photo = GetComponent<HeroPhoto>();
        if (proxy.IsInTeam(_data))
        {
            photo.imgFrame.color = darkColor;
            photo.imgPhoto.color = darkColor;
            imgChcker.enabled = true;
        }
        else
        {
            photo.imgFrame.color = Color.white;
            photo.imgPhoto.color = Color.white;
            imgChcker.enabled = false;

            // Outside the team, an Expedition hero whose HP is at or below zero, but not -1, is
            // dimmed like a team member yet gets no checker.
            if(proxy.type == (byte)FormationModule.Type.Expedition 
               && HeroManager.instance.usedHeroData.ContainsKey(data.tplID) 
               && HeroManager.instance.usedHeroData[data.tplID].heroHp <= 0
               && HeroManager.instance.usedHeroData[data.tplID].heroHp != -1)
            {
                photo.imgFrame.color = darkColor;
                photo.imgPhoto.color = darkColor;
                imgChcker.enabled = false;
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes the handler added in Awake so the listener no longer calls into this
        // destroyed tile.
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickFormationItem;
        _data = null;
    }
}
