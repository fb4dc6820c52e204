// Stand-in for the Unity engine: AudioSource, for the framework's Audio. It keeps the state its
// callers set and read (clip, loop, mute, playing) and plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
