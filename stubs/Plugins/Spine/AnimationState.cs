// Stand-in for the Spine runtime's AnimationState: the clips playing on each track, advanced by
// Update. A clip reaching its duration raises Complete; a looped clip starts over, a clip with a
// queued one hands over to it, and any other leaves its track on the update after its end.
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		public TrackEntry(Animation animation, bool loop, float delay)
		{
			Animation = animation;
			Loop = loop;
			Delay = delay;
		}

		public Animation Animation { get; private set; }
		public bool Loop { get; set; }
		public float Delay { get; private set; }
		public float Time { get; set; }
		internal TrackEntry next;
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate Start;
		public event CompleteDelegate Complete;

		private readonly SkeletonData _data;
		private readonly List<TrackEntry> _tracks = new List<TrackEntry>();
		private float _timeScale = 1f;

		public AnimationState(SkeletonData data)
		{
			_data = data;
		}

		public float TimeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}

		internal TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			return SetAnimation(trackIndex, _data.FindAnimation(animationName), loop);
		}

		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			TrackEntry entry = new TrackEntry(animation, loop, 0f);
			_SetCurrent(trackIndex, entry);
			return entry;
		}

		/// <summary>
		/// Queues the clip after the track's last one; it starts delay seconds after that one
		/// started, or at its end for a delay of 0 or less.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry(_data.FindAnimation(animationName), loop, delay);
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null)
			{
				_SetCurrent(trackIndex, entry);
				return entry;
			}
			while (last.next != null) last = last.next;
			last.next = entry;
			return entry;
		}

		public void Update(float delta)
		{
			delta *= _timeScale;
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry current = _tracks[i];
				if (current == null) continue;
				float duration = current.Animation != null ? current.Animation.Duration : 0f;
				float lastTime = current.Time;
				current.Time += delta;
				if (duration > 0f && current.Loop)
				{
					int lastCount = (int)(lastTime / duration);
					int count = (int)(current.Time / duration);
					if (count > lastCount && Complete != null) Complete(this, i, count);
				}
				else if (lastTime < duration && current.Time >= duration && Complete != null)
				{
					Complete(this, i, 1);
				}
				TrackEntry next = current.next;
				if (next == null)
				{
					if (!current.Loop && lastTime >= duration) _tracks[i] = null;
					continue;
				}
				float startAt = next.Delay > 0f ? next.Delay : duration;
				if (current.Time >= startAt)
				{
					next.Time = current.Time - startAt;
					_SetCurrent(i, next);
				}
			}
		}

		void _SetCurrent(int trackIndex, TrackEntry entry)
		{
			while (_tracks.Count <= trackIndex) _tracks.Add(null);
			_tracks[trackIndex] = entry;
			if (Start != null) Start(this, trackIndex);
		}
	}
}
