using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
    #region 获得服务器列表
    /// <summary>
    /// Asked of the center server before login (PackageType.GET_SERVER_LIST); the reply carries the
    /// account's login ticket with the game servers.
    /// </summary>
    [CmdAttribute(65000, typeof(Get_server_listDown), "get server list", true)]
    public class Get_server_listCmd : Command { }

    // [Request]
    public class Get_server_listUp
    {
        public string platform;
        public long accId; //平台游戏ID
        public string accName; //平台账号
        public int curTime;
        public string md5Tick;
        public string token;
        public VersionType versionType;
        public string clientVersion;
        public string channelId;
        public byte loginWay;
    }
    // [/Request]

    // [Response]
    public class Get_server_listDown
    {
        public string userId;
        public long platformId;
        public string gameTick; //登录游戏服的凭证
        public int serverTime;
        public byte isBinded;
        public string notice; //登陆公告
        public ServerList[] serverList;
    }

    /// <summary>
    /// status: 0 and 4 maintaining, 1 waiting, others open.
    /// </summary>
    public class ServerList
    {
        public short serverNo;
        public string serverName;
        public byte status;
        public string serverIp;
        public int serverPort;
    }
    // [/Response]
    #endregion
}
