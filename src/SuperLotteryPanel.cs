/*
 * Lottery panel with two buttons whose click handlers are attached in _Init and detached in
 * _Dispose. The handlers and both update methods are empty, so clicks change nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;



public class SuperLotteryPanel : Panel
{
    /// <summary>
    /// Fetched from the facade on every access rather than cached.
    /// </summary>
    public SuperLotteryProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy;
        }
    }

    public UIButton btnProstrate;
    public UIButton btnRandomstrate;
    public UILabel txtAllBelief;
    public Phalanx phlanx;
    #region implemented abstract members of Panel

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnProstrate).onClick += _OnClickProstrate;
        Pool.GetComponent<UIEventListener>(btnRandomstrate).onClick += _OnClickRandomProstrate;
    }

    void _OnClickRandomProstrate(GameObject go)
    {
        
    }

    void _OnClickProstrate(GameObject go)
    {
      
    }

    protected override void _Dispose()
    {
        // Must remove the same two handlers added in _Init.
        Pool.GetComponent<UIEventListener>(btnProstrate).onClick -= _OnClickProstrate;
        Pool.GetComponent<UIEventListener>(btnRandomstrate).onClick -= _OnClickRandomProstrate;
    }

    public void UpdateSuperLotteryPanel()
    {
    }

    public void UpdateSuperLotteryDiamond()
    {
    }

    #endregion


}
