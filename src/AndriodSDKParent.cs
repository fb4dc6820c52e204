/*
 * Bridges SDKParent to Java through the current Unity activity. The javaObject property fetches
 * that activity on first use and caches it, and Start registers this GameObject's name and
 * "OnMessage" with Java before the base Start runs.
 */
using UnityEngine;

public class AndriodSDKParent : SDKParent
{
    AndroidJavaObject _javaObject;

    public AndroidJavaObject javaObject
    {
        get
        {
            // Only a non-null result is cached, so if the lookup returns null, the next access
            // tries again.
            if (_javaObject == null)
            {
                Debug.Log(" create Unity Player once");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            if (_javaObject != null)
            {
                Debug.Log(_javaObject);
            }
            else
            {
                Debug.Log("get static object fail ***");
            }
            return _javaObject;
        }
    }

    protected override void Start()
    {
        // This runs before base.Start, so the delegate is registered before _InitPlatform and
        // StartGetDevicesInfo are called.
        javaObject.Call("cgInitDelegate", new object[] { this.gameObject.name, "OnMessage" });
        base.Start();
    }

    protected override string _GetUserInfo()
    {
        string userInfoResult = javaObject.Call<string>("cgGetUserInfo");
        return userInfoResult;
    }
}
