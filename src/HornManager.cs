using System;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

/// <summary>
/// Keeps the last system notice pushed by the server (32001) and raises SYSTEM_NOTICE for each one.
/// The notice texts are the rows of TPLManager's notice table.
/// </summary>
public class HornManager
{
	public const string SYSTEM_NOTICE = "SYSTEM_NOTICE";

	private System_noticeDown _horn;

	private static HornManager _instance = new HornManager();

	public static HornManager instance
	{
		get { return _instance; }
	}

	public HornManager()
	{
		if (_instance != null)
		{
			JZLog.Log("Please use instance to get HornManager");
		}
	}

	/// <summary>
	/// The last notice received; null until the first one arrives.
	/// </summary>
	public System_noticeDown horn
	{
		get { return _horn; }
	}

	public void Init()
	{
		ProtocolManager.AddListener<PtAction<System_noticeDown>>(PackageType.SYSTEM_NOTICE, _OnSystemNotice);
	}

	private void _OnSystemNotice(int errCode, System_noticeDown down = null)
	{
		if (errCode == 0 && down != null)
		{
			_horn = down;
			EventManager.Dispatch(this, SYSTEM_NOTICE);
		}
	}

	/// <summary>
	/// The notice row with this id, or null when the table has none.
	/// </summary>
	public HornList GetHorn(int id)
	{
		if (TPLManager.instance.horntplItems == null)
		{
			return null;
		}
		return Array.Find(TPLManager.instance.horntplItems, h => h.id == id);
	}
}
