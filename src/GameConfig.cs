using System;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's settings, on the boot object beside JZWLBaseEngine. Awake reads them from the
/// GameConfig resource (an element per setting, named as the static field it fills), so the
/// server address and the platform come from that file.
/// </summary>
public class GameConfig : MonoBehaviour
{
    #region 设置
    public static string IP = "127.0.0.1";
    public static int PORT;
    public static int BINDPORT;
    public static Platform PLATFORM = Platform.zalmerio_test;
    public static long PLATFORM_GAMEID;
    public static string PLATFORM_GAMEID_OUT = "";
    public static string PLATFORM_GAMEKEY = "";
    public static byte LOGINWAY;
    public static string TOKEN = "";
    public static string CHANELID = "";
    public static string VERSION = "1.0.0";
    public static VersionType VERSION_TYPE = VersionType.release;
    public static bool isRelease;
    public static bool USE_RESOURCES = true;
    public static bool USE_BUNDLE_VERSION;
    public static string BUNDLE_VERSION = "";
    public static bool ISSIMULATOR;
    public static int FRAME_RATE = 30;
    public static Vector2 UISIZE = new Vector2(960, 640);
    public static float BATTLE_WIDTH = 1920;
    public static string CFG = "CFG";
    public static string CACHE_ASSETS_PATH;
    public static string DATA_PATH;
    #endregion

    public static GameConfig _instance;

    // 平台账号，登录界面填写
    public string platformAccount = "";
    public bool hasToturial = true;

    public static string PLATFORMACCOUNT
    {
        get { return _instance.platformAccount; }
        set { _instance.platformAccount = value; }
    }

    void Awake()
    {
        _instance = this;
        CACHE_ASSETS_PATH = Application.persistentDataPath + "/";
        DATA_PATH = Application.dataPath + "/";
        Load(Resources.Load<TextAsset>("GameConfig").text);
    }

    /// <summary>
    /// Fills each static setting, or the platform account, from the element of the same name.
    /// </summary>
    public static void Load(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node.NodeType != XmlNodeType.Element) continue;
            string value = node.InnerText.Trim();
            if (node.Name == "PLATFORMACCOUNT")
            {
                PLATFORMACCOUNT = value;
                continue;
            }
            FieldInfo field = typeof(GameConfig).GetField(node.Name, BindingFlags.Public | BindingFlags.Static);
            if (field == null) continue;
            Type type = field.FieldType;
            if (type.IsEnum) field.SetValue(null, Enum.Parse(type, value));
            else if (type == typeof(Vector2))
            {
                string[] xy = value.Split(',');
                field.SetValue(null, new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
            }
            else field.SetValue(null, Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
