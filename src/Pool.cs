/*
 * Keeps one persistent pool object that hands out GameObjects and takes them back. Get overloads
 * fetch an object by name through Resourcer, or from a prefab. When the lookup returns null, they
 * instantiate a copy instead, then place, parent and activate it. Recycle deactivates objects
 * whose Recycler is marked pooled and parks them under the pool; anything else is destroyed. Get
 * calls and pooled recycling go through _instance, so Awake must have run on one Pool first.
 */
using UnityEngine;

using JZWLEngine;

public class Pool : MonoBehaviour {
	
	// singleton
	private static Pool _instance = null;
	
	public static Pool instance { get { return _instance; } }
	
	/// <summary>
	/// The first Pool becomes the instance and survives scene loads. Later ones destroy only this
	/// component, not their GameObject.
	/// </summary>
	void Awake () {
		if (_instance == null) {
			_instance = this; 
			DontDestroyOnLoad(this);
		} else {
			Destroy (this);
		}
	}
	
	// 动态加载预设module
	private GameObject _Reuse (string name , string dirName = null) {
		// Whatever Resourcer returns, possibly null, goes straight to the Get overloads, which
		// skip placement when it is null.
		return Resourcer.GetGameObject (name , dirName);
	}
	
	//====================
	// 生成器设置父物体
	//====================
	public static GameObject Get (string name , Transform parent, string dirName = null) {
		return Get (name, parent, Vector3.zero, Quaternion.identity, dirName);
	}
	
	/// <summary>
	/// Sets local placement under parent and a unit scale. When Resourcer found nothing, null is
	/// returned and nothing is placed.
	/// </summary>
	public static GameObject Get (string name , Transform parent, Vector3 localPosition, Quaternion localRotation, string dirName = null) {
		
		GameObject go = _instance._Reuse (name, dirName);	
		
		if (go != null) {
			go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			go.transform.localRotation = localRotation;
			go.transform.localScale = Vector3.one;
			go.SetActive (true);		
		}
		return go;
	}
	//====================
	// 生成器
	//====================
	public static GameObject Get (string name, string dirName = null) {
		return Get (name, Vector3.zero, Quaternion.identity, dirName);
	}
	
	/// <summary>
	/// Sets world-space placement only; parent and scale are left as the object already has them.
	/// </summary>
	public static GameObject Get (string name , Vector3 position , Quaternion rotation, string dirName = null) {
		
		GameObject go = _instance._Reuse (name, dirName);	
		if (go != null) {
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.SetActive (true);
		}	
		return go;
	}
	//====================
	// 生成无名对象器
	//====================
	public static GameObject Get (GameObject prefab) {
		return Get (prefab , Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// Looks the prefab up by its name first, and instantiates the prefab only if that gives null.
	/// The clone's name is made equal to the prefab's, e.g. "Fire(Clone)" becomes "Fire".
	/// </summary>
	public static GameObject Get (GameObject prefab , Vector3 position , Quaternion rotation) {
		if ( prefab != null ) {
			string name = prefab.name;
			GameObject go = _instance._Reuse (name);
			if ( go == null ) {
				go = Instantiate(prefab) as GameObject;
				go.name = go.name.Replace("(Clone)", string.Empty);
			}
			if (go != null) {
				go.transform.position = position;
				go.transform.rotation = rotation;
				go.SetActive (true);
			}	
			return go;
		}
		return null;
	}
	//====================
	// 生成无名对象器
	//====================
	public static GameObject Get (GameObject prefab , Transform parent) {
		return Get (prefab , parent , Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// World position and rotation are set first. The object is then parented and its local
	/// transform reset, so it ends at the parent's origin with identity local rotation and unit
	/// scale.
	/// </summary>
	public static GameObject Get (GameObject prefab , Transform parent , Vector3 position , Quaternion rotation) {
		if ( prefab != null ) {
			string name = prefab.name;
			GameObject go = _instance._Reuse (name);	
			if ( go == null ) {
				go = Instantiate (prefab) as GameObject;
				go.name = go.name.Replace("(Clone)", string.Empty);
			}
			if (go != null) {
				go.transform.position = position;
				go.transform.rotation = rotation;
				go.transform.parent = parent;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;	
				go.SetActive (true);
			}	
			return go;
		}
		return null;
	}
	//====================
	// 回收器
	//====================
	public static void Recycle (GameObject go) {
		// Nothing happens while the engine is quitting or when the object is null.
		if (JZWLBaseEngine.isQuitting || go == null)
			return;
		
		Recycler rcl = go.GetComponent<Recycler> ();
		
		// The object is deactivated before it is moved under the pool object. ParticleScalers,
		// including ones on inactive children, then have their scale reset.
		if (rcl != null && rcl.isPooled) {
			go.SetActive (false);
			go.transform.parent = _instance.transform;
			ParticleScaler[] scalers = go.GetComponentsInChildren<ParticleScaler>(true);
			foreach ( ParticleScaler scaler in scalers ) {
				scaler.ResetScale();
			}
		} else {
			Destroy (go);
		}
	}
	//====================
	// 回收器重载
	//====================
	public static void Recycle (Recycler rcl) {
		Recycle (rcl.gameObject);
	}

    //====================
    // get component
    //====================
    public static T GetComponent <T>(GameObject go) {
        // Returns the existing component of type T, adding one when absent. The UI classes use
        // this to reach each button's UIEventListener.
        object comp = go.GetComponent(typeof(T));
		if (comp == null) {
			comp = go.AddComponent(typeof(T));
		}
		return (T)comp;
	}
	public static T GetComponent <T>(Component component) {
		return GetComponent<T> (component.gameObject);
	}
}
