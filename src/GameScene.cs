/*
 * Keeps one persistent GameScene holding the dota scene object; later copies remove only their own
 * component.
 */
using UnityEngine;

public class GameScene : MonoBehaviour
{
	private static GameScene _instance;

	public GameObject dotaScene;

	public static GameScene instance { get { return _instance; } }

	private void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this);
		}
	}
}
