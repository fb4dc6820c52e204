using UnityEngine;

public class GameScene : MonoBehaviour
{
	private static GameScene _instance;

	public GameObject dotaScene;

	// No scene file holds the battle's scene, so the first use builds it from its description.
	public static GameScene instance { get { if (_instance == null) Instantiate(Resourcer.Get<GameObject>("GameScene")); return _instance; } }

	/// <summary>
	/// The first copy registers and survives scene loads. Duplicates destroy only this component.
	/// </summary>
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
