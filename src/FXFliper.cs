/*
 * Mirrors an effect object so it matches the facing of the hero it belongs to. It finds that hero
 * through a MoveEffect on the same object, or else through a HeroFX. _Init flips once right away
 * when the hero is already known, and it also subscribes to that component's reset event. The
 * reset handler unsubscribes itself, so it fires once per subscription.
 */
using UnityEngine;

public class FXFliper : Repeater
{
	public bool isFacingRight;
	public bool byFlip;
	public bool byRotate;
	public bool rotateZ;
	public Transform flipper;

	private MoveEffect _me;
	private HeroFX _hfx;
	
	private void Awake()
	{
		_me = GetComponent<MoveEffect>();
		_hfx = GetComponent<HeroFX>();
		// With no flipper assigned, the flip acts on this object's own transform.
		if(flipper == null)
		{
			flipper = transform;
		}
	}
	
	protected override void _Init()
	{
		if(_me != null)
		{
			if(_me.mHeroAction != null)
			{
				_Flip(_me.mHeroAction.mHero);
			}
			_me.onHeroActionResetHandler += me_onHeroActionResetHandler;
		}
		else if(_hfx != null)
		{
			if(_hfx.mHero != null)
			{
				_Flip(_hfx.mHero);
			}
			_hfx.onHeroResetHandler += hfx_onHeroResetHandler;
		}
		
		base._Init ();
	}

	private void hfx_onHeroResetHandler()
	{
		_hfx.onHeroResetHandler -= hfx_onHeroResetHandler;
		_Flip(_hfx.mHero);
	}
	
	protected override void _Dispose()
	{
		if(_me != null)
		{
			_me.onHeroActionResetHandler -= me_onHeroActionResetHandler;
		}
		else if(_hfx != null)
		{
			_hfx.onHeroResetHandler -= hfx_onHeroResetHandler;
		}
		flipper = null;
		base._Dispose();
	}
	
	private void me_onHeroActionResetHandler()
	{
		_me.onHeroActionResetHandler -= me_onHeroActionResetHandler;
		_Flip(_me.mHeroAction.mHero);
		
	}
	
	private void _Flip(Hero hero)
	{
		if(hero != null)
		{
			// The flag is the facing this effect is authored for, and nothing changes when it
			// already equals the hero's. Example: authored true with the hero facing left, byFlip
			// turns scale.x from 1 into -1.
			bool isFlip = isFacingRight != hero.isFacingRight;
			if (isFlip)
			{
				Vector3 v;
				if(byFlip)
				{
					v = flipper.localScale;
					v.x *= -1;
					flipper.localScale = v;
				}
				if(byRotate)
				{
					v = flipper.localEulerAngles;
					if(rotateZ)
					{
						// Rotation writes an absolute 180 instead of adding to the angle, so
						// repeating it does not turn the object back.
						v.z = 180f;
					}
					else 
					{
						v.y = 180f;
					}
					flipper.localEulerAngles = v;
				}
				// Only a separate flipper updates the stored facing, so a repeat call with the
				// same hero does nothing. When this object flips itself, the flag stays the same
				// and a second call flips again.
				if(flipper != transform)
				{
					isFacingRight = !isFacingRight;
				}
			}
		}
	}
}
