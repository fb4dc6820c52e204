using JZWLEngine.Managers;
using UnityEngine;

/// <summary>
/// Made by InitializeModule once the boot is done; it hands on to the login module and removes
/// itself.
/// </summary>
public class SplashScreen : MonoBehaviour
{
    void Start()
    {
        ModuleManager.instance.GotoModule(typeof(LoginModule));
        Destroy(gameObject);
    }
}
