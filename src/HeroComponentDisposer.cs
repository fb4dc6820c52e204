/*
 * Removes the given component from the hero after a wait of time or when the hero dies, whichever
 * comes first. It does this by destroying itself and then destroying component in OnDestroy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 移除组件
/// </summary>
[RequireComponent(typeof(Hero))]
public class HeroComponentDisposer : HeroEffect
{
    public float time = 1.0f;
    public GameObject fx;
    public Component component;

	protected void Start()
    {
        base.Start();
        mHero.die += mHero_die;
        AddPersistentFX(fx);
        StartCoroutine(Wake());
	}
    void mHero_die()
    {
        Destroy(this);
    }
    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(time));
        Destroy(this);
    }
    /// <summary>
    /// Destroying the target here means every way this effect ends, timed, death or outside
    /// removal, also removes component.
    /// </summary>
    protected void OnDestroy()
    {
        Destroy(component);
        component = null;
        mHero.die -= mHero_die;
        base.OnDestroy();
    }
}
