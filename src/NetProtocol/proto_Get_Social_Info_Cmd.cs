/*
 * Declares the friend commands with ids 29000 to 29007 and 29010, each an empty Command whose
 * attribute names the Down class declared next to it. Most Up and Down pairs carry a single long
 * friendId. The two Down classes for 29002 and 29006 add an int time. GetSocialInfoDown bundles
 * six FriendGift arrays, each entry an id and a time. The friend-list pair maps platform and
 * user-id entries to player ids and nicknames.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(29000, typeof(GetSocialInfoDown), "上线拉取社交信息", true)]
	public class Get_Social_Info_Cmd : Command
	{
		public Get_Social_Info_Cmd()
		{
		}
	}

	/// <summary>
	/// All six arrays share FriendGift, so their entries differ only by which array holds them, not
	/// by shape.
	/// </summary>
	public class GetSocialInfoDown
	{
		public FriendGift[] present;

		public FriendGift[] presentBe;

		public FriendGift[] extract;

		public FriendGift[] abandon;

		public FriendGift[] claim;

		public FriendGift[] claimBe;
	}

	public class FriendGift
	{
		public long id;

		public int time;
	}

	[CmdAttribute(29001, typeof(SendToFriendsDown), "赠送好友信息", true)]
	public class Send_To_Friends_Cmd : Command
	{
		public Send_To_Friends_Cmd()
		{
		}
	}

	public class SendToFriendsUp
	{
		public long friendId;
	}

	public class SendToFriendsDown
	{
		public long friendId;
	}

	[CmdAttribute(29002, typeof(SendToFriendBeDown), "被赠送好友信息", true)]
	public class Send_To_Friend_Be_Cmd : Command
	{
		public Send_To_Friend_Be_Cmd()
		{
		}
	}

	/// <summary>
	/// Matches RequestFromFriendsBeDown field for field: a long friendId and then an int time.
	/// </summary>
	public class SendToFriendBeDown
	{
		public long friendId;

		public int time;
	}

	[CmdAttribute(29006, typeof(RequestFromFriendsBeDown), "被索要好友信息", true)]
	public class Request_From_Friends_Be_Cmd : Command
	{
		public Request_From_Friends_Be_Cmd()
		{
		}
	}

	public class RequestFromFriendsBeDown
	{
		public long friendId;

		public int time;
	}

	/// <summary>
	/// This command is declared after 29006, but its id is the constant 29005 in the attribute, so
	/// moving it in the file changes nothing about that id.
	/// </summary>
	[CmdAttribute(29005, typeof(RequestFromFriendsDown), "索要好友信息", true)]
	public class Request_From_Friends_Cmd : Command
	{
		public Request_From_Friends_Cmd()
		{
		}
	}

	public class RequestFromFriendsUp
	{
		public long friendId;
	}

	public class RequestFromFriendsDown
	{
		public long friendId;
	}

	[CmdAttribute(29003, typeof(ExtractFriendGiftDown), "领取好友体力", true)]
	public class Extract_Friend_Gift_Cmd : Command
	{
		public Extract_Friend_Gift_Cmd()
		{
		}
	}

	public class ExtractFriendGiftUp
	{
		public long friendId;
	}

	public class ExtractFriendGiftDown
	{
		public long friendId;
	}

	[CmdAttribute(29004, typeof(AbandonFriendGiftDown), "拒绝好友体力", true)]
	public class Abandon_Friend_Gift_Cmd : Command
	{
		public Abandon_Friend_Gift_Cmd()
		{
		}
	}

	public class AbandonFriendGiftUp
	{
		public long friendId;
	}

	public class AbandonFriendGiftDown
	{
		public long friendId;
	}

	[CmdAttribute(29007, typeof(AbandonFriendGiftClaimDown), "拒绝好友索要", true)]
	public class Abandon_Friend_Gift_Claim_Cmd : Command
	{
		public Abandon_Friend_Gift_Claim_Cmd()
		{
		}
	}

	public class AbandonFriendGiftClaimUp
	{
		public long friendId;
	}

	public class AbandonFriendGiftClaimDown
	{
		public long friendId;
	}

	[CmdAttribute(29010, typeof(GetFriendListDown), "拉取所有好友列表", true)]
	public class Get_Friend_List_Cmd : Command
	{
		public Get_Friend_List_Cmd()
		{
		}
	}

	public class GetFriendListUp
	{
		public FacebookInfo[] facebookinfo;
	}

	/// <summary>
	/// Holds the same platform and userId fields, in the same order, as the first two fields of
	/// SocialInfoDown.
	/// </summary>
	public class FacebookInfo
	{
		public int platform;

		public string userId;
	}

	public class GetFriendListDown
	{
		public SocialInfoDown[] socialInfo;
	}

	public class SocialInfoDown
	{
		public int platform;

		public string userId;

		public long playerId;

		public string nickName;
	}
}
