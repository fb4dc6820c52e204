/*
 * Fires one BallisticProjectile for each entry in the target list, in list order, with interval
 * between shots. The entries are used directly, with no ConfirmTarget check and no duplicate
 * removal, so a hero listed twice is shot twice. Attack plays the sound and effect, schedules
 * _OnFX after fxDelay, triggers the super-action pause and plays the animation. _OnFX shakes the
 * camera if enabled and starts _Shoot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ShootProjectile : HeroAction
{
    //发射体
    public GameObject projectile;

    //发射体坐标偏移
    public Vector3 fxOffset;

    //特效延迟时间
    private float _fxDelay
    {
        get { return fxDelay * 0.01f; }
    }
    public int fxDelay = 100;

    //单枚发射时间间隔
    private float _interval
    {
        get { return interval * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 10 becomes a wait of 0.1 between projectiles.
    /// </summary>
    public int interval = 10;

    protected override IEnumerator Attack(List<Hero> targets)
    {
        //播放攻击声效
        StartCoroutine(PlayAttackFX());

        //延迟时间后应用效果
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));

        //触发超级必杀技动作
        _SuperActionPause(targets);

        //动作
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }

    private void _OnFX(List<Hero> targets)
    {
        if (_hasCameraShake)
            CameraFX.Shake();

        StartCoroutine(_Shoot(targets));
    }

    /// <summary>
    /// 发射投射物
    /// </summary>
    private IEnumerator _Shoot(List<Hero> targets)
    {
        // The index gives each projectile its offsets; the third entry gets a time offset of 20
        // and a height offset of 10.
        for (int i = 0; i < targets.Count; ++i)
        {
            //射出箭矢
            _ShootArrow(i * 10, i * 5, targets[i]);

            //等待
            yield return StartCoroutine(WaitForSuperAction(_interval, true));

            // Stops firing if the action was forced to quit during the wait.
            if (forceQuit)
                break;
        }

        yield return null;
    }

    /// <summary>
    /// 发射箭矢
    /// </summary>
    private void _ShootArrow(int timeOffset, int heightOffset, Hero target)
    {
        Vector3 offset = new Vector3(fxOffset.x, fxOffset.y, fxOffset.z);
        // Facing left mirrors only the x component of the offset.
        if (!mHero.isFacingRight)
            offset = new Vector3(-fxOffset.x, fxOffset.y, fxOffset.z);

        // The offset is scaled by 0.01 here, so (50,100,0) places the projectile (0.5,1,0) from
        // the FX position.
        GameObject ball = Pool.Get(projectile, mHero.FXPosition + offset * 0.01f, Quaternion.identity);
        // When the prefab or component is missing, an error is logged and the loop still goes on
        // to the next target.
        if (ball == null)
        {
            Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
        }
        else
        {
            BallisticProjectile paraballistic = ball.GetComponent<BallisticProjectile>();
            if (paraballistic == null)
            {
                Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定BallisticProjectile脚本");
            }
            else
            {
                paraballistic.mHeroAction = this;
                // This overload gets the target and offsets but no fixed aim point.
                paraballistic.Shoot(mHero, target, timeOffset, heightOffset);
            }
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        projectile = null;
    }
}
