// Stand-in for the Unity engine: AudioSource. It plays nothing; it keeps its settings and counts
// as playing until its clip's length has passed (a looping clip, until it is stopped).
namespace UnityEngine
{
	public partial class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_Loop;
		float _playingUntil = -1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get { return Time.time < _playingUntil; } }

		public void Play() { if (m_Clip != null) _playingUntil = m_Loop ? float.PositiveInfinity : Time.time + m_Clip.length; }
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) _playingUntil = Mathf.Max(_playingUntil, Time.time + clip.length);
		}
		public void Stop() { _playingUntil = -1f; }
	}
}
