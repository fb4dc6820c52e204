using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// One of the player's heroes in the battle bar: photo, health and energy. Tapping it fires the
/// hero's super skill (DOTA_SUPER_SKILL), which only goes off with full energy.
/// </summary>
public class HeroSkillItem : MonoBehaviour
{
    public UISprite imgPhoto;
    public UISlider barHealth;
    public UISlider barEnergy;
    /// <summary>
    /// Shown while the super skill can be fired.
    /// </summary>
    public GameObject goEnergyFull;

    private Hero _hero;
    /// <summary>
    /// The item's place in DotaUI.phalanx, read back through DotaProxy.currentFullEnergyHeroIndex.
    /// </summary>
    private int _index;

    public DotaProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; }
    }

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickItem;
    }

    public void InitHero(Hero hero, int index)
    {
        // Items are reused from battle to battle, so the last hero is let go first.
        _RemoveHero();
        _hero = hero;
        _index = index;
        _hero.healthChange += _UpdateHealth;
        _hero.energyChange += _UpdateEnergy;
        _hero.die += _OnDie;
        _hero.revive += _OnRevive;

        imgPhoto.spriteName = _hero.baseData.icon;
        imgPhoto.color = Color.white;
        barHealth.gameObject.SetActive(true);
        barEnergy.gameObject.SetActive(true);
        TurnOverHealthChange();
    }

    /// <summary>
    /// Hides both bars; the photo stays.
    /// </summary>
    public void SetEnergyAndBloodDisable()
    {
        barHealth.gameObject.SetActive(false);
        barEnergy.gameObject.SetActive(false);
        goEnergyFull.SetActive(false);
    }

    /// <summary>
    /// Shows the health and energy the hero carries into the next wave.
    /// </summary>
    public void TurnOverHealthChange()
    {
        _UpdateHealth();
        _UpdateEnergy();
    }

    /// <summary>
    /// Replays do not take taps; a dead hero has nothing to fire.
    /// </summary>
    public void OnClickBtn()
    {
        if (_hero == null || _hero.state == Hero.State.Dead || proxy.isReplay || proxy.isGameOver)
        {
            return;
        }
        // With full energy the hero must also be able to act now (in reach, not silenced); below it
        // the command only lets a charging skill go.
        if (_hero.energy >= _hero.maxEnergy && !_hero.CanDoSuperAction())
        {
            return;
        }
        Facade.Instance.SendNotification(DotaNotes.DOTA_SUPER_SKILL, _hero);
    }

    private void _OnClickItem(GameObject go)
    {
        OnClickBtn();
    }

    private void _UpdateHealth()
    {
        barHealth.value = _hero.maxHealth > 0 ? (float)_hero.health / _hero.maxHealth : 0;
    }

    /// <summary>
    /// The AI also calls this (Hero.SetEnergy) while the super skill can be fired, so the first hero
    /// ready in a battle opens the energy-full guide.
    /// </summary>
    private void _UpdateEnergy()
    {
        barEnergy.value = _hero.maxEnergy > 0 ? (float)_hero.energy / _hero.maxEnergy : 0;
        bool isReady = _hero.energy >= _hero.maxEnergy && _hero.CanDoSuperAction();
        goEnergyFull.SetActive(isReady);
        if (!isReady)
        {
            return;
        }
        bool isFirstReady = proxy.currentFullEnergyHeroIndex == -1;
        proxy.currentFullEnergyHeroIndex = _index;
        if (isFirstReady && !proxy.isReplay && !proxy.isAuto && GameConfig._instance.hasToturial
            && !GuideModule.IsToturialPassed(ToturialType.Copy_fight_energy_full))
        {
            Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, ToturialType.Copy_fight_energy_full);
        }
    }

    private void _OnDie()
    {
        _UpdateHealth();
        barEnergy.value = 0;
        goEnergyFull.SetActive(false);
        imgPhoto.color = Color.gray;
    }

    private void _OnRevive()
    {
        imgPhoto.color = Color.white;
        TurnOverHealthChange();
    }

    private void _RemoveHero()
    {
        if (_hero == null)
        {
            return;
        }
        _hero.healthChange -= _UpdateHealth;
        _hero.energyChange -= _UpdateEnergy;
        _hero.die -= _OnDie;
        _hero.revive -= _OnRevive;
        _hero = null;
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickItem;
        _RemoveHero();
    }
}
