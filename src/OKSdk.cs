/*
 * Groups static SDK request methods for exit, login, logout, two purchase signatures and a
 * user-info query on a component marked to run in edit mode. GetUserInfo returns null, so callers
 * must handle a missing user.
 */
using UnityEngine;
using System.Xml.XPath;
/// <summary>
/// okplay4.0新包使用的类
/// </summary>

[ExecuteInEditMode]
public class OKSdk : MonoBehaviour {
	
	
	void Start () {
	
	}
	
	/// <summary>
	/// 请求退出时调用
	/// </summary>
	public static void Exit() 
	{


    }

    /// <summary>
    /// 请求登录
    /// </summary>
    /// <param name="ext"></param>
    public static void Login(string ext)
    {
    }

    /// <summary>
    /// 请求注销
    /// </summary>
    /// <param name="ext"></param>
    public static void Logout(string ext)
    {

    }

    /// <summary>
    /// 请求购买
    /// </summary>
    /// <param name="sn">渠道的计费点</param>
    /// <param name="orderId">cp的订单号</param>
    /// <param name="oursExtInfo">双方约定的1:角色名 2:平台账号  3:服务器ID 格式：1|2|3</param>
    public static void Buy(string sn, string orderId, string oursExtInfo)
    {       
        
    }

    /// <summary>
    /// This overload takes an amount and a product name instead of an order id, and call sites pick
    /// an overload by argument count.
    /// </summary>
    public static void Buy(string sn, string amount, string productName, string ext)
    {

    }

    /// <summary>
    /// 返回的用户信息
    /// </summary>
    /// <returns></returns>
    public static SDKHelper.UserData GetUserInfo()
	{
        return null;
	}
}
