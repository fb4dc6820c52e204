/*
 * Picks the SDKParent subclass for a Platform, adds it as a component to the given GameObject and
 * returns it. Only zalmerio, zalmerio_test, lj, lorvara_facebook and uc get a specific helper.
 * Every other listed case, and any unlisted value, falls back to a plain SDKParent with no extra
 * SDK components and the base login and user-info behaviour.
 */
using UnityEngine;

public class SDKFactory
{
    /// <summary>
    /// On an active GameObject, AddComponent runs the new component's Awake at once, so its JPush,
    /// Chartboost or Facebook helper components are attached before this returns. Start runs later,
    /// in the next frame update.
    /// </summary>
    public static SDKParent CreateSDKHelp(Platform platForm, GameObject gameObject)
    {
        Debug.Log("CreateSDKHelp " + platForm);
        SDKParent instance = null;
        switch (platForm)
        {
            case Platform.zalmerio:
                instance = gameObject.AddComponent<ZalmerioSDKHelper>();
                break;
            case Platform.zalmerio_test:
                instance = gameObject.AddComponent<ZalmerioSDKHelper>();
                break;
            case Platform.lj:
                instance = gameObject.AddComponent<LengJingSDKHelper>();
                break;
            case Platform.lj_appstore:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.lj_haima:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.lj_kuaiyong:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.lj_xy:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.ok:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.lorvara_appstore:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.lorvara_facebook:
                instance = gameObject.AddComponent<LORVARAFaceBookAndriodSDKHelper>();
                break;
            case Platform.lorvara_googleplay:
                instance = gameObject.AddComponent<SDKParent>();
                break;
            case Platform.uc:
                instance = gameObject.AddComponent<UcSDKHelper>();
                break;

            default:
                instance = gameObject.AddComponent<SDKParent>();
                break;
        }

        return instance;
    }
}
