/*
 * Drives a hero between actions. Each frame after spawning, it faces the hero toward the nearest
 * opponent and sidesteps it off a teammate standing too close. It then walks the hero forward
 * until the opponent is within attack distance and the hero is on screen, or marks it ready for
 * battle. Awake leaves the component disabled; the hero's spawned event turns it on and the proxy
 * timeout turns it off. ExitOut starts a coroutine that adds health and energy, walks the hero
 * right past half the battle width, then sends DOTA_NEXT. The walkToBattle and readyForBattle
 * events fire on switches into Idle and Ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HeroAI : MonoBehaviour {

    /// <summary>
    /// Given in hundredths and copied into _turnFaceDelta in Awake, so later changes have no
    /// effect. The default 50 gives 0.5 units of slack before the hero turns.
    /// </summary>
    public int turnFaceDelta = 50;

    public event Action walkToBattle;
    public event Action readyForBattle;

    /// <summary>
    /// While true, Update skips the hero because the walk-out coroutine is moving it.
    /// </summary>
    private bool _isOuting;
    private Hero _mHero;

    protected DotaProxy _dotaProxy;
    private float _turnFaceDelta = 0.5f;
    /// <summary>
    /// The per-frame sidestep on each axis used by _StaggerTeamer.
    /// </summary>
    private Vector3 _teamerSpace = new Vector3(0.1f, 0.1f, 0.1f);
    /// <summary>
    /// A teammate closer than this many world units counts as crowding.
    /// </summary>
    private float _teamerSpaceMagnitude = 1f;
    private System.Type[] _lockStateEffects;

    /// <summary>
    /// The z limit of the sidestep band. A step that would pass +10 or -10 flips _bandDirect
    /// instead of moving.
    /// </summary>
    private int _bandlineZ = 10;
    /// <summary>
    /// Either 1 or -1. It is multiplied with queue to choose which way to sidestep, and flipped at
    /// the band edge.
    /// </summary>
    private int _bandDirect = 1;

    private int _bandQueue
    {
        get
        {
            // For example, queue 3 with _bandDirect 1 gives 3, which means stepping toward +z and
            // yielding to teammates with lower queue. After a flip it gives -3.
            return _bandDirect * mHero.queue;
        }
    }

    protected Hero mHero
    {
        get
        {
            if (_mHero == null)
            {
                _mHero = GetComponent<Hero>();
            }
            return _mHero;
        }
    }

    private void Awake()
    {
        // While any of these effects holds the hero, Update does nothing unless the hero is
        // already in the Walk animation.
        _lockStateEffects = new Type[] { typeof(Locked), typeof(Silenced), typeof(Stunned), typeof(InPetrifaction) };
        _turnFaceDelta = turnFaceDelta * 0.01f;
        mHero.spawned += mHero_spawned;
        // The proxy is fetched once. If it is missing, Update returns at once on every frame.
        _dotaProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (_dotaProxy != null)
        {
            _dotaProxy.onDotaTimeOut += _dotaProxy_onDotaTimeOut;
        }
        // The component stays off until mHero_spawned enables it.
        enabled = false;
    }

    private void _dotaProxy_onDotaTimeOut()
    {
        enabled = false;
    }

    private void mHero_spawned(Hero hero)
    {
        enabled = true;
    }

    private void OnDestroy()
    {
        // Detaches from both event sources so neither keeps calling into this destroyed component.
        mHero.spawned -= mHero_spawned;
        if (_dotaProxy != null)
        {
            _dotaProxy.onDotaTimeOut -= _dotaProxy_onDotaTimeOut;
            _dotaProxy = null;
        }
        _mHero = null;
    }

    private void Update()
    {
        // The guards below run in order: game over, walking out, dead, in action, hit animation,
        // lock effect while not walking, exiled, unreachable and global action pause. Any one of
        // them skips the AI for this frame.
        if (_dotaProxy == null || _dotaProxy.isGameOver)
        {
            return;
        }
        if (_isOuting)
        {
            return;
        }
        // 如果英雄已经死亡，则不执行AI。
        if (mHero.state == Hero.State.Dead)
        {
            return;
        }
        if (mHero.state == Hero.State.InAction)
        {
            return;
        }
        if (mHero.state == Hero.State.Disabled)
        {
            return;
        }
        if (mHero.mAnimation.AnimationName == HeroAnimation.Behit.ToString())
        {
            return;
        }
        if (mHero.ExistStateEffect(_lockStateEffects) && mHero.mAnimation.AnimationName != HeroAnimation.Walk.ToString())
        {
            return;
        }
        if (mHero.state == Hero.State.Exiled)
        {
            return;
        }
        if (GetComponent<Unreachable>())
        {
            return;
        }
        if (HeroAction.isAnyPausing)
        {
            return;
        }
        Hero nearOpp = mHero.GetNearOpp();
        // With no opponent left, only the player's own heroes react: they face right and wait in
        // Ready.
        if (nearOpp == null)
        {
            _WaitOut();
            return;
        }
        bool isTurnFace = false;
        if (mHero.isFacingRight)
        {
            // For example, a hero facing right at x=3.0 with the opponent at 2.4 and delta 0.5
            // gives 3.0 > 2.9, so it turns.
            isTurnFace = transform.position.x > nearOpp.transform.position.x + _turnFaceDelta;
        }
        else
        {
            isTurnFace = transform.position.x < nearOpp.transform.position.x - _turnFaceDelta;
        }
        if (isTurnFace)
        {
            mHero.TurnFace(true);
        }
        // Crowding is handled before the range checks. A close teammate also keeps _ReadyForBattle
        // from running below.
        Hero nearTeamer = _CheckNearTeamer();
        if (nearTeamer != null)
        {
            _StaggerTeamer(nearTeamer);
        }
        if (mHero.CanDoSuperAction())
        {
            mHero.SetEnergy();
        }

        // attackDistance is in hundredths, so the x gap is scaled by 100. A gap of 1.5 units
        // against attackDistance 200 gives 150 < 200, which is in range.
        bool isInAttackDis = Mathf.Abs(transform.position.x - nearOpp.transform.position.x) * 100 < mHero.attackDistance;
        // Only this hero's own screen position is tested, using the main camera and
        // AspectUtility's screen rectangle.
        bool isInScreen = AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(transform.position));
        if (isInAttackDis && isInScreen && mHero.isSuperMove)
        {
            mHero.isSuperMove = false;
        }
        // The hero keeps walking until it is both in range and visible.
        if (!isInAttackDis || !isInScreen)
        {
            _WalkToBattle(nearOpp);
        }
        else if (nearTeamer == null)
        {
            _ReadyForBattle();
        }
    }

    private void _WaitOut()
    {
        if (mHero.isRealMine)
        {
            if (!mHero.isFacingRight)
            {
                mHero.TurnFace(true);
            }
            if (mHero.state != Hero.State.Ready)
                mHero.state = Hero.State.Ready;

        }
    }

    private void _ReadyForBattle()
    {
        // The flag lives on the shared proxy. The first hero to reach this point sets it, and
        // other heroes skip the notification while it stays set.
        if (!_dotaProxy.isHeroApproach)
        {
            _dotaProxy.isHeroApproach = true;

            AppearTime appearTime = AppearTime.FirstTurnStart;
            // Orders 0, 1 and 2 map to the first, second and third turn; any other value keeps
            // FirstTurnStart.
            switch (_dotaProxy.order)
            {
                case 0:
                    appearTime = AppearTime.FirstTurnStart;
                    break;
                case 1:
                    appearTime = AppearTime.SecondTurnStart;
                    break;
                case 2:
                    appearTime = AppearTime.ThirdTurnStart;
                    break;
            }
            PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_DOTA_TOTURIAL", new object[] { appearTime, 1 });
            
        }
        mHero.SetEnergy();

        if (mHero.state == Hero.State.Ready && string.IsNullOrEmpty(mHero.mAnimation.AnimationName))
            mHero.SetState(Hero.State.Ready, true , true);

        // readyForBattle fires only on the switch from Idle to Ready, not on every frame in range.
        if (mHero.state == Hero.State.Idle)
        {
            mHero.state = Hero.State.Ready;
            if (readyForBattle != null)
            {
                readyForBattle();
            }
        }
    }

    private void _WalkToBattle(Hero nearOpp)
    {
        // Walk is set only when another animation is playing, and the move time scale is applied
        // at that moment.
        if (mHero.mAnimation.AnimationName != HeroAnimation.Walk.ToString())
        {
            mHero.SetAnimation(HeroAnimation.Walk, true);
            mHero.mAnimation.state.TimeScale = mHero.moveTimeScale;
        }
        // walkToBattle fires once for each switch into Idle.
        if (mHero.state != Hero.State.Idle)
        {
            mHero.state = Hero.State.Idle;
            if (walkToBattle != null)
            {
                walkToBattle();
            }
        }
        // The step is frame-rate independent. For moveSpeed 1, moveDistance 2 and a 0.02 s frame,
        // the hero moves 0.04 units in its facing direction.
        float deltaPos = mHero.moveSpeed * mHero.baseData.moveDistance * Time.deltaTime;
        Vector3 heroPos = transform.position;
        if (mHero.isFacingRight)
            heroPos.x += deltaPos;
        else
            heroPos.x -= deltaPos;
        transform.position = heroPos;
    }

    private Hero _CheckNearTeamer()
    {
        Hero teamer = null;
        // Finds the first living teammate within _teamerSpaceMagnitude on the side the band
        // direction names. That is a higher queue when _bandQueue is zero or below, and a lower
        // queue otherwise.
        if (_bandQueue <= 0)
        {
            teamer = Hero.allHeros.Find(h => h.realTeamID == mHero.realTeamID && h != mHero && h.state != Hero.State.Dead && h.queue > mHero.queue && Vector3.Distance(h.transform.position, mHero.transform.position) < _teamerSpaceMagnitude);
        }
        else
        {
            teamer = Hero.allHeros.Find(h => h.realTeamID == mHero.realTeamID && h != mHero && h.state != Hero.State.Dead && h.queue < mHero.queue && Vector3.Distance(h.transform.position, mHero.transform.position) < _teamerSpaceMagnitude);
        }
        return teamer;
    }

    private void _StaggerTeamer(Hero nearTeamer)
    {
        // Sidestepping counts as walking, so the hero moves to Idle and walkToBattle fires once.
        if (mHero.state != Hero.State.Idle)
        {
            mHero.state = Hero.State.Idle;
            if (walkToBattle != null)
            {
                walkToBattle();
            }
        }
        if (_bandQueue <= 0)
        {
            Vector3 pos = mHero.transform.position;
            // For example, at z=-9.95 a 0.1 step would reach -10.05, past -10. The direction flips
            // and the hero does not move this frame.
            if (pos.z - _teamerSpace.z < -_bandlineZ)
            {
                _bandDirect *= -1;
            }
            else
            {
                // The x step follows the facing, so the sidestep also moves the hero forward.
                if (mHero.isFacingRight)
                {
                    pos.x += _teamerSpace.x;
                }
                else
                {
                    pos.x -= _teamerSpace.x;
                }
                pos.y -= _teamerSpace.y;
                pos.z -= _teamerSpace.z;
            }


            mHero.transform.position = pos;
        }
        else
        {
            Vector3 pos = mHero.transform.position;
            // The mirror of the branch above: moves toward +z and flips at +10.
            if (pos.z + _teamerSpace.z > _bandlineZ)
            {
                _bandDirect *= -1;
            }
            else
            {
                if (mHero.isFacingRight)
                {
                    pos.x += _teamerSpace.x;
                }
                else
                {
                    pos.x -= _teamerSpace.x;
                }
                pos.y += _teamerSpace.y;
                pos.z += _teamerSpace.z;
            }
            mHero.transform.position = pos;
        }
    }

    public void ExitOut()
    {
        // Dead heroes do not walk out.
        if (mHero.state != Hero.State.Dead)
        {
            StartCoroutine(_WalkOut());
        }
    }

    private IEnumerator _WalkOut()
    {
        yield return null;
        mHero.isSuperMove = false;
        // From here on, Update skips this hero until the walk finishes.
        _isOuting = true;
        mHero.state = Hero.State.Idle;
        mHero.mAnimation.state.TimeScale = mHero.moveOutScale;
        // Health and energy are added once, at the start of the walk.
        _AddHealthAndEnergy();
        // Moves right whatever the facing, at moveOutSpeed instead of moveSpeed, until x reaches
        // half of BATTLE_WIDTH.
        while (mHero.transform.position.x < GameConfig.BATTLE_WIDTH / 2)
        {
            yield return null;
            Vector3 pos = transform.position;
            pos.x += mHero.moveOutSpeed * mHero.baseData.moveDistance * Time.deltaTime;
            transform.position = pos;
        }
        mHero.isSuperMove = true;
        mHero.mAnimation.state.TimeScale = mHero.moveTimeScale;
        _isOuting = false;
        // Sent only after the hero has crossed the line and its flags and time scale are restored.
        PureMVC.Patterns.Facade.Instance.SendNotification("DOTA_NEXT");
    }

    private void _AddHealthAndEnergy()
    {
        AddHealthAndEnergy();
    }

    /// <summary>
    /// Adds hpSpeed to health and mpSpeed to energy and shows both gains. The walk-out calls it
    /// once, and other code can call it directly.
    /// </summary>
    public void AddHealthAndEnergy()
    {
        mHero.health += mHero.hpSpeed;
        mHero.ShowAddHealth(mHero.hpSpeed);
        mHero.energy += mHero.mpSpeed;
        mHero.ShowAddEnergy(mHero.mpSpeed);
    }
}
