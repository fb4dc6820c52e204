/*
 * Petrifies a hero for time seconds. The state is forced to Disabled, the animation is stopped,
 * the current action quits and the animation's H, S and V are set to HSV. The colours from before
 * the effect are kept in _hsv and handed from each replaced same-actor instance to its
 * replacement, so re-casting does not lose them. On removal the saved colours are always written
 * back, while Ready and attackTimeScale are restored only by the last InPetrifaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class InPetrifaction : StateEffect
{
    public GameObject fx;
    private Vector3 _hsv;
    /// <summary>
    /// The default, Vector3.down times 100, is (0, -100, 0) for H, S and V.
    /// </summary>
    public Vector3 HSV = Vector3.down*100f;
    public float time = 1f;
    private bool isActive = true;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<InPetrifaction>(GetComponents<InPetrifaction>());
        bool inherited = false;
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                _hsv = item._hsv;
                // The replaced instance is destroyed at the end of the frame, after this Start
                // runs; giving it HSV makes its OnDestroy write the petrified tint back instead of
                // the original colours.
                item._hsv = HSV;
                inherited = true;
                Destroy(item);
            }
        }
        AddPersistentFX(fx);
        JZLog.Log("-------do Petrifaction fx----->" + time);
        StartCoroutine(Wake());
        mHero.state = Change(Hero.State.Disabled);
        mHero.mAnimation.timeScale = 0f;
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;
        // With no predecessor, the current colours are the originals.
        if (!inherited)
            _hsv = new Vector3(mHero.mAnimation.H,mHero.mAnimation.S,mHero.mAnimation.V);
        mHero.mAnimation.H = HSV.x;
        mHero.mAnimation.S = HSV.y;
        mHero.mAnimation.V = HSV.z;
    }

    new protected void OnDestroy()
    {
        mHero.mAnimation.H = _hsv.x;
        mHero.mAnimation.S = _hsv.y;
        mHero.mAnimation.V = _hsv.z;
        var sameEffect = new List<InPetrifaction>(GetComponents<InPetrifaction>());
        if (!sameEffect.Exists(s => s != this) && mHero.state != Hero.State.Dead)
        {
            mHero.state = Hero.State.Ready;
        }
        if (!sameEffect.Exists(s => s != this))
            mHero.mAnimation.timeScale = mHero.attackTimeScale;
        base.OnDestroy();
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(time));
        isActive = false;
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        if (!isActive)
        {
            return state;
        }

        if (state == Hero.State.Disabled || state == Hero.State.Ready || state == Hero.State.InAction)
            return Hero.State.Disabled;
        else
            return state;
    }
}
