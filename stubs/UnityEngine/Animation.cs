// Stand-in for the Unity engine: the legacy Animation and the Animator. Nothing moves; the
// callers only switch them on and off and start the default clip.
namespace UnityEngine
{
	public partial class Animation : Behaviour
	{
		/// <summary>Plays the default clip from its start.</summary>
		public bool Play() { return true; }
	}

	public partial class Animator : Behaviour { }
}
