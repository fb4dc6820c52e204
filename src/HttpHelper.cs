/*
 * Sends signed GET requests to the game's bind server. HttpRequest(Int16) fills a RecordData from
 * device and account settings. The generic HttpRequest serialises any object to JSON and builds a
 * URL with a timestamp and an MD5Util flag, and _HttpGet returns the response body as text.
 */
using System;
using System.Net;
using System.IO;
using LitJson;

public class HttpHelper{
    static WebRequest _wReq=null;
    static WebResponse _wResp=null;
    static StreamReader _sr=null;

    public class RecordData
    {
        public string deviceId;
        public Int16 eventId;
        public Int64 platformId;
        public string userId;
        public string deviceInfo;
        public byte fromClient;
    }

    private static string _HttpGet(string url)
    {
        // Uses the shared static fields; GetResponse runs before the try, so if it throws there is
        // nothing to close.
        _wReq = WebRequest.Create(url);
        _wReq.Proxy = new WebProxy();
        _wResp = _wReq.GetResponse();
        _sr = null;
        try
        {
            _sr = new StreamReader(_wResp.GetResponseStream());
            var ret = _sr.ReadToEnd();
            return ret;
        }
        finally
        {
            if (_sr != null) _sr.Close();
            _wResp.Close();
        }
    }

    private static string _GetFullPath<T>(string commond, T t) where T:class 
    {
        var pStr = LitJson.JsonMapper.ToJson(t);
		// Milliseconds since the Unix epoch, then whole seconds; for example, 12345 ms gives 12.
		var nowms = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        var now = nowms / 1000;
        var serverId = AccountManager.instance.gameServerNo.ToString();
        var pid = (long)GameConfig.PLATFORM;
        var key = "YOUR_SIGN_KEY";
        // The flag input is the time, JSON, platform id, server number and key, concatenated in
        // that order with no separators.
        var flagStr = now + pStr + pid.ToString() + serverId + key;

        var flag = MD5Util.Encrypt(flagStr);
        var c = commond;
        var path = "http://" + GameConfig.IP + ":" + GameConfig.BINDPORT + "/" + c + "?";
        try
        {
            path += "time=" + now.ToString() + "&flag=" + flag + "&params=" + pStr + "&server_id=" + serverId + "&platform=" + pid;
            JZLog.Log("the url is: " + path);
        }
        catch (Exception ex)
        {
            JZLog.LogError("_GetFullPath ex is----------->:" + ex);
        }
        return path;
    }

    public static string HttpRequest(Int16 eventId,string commond="log_player_action")
    {
        try
        {
            RecordData data = new RecordData();
            data.eventId = eventId;
            data.deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
			data.platformId = GameConfig.PLATFORM_GAMEID;
			// Falls back to the device UDID when the platform account is null or empty.
			data.userId = string.IsNullOrEmpty(GameConfig.PLATFORMACCOUNT) ? AccountManager.instance.UDID : GameConfig.PLATFORMACCOUNT;
            data.deviceInfo = string.Empty;
            data.fromClient = GameConfig.LOGINWAY;
            return HttpRequest(commond, data);
        }
        catch (Exception ex)
        {
            // Any failure while building or sending is logged and returned as an empty string; the
            // generic overload has no such catch and lets exceptions reach its caller.
            JZLog.LogError("HttpRequest" + ex);
            return string.Empty;
        }
        
    }

    public static string HttpRequest<T>(string commond, T t) where T : class
    {
        var url = _GetFullPath<T>(commond, t);
        var r = _HttpGet(url);
        return r;
    }
}
