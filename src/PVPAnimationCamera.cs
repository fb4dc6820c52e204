/*
 * PVP hero animation camera. The first instance becomes the static pvpInstance and survives scene
 * loads. Setting the hero recycles the previous object, mirrors the new one horizontally at 0.15
 * scale and loops its Idle animation.
 */
using UnityEngine;

public class PVPAnimationCamera : HeroAnimationCamera {
	private static PVPAnimationCamera _pvpInstance;
	public static PVPAnimationCamera pvpInstance {
		get { return _pvpInstance; }
	}
	
	protected override void Init () {
		if (_pvpInstance == null) {
			_pvpInstance = this;
			// Only the first instance is registered; later instances are left as they are.
			DontDestroyOnLoad(this);
		}
	}

	protected override GameObject _hero {
		get { return _mHero; }
		set {
			if (_mHero != null) {
				Pool.Recycle(_mHero);
				_mHeroAnimation = null;
			}
			_mHero = value;
			if (_mHero != null) {
				_mHero.transform.localScale = new Vector3(-0.15f, 0.15f, 0.15f);
				_heroAnimation.state.SetAnimation(0, HeroAnimation.Idle.ToString(), true);
			}
		}
	}
}
