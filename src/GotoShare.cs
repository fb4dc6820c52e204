/*
 * Subscribes a click handler to btnRead in Start and detaches it in OnDestroy; btnAuthorization
 * and btnInformation are not wired here.
 */
using UnityEngine;

public class GotoShare : MonoBehaviour
{

	public UIButton btnRead;
	public UIButton btnAuthorization;
	public UIButton btnInformation;
    // Use this for initialization
    void Start()
	{
		Pool.GetComponent<UIEventListener>(btnRead).onClick += OnCclikBtnRead;
	
	}
    void OnCclikBtnRead(GameObject go)
	{

    }
    void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(btnRead).onClick -= OnCclikBtnRead;
	}
}
