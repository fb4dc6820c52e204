// Stand-in for the Spine runtime's skeleton data, skeleton and animation. Spine art is blank here:
// the data has no bones and answers every animation name with a one-second clip, so code that
// plays a clip and waits for its end goes on.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public const float DefaultDuration = 1f;

		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		public string Name { get; private set; }
		public float Duration { get; private set; }
	}

	public class SkeletonData
	{
		private readonly List<Animation> _animations = new List<Animation>();

		/// <summary>
		/// The clip of that name, made on first ask; null for no name.
		/// </summary>
		public Animation FindAnimation(string animationName)
		{
			if (string.IsNullOrEmpty(animationName)) return null;
			Animation animation = _animations.Find(a => a.Name == animationName);
			if (animation == null)
			{
				animation = new Animation(animationName, Animation.DefaultDuration);
				_animations.Add(animation);
			}
			return animation;
		}
	}

	/// <summary>
	/// A posed instance of the data, tinted by R, G, B, A.
	/// </summary>
	public class Skeleton
	{
		public Skeleton(SkeletonData data)
		{
			Data = data;
		}

		public SkeletonData Data { get; private set; }
		public float R = 1f;
		public float G = 1f;
		public float B = 1f;
		public float A = 1f;
	}

	/// <summary>
	/// A page of a Spine atlas; named by TextureLoader.
	/// </summary>
	public class AtlasPage
	{
	}

	/// <summary>
	/// An event keyed in an animation; named by Timeline.
	/// </summary>
	public class Event
	{
	}
}
