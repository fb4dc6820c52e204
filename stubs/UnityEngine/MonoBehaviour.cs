// Stand-in for the Unity engine: a placeholder until the engine's members are written.
namespace UnityEngine
{
	public class Object { }
}
