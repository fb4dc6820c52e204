/*
 * Holds the book home screen's normal, elite and activity copy buttons and looks up the shared
 * BookProxy on each access.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GUIBookHomeB : MonoBehaviour 
{
    #region Inspector
    public UIButton btnNormalCopy;
    public UIButton btnEliteCopy;
    public UIButton btnActivityCopy;
    #endregion

    #region Attributes
    public BookProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        }
    }
    #endregion
}
