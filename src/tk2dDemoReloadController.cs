/*
 * Component whose Reload method reloads the current scene by its index.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
	void Reload()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
