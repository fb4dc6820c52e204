/*
 * Hero entry for a fight lineup: UpdateNews passes a hero's data to the attached HeroPhoto and
 * ignores null input.
 */
using UnityEngine;
using NetProtocol;

public class AgainItem : MonoBehaviour
{
    public UISprite imgItem;
    public UILabel level;
    public UISprite icon;

    public Phalanx ph;
    private Vector3 pos;

    public HeroPhoto heroPhoto;
    #region UNITY_MSG

    void Awake()
    {
        pos = ph.transform.localPosition;
    }

    #endregion//End UNITY_MSG

    #region Member

    public void UpdateNews(HeroData news)
    {
        if (news != null)
        {
            heroPhoto.UpdateContent(news);
        }
    }


    #endregion//End Member

    #region F_U_C_K

    void OnDestroy()
    {
    }

    #endregion//End F_U_C_K
}
