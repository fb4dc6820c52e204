/*
 * Base for the platform Facebook helpers. It records the first instance as a static singleton,
 * keeps callbacks and friend lists for subclasses to fill, logs in through the Facebook SDK, and
 * builds picture URLs. Binding pairs RegistOnBindSuccess, which stores a callback, with
 * BindSuccess, which takes the bound id from SDKHelper and then runs that callback once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook;
using LitJson;

/// <summary>
/// One friend entry: a display name and a Facebook user id.
/// </summary>
public class GetFriendMsgDown
{
	public string name;

	public string userId;
}

public class FaceBookHelper : MonoBehaviour
{
	protected  const string UNINVITABLEFRIENDS = "/v2.2/me/friends";
	
	protected const string INVITABLEFRIENDS = "/v2.2/me/invitable_friends";
	
	private static FaceBookHelper _instance;

	public static FaceBookHelper instance { get { return _instance; } }

	protected FaceBookConfigTplItem[] _faceBookConfigTplItems;

	protected FaceBookConfigTplItem _tempConfig;

	protected List<object> unInvitableFriends;

	protected Action unInvitableFriendsMsgSucceed;

	protected List<GetFriendMsgDown> _unInvitableFriendsMsgList = new List<GetFriendMsgDown>();
	
	/// <summary>
	/// Returns the live list, so callers see and change the same object that the helper fills.
	/// </summary>
	public List<GetFriendMsgDown> unInvitableFriendsMsgList {

		get {

			return _unInvitableFriendsMsgList;
		}
	}

	public List<GetFriendMsgDown> InvitableFriendsMsgList {
		
		get {
			
			return _invitableFriendsMsgList;
		}
	}
	
	protected List<GetFriendMsgDown> _invitableFriendsMsgList = new List<GetFriendMsgDown>();
	
	protected List<object> _invitableFriends;
	
	public List<string> selectedFriends = new List<string>();
	
	public Action<Texture> valueToIcon;

	protected Action _AndroidBindCallBack;

	/// <summary>
	/// Only the first instance registers; later ones stay alive but are never returned by instance.
	/// </summary>
	private void Awake()
	{
		if (_instance == null) {
			
			_instance = this;

		}
	}
	
	void Start ()
	{
		try
		{
		}
		catch(Exception ex)
		{
			
			Debug.Log("FacebookHelper get FaceBookConfigTpl error" + ex);
		}
	}

	public void ShowFacebookShare(FacebookShareType type,string exInfo,string picUrl = "")
	{
	}
	
	protected virtual void _ShowFacebookShare(string facebookLink,string picUrl,string des)
	{	
	}

	public virtual void GetUnInvitableFriendsList()
	{

	}
	
	public virtual void GetInvitableFriendsList()
	{
	
	}
	
	public virtual void BtnInviteFriend(string[] recipient)
	{

	}
	
	public virtual void LoadPictureAPI(string url)
	{
	
	}

	public virtual void GetAllFriends()
	{

	}
	
	public virtual void ShowBindFBView()
	{
	
	}

	public void RegistOnBindSuccess(Action onClose)
	{
		_AndroidBindCallBack = onClose;
	}
	
	public virtual void ShowFBLoginView()
	{
	
	}

	public void UnInvitableFriendsMsgSucceed(Action succeed)
	{
		unInvitableFriendsMsgSucceed = succeed;
	}

	protected delegate void LoadPictureCallback(Texture texture);

	/// <summary>
	/// Reads and writes the singleton's field, not this object's, whichever instance is used.
	/// </summary>
	public string BINDFACEBOOKID {

		get {

			return instance._bindFacebookID;
		}

		set {

			instance._bindFacebookID = value;	
		}
	}

	private string _bindFacebookID;

	public void BindSuccess()
	{	
		JZLog.Log("_LoginSuccess------->BindFB");

		SDKHelper.UserData userData = SDKHelper.instance.GetUserInfo();
		
		if(userData != null)
		{
			_bindFacebookID = userData.id;

			// The callback is cleared after one call, so each registration fires at most once; it
			// is kept when user data is null.
			if(_AndroidBindCallBack!=null)
			{
			
				_AndroidBindCallBack();

				_AndroidBindCallBack = null;
			}
		}
		else
		{	
			SDKHelper.instance.LoginFail();
		}
	
	}

	public virtual void FaceBookLogin(FacebookDelegate fbDelegate)
	{
		// ActivateApp is called right after the login request, not from its callback.
		FB.Login("public_profile,user_friends,email,publish_actions", fbDelegate);
		FB.ActivateApp();
	}

	public void TextureToIcon(Action<Texture> pic)
	{
		valueToIcon = pic;
	}

	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		// Example: GetPictureURL("42", 50) returns "/42/picture?g&width=50&redirect=false";
		// redirect is always appended, so the query is never empty.
		string url = string.Format("/{0}/picture", facebookID);
		string query = width != null ? "&width=" + width.ToString() : string.Empty;
		query += height != null ? "&height=" + height.ToString() : string.Empty;
		query += type != null ? "&type=" + type : string.Empty;
		query += "&redirect=false";
		
		if (query != string.Empty)
		{
			url += ("?g" + query);
		}
		
		return url;
	}
}
