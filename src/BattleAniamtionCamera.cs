using System.Timers;
using UnityEngine;

public class BattleAniamtionCamera : HeroAnimationCamera
{
	private static BattleAniamtionCamera _battleInstance;

    public BattleAniamtionCamera()
    {
		
    }

	/// <summary>
	/// 静态实例
	/// </summary>
	public static BattleAniamtionCamera battleInstance
	{
		// No scene file holds the camera, so the first use builds it from its description.
		get { if (_battleInstance == null) Object.Instantiate(Resourcer.Get<GameObject>("BattleAniamtionCamera")); return _battleInstance; }
	}

	/// <summary>
	/// The first instance becomes the shared instance and survives scene loads; later instances do
	/// not replace it.
	/// </summary>
	protected override void Init()
	{
		if (_battleInstance == null)
		{
			_battleInstance = this;
			DontDestroyOnLoad(this);
		}
	}

    protected override GameObject _hero
    {
        get { return _mHero; }
        set
        {
            // The previous hero goes back to the pool before the new one is assigned.
            if (_mHero != null)
            {
                Pool.Recycle (_mHero);
                _mHeroAnimation = null; //Pool在回收时会把GameObject置为null，这时候为了防止出现SendMessage错误，需要手动将_mHeroAnimation置为null
            }
            _mHero = value;

            if (_mHero != null)
            {
				// The negative X scale mirrors the hero horizontally.
				_mHero.transform.localScale = new Vector3(-0.15f, 0.15f, 0.15f);
                // The new hero always starts in a looping Idle on track 0.
                _heroAnimation.state.SetAnimation (0, HeroAnimation.Idle.ToString (), true);
            }
        }
    }
}
