/*
 * Keeps a list copy of the VIP introduction template rows. Init fills it immediately and registers
 * GetVipIntroductionData to refill it after each template update. Each refill clears the list
 * first, so rows are never duplicated.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Managers;
using NetProtocol;

public class VipIntroductionManager
{
    private List<VIPIntroduction> m_VipIntroductionList = new List<VIPIntroduction>();

    /// <summary>
    /// Created eagerly, and Instance returns this shared object. The constructor is not restricted,
    /// however, so separate instances with their own lists can still be made.
    /// </summary>
    private static VipIntroductionManager instance = new VipIntroductionManager();

    #region 初始化数据
    /// <summary>
    /// 设定VIP介绍表的初始化方法，通过该初始化方法读取表格文件，具体参考JZWLEngine\Managers\TPLManager
    /// 当外部调用初始化语句的时候调用该初始化方法
    /// </summary>
    public void Init()
    {
        InitTpl() ;
        TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.vipIntroductionTplItems.ToString(), GetVipIntroductionData);
    }
    /// <summary>
    /// 该方法是真正的表格数据初始化方法
    /// </summary>
    public void InitTpl()
    {
        GetVipIntroductionData();
    }
    #endregion

    #region 表格内容
    /// <summary>
    /// 该方法从TPLManager的返回数据中取出需要的数据
    /// 可参照JZWLEngine\Managers\TPLManager.cs
    /// </summary>
    public void GetVipIntroductionData()
    {
        // Clearing first makes a refill after a template update replace the old rows rather than
        // append to them.
        m_VipIntroductionList.Clear();
        foreach (VIPIntroduction vIPIntroduction in TPLManager.instance.vipIntroductionTplItems)
        {
            m_VipIntroductionList.Add(vIPIntroduction);
        }
    } 
    #endregion


    public List<VIPIntroduction> VipIntroductionList
    {
        get { return m_VipIntroductionList; }
    }

    public static VipIntroductionManager Instance {
        get {
            if (instance == null)
            {
                instance = new VipIntroductionManager();
            }
            return instance;
        }
    }

}
