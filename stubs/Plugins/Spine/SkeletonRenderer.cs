// Stand-in for the Spine runtime's Unity components: SkeletonRenderer builds the skeleton from
// its data asset; SkeletonAnimation also plays clips on an AnimationState each frame. Nothing is
// drawn.
using Spine;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;

	private Skeleton _skeleton;

	public Skeleton skeleton
	{
		get
		{
			if (_skeleton == null) Reset();
			return _skeleton;
		}
	}

	protected virtual void Awake()
	{
		Reset();
	}

	/// <summary>
	/// Builds the skeleton anew from the data asset.
	/// </summary>
	public virtual void Reset()
	{
		SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : new SkeletonData();
		_skeleton = new Skeleton(data);
	}
}

public class SkeletonAnimation : SkeletonRenderer
{
	public bool loop;
	public float timeScale = 1f;

	/// <summary>
	/// The game's hue, saturation and value tint of the skeleton.
	/// </summary>
	public float H;
	public float S;
	public float V;

	[SerializeField] private string _animationName;

	private Spine.AnimationState _state;

	public Spine.AnimationState state
	{
		get
		{
			if (_state == null) Reset();
			return _state;
		}
	}

	/// <summary>
	/// The clip playing on track 0; setting a new name plays it with 'loop'.
	/// </summary>
	public string AnimationName
	{
		get
		{
			TrackEntry entry = state.GetCurrent(0);
			return entry != null && entry.Animation != null ? entry.Animation.Name : null;
		}
		set
		{
			_animationName = value;
			if (AnimationName == value) return;
			state.SetAnimation(0, value, loop);
		}
	}

	/// <summary>
	/// Builds the skeleton and a new state, playing the starting clip from its start.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		_state = new Spine.AnimationState(skeleton.Data);
		if (!string.IsNullOrEmpty(_animationName)) _state.SetAnimation(0, _animationName, loop);
	}

	protected virtual void Update()
	{
		state.Update(Time.deltaTime * timeScale);
	}
}
