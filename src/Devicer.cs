/*
 * Lazily creates one GameObject named "Devicer" carrying this component and exposes it as a static
 * singleton. Device loads are answered by dispatching ON_MESSAGE with the key as the payload.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class Devicer:MonoBehaviour 
{
    public static string ON_MESSAGE = "ON_MESSAGE";

    private static Devicer _instance;
    private static GameObject container;

    public static Devicer instance
    {
        get
        {
            // Unity's object bool check is also false for a destroyed component, so a destroyed
            // instance is created again.
            if (!_instance)
            {
                container = new GameObject();
                container.name = "Devicer";
                _instance = container.AddComponent(typeof(Devicer)) as Devicer;
            }
            return _instance;
        }
    }

    public void SaveToDevice(string key, string value)
    {
    }

    public void LoadFromDevice(string key)
    {
        // Echoes the key straight back as the event payload.
        OnMessage(key);
    }

    public void OnMessage(string msg)
    {
        EventManager.instance.DispatchEvent(instance, ON_MESSAGE, msg);
    }
}
