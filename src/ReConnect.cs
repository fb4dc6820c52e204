/*
 * Component whose button click returns its own object to the pool, subscribing in Awake and
 * unsubscribing in OnDestroy.
 */
using UnityEngine;

public class ReConnect : MonoBehaviour
{
    public UIButton ReCon;

    void Awake ()
    {
        Pool.GetComponent<UIEventListener> (ReCon).onClick += _OnClickReConnent;
    }

    private void _OnClickReConnent (GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    private void OnDestroy ()
    {
        Pool.GetComponent<UIEventListener> (ReCon).onClick -= _OnClickReConnent;
    }
}
