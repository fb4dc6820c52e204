// Stand-in for the Unity engine: ParticleSystem. It draws nothing; it keeps its play state and
// playback time, so a system that does not loop stops being alive when its duration and the
// lifetime of its last particles have passed.
namespace UnityEngine
{
	public partial class ParticleSystem : Component
	{
		enum State { Stopped, Playing, Paused }

		[SerializeField] float m_Duration = 5f;
		[SerializeField] float m_StartLifetime = 5f;
		[SerializeField] bool m_Loop = true;
		[SerializeField] bool m_PlayOnAwake = true;
		State _state;
		float _time, _since;

		public float duration { get { return m_Duration; } }

		// Playback time since Play, wrapping over the duration when the system loops.
		public float time
		{
			get { float t = Elapsed; return m_Loop && m_Duration > 0f ? t % m_Duration : Mathf.Min(t, m_Duration); }
			set { _time = value; _since = Time.time; }
		}
		float Elapsed { get { return _state == State.Playing ? _time + Time.time - _since : _time; } }
		bool Running { get { return _state != State.Stopped && (m_Loop || Elapsed < m_Duration + m_StartLifetime); } }

		public bool isPlaying { get { return _state == State.Playing && Running; } }
		public bool isPaused { get { return _state == State.Paused; } }
		public bool isStopped { get { return !Running; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p._state == State.Paused) { p._since = Time.time; p._state = State.Playing; continue; }
				if (p.Running) continue;
				p._time = 0f;
				p._since = Time.time;
				p._state = State.Playing;
			}
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				if (p._state == State.Playing) { p._time = p.Elapsed; p._state = State.Paused; }
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren)) { p._state = State.Stopped; p._time = 0f; }
		}
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren)) if (p.Running) return true;
			return false;
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}

		// A system set to play on awake starts over each time its object becomes active.
		internal override void Activated()
		{
			if (!m_PlayOnAwake) return;
			_state = State.Stopped;
			Play(false);
		}
	}
}
