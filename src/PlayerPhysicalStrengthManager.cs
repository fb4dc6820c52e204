/*
 * Tracks the player's stamina as last reported by the server and estimates its current value from
 * the time passed since then. Protocols 64016 and 64017 both store the server's value and its last
 * update time, and NowPlayerPhyStrength adds one point per 360 seconds elapsed, capped at the
 * player's maximum from PlayerManager.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class PlayerPhysicalStrengthManager
{
    /// <summary>
    /// 体力更新时间间隔为6分钟,360秒
    /// </summary>
    private const int UPDATE_TIME_SPACING = 360;

    #region 字段
    /// <summary>
    /// 服务器最新的玩家的体力值
    /// </summary>
    int m_iNowServerPlayerPhyStrength;

    /// <summary>
    /// 上一次玩家体力更新的时间
    /// </summary>
    int m_iLastUpdatePhyStrengthTime;
    #endregion

    #region 类

    private static PlayerPhysicalStrengthManager instance = new PlayerPhysicalStrengthManager();
    public static PlayerPhysicalStrengthManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerPhysicalStrengthManager();
            }
            return instance;
        }
    }

    public void Init()
    {
        //获取玩家体力
        ProtocolManager.AddListener<PtAction<UpdatePhysicalStrength>>(64016, _OnGetPhysicalStrength);
        //消耗玩家体力
        ProtocolManager.AddListener<PtAction<UpdatePhysicalStrength>>(64017, _OnSubPhysicalStrength);
    }

    private void _OnSubPhysicalStrength(int errCode, UpdatePhysicalStrength down = null)
    {
        if (errCode == 0)
        {
            m_iNowServerPlayerPhyStrength = down.physicalStrength;
            m_iLastUpdatePhyStrengthTime = down.lastUpdateTime;
        }
    }

    /// <summary>
    /// 获取玩家体力
    /// </summary>
    private void _OnGetPhysicalStrength(int errCode, UpdatePhysicalStrength down = null)
    {
        if (errCode == 0)
        {
            m_iNowServerPlayerPhyStrength = down.physicalStrength;
            m_iLastUpdatePhyStrengthTime = down.lastUpdateTime;
        }
    }
    #endregion


    #region API

    /// <summary>
    /// 服务器中最新的玩家体力
    /// </summary>
    public int NowServerPlayerPhyStrength
    {
        get { return m_iNowServerPlayerPhyStrength; }
    }

    /// <summary>
    /// 当前玩家的体力
    /// </summary>
    public int NowPlayerPhyStrength
    {
        get
        {
            int nowPhyStr;
            // TimeManager's interval since the stored update time, used as elapsed seconds below.
            int nowTime = (int)TimeManager.instance.GetTimeInterval(m_iLastUpdatePhyStrengthTime);
            int serverPhyStr = m_iNowServerPlayerPhyStrength;
            // Reads PlayerManager.me, so the player data must be loaded before this property is
            // used.
            int needMaxPhyStr = PlayerManager.me.playerMaxPhysicalStrength;
            // Regeneration applies only below the maximum; a server value at or above it is
            // returned unchanged. Example: server 50, maximum 60 and 1000 seconds elapsed give
            // 1000 / 360 = 2 in integer division, so 52; after 5000 seconds 50 + 13 = 63 is
            // clamped to 60.
            if (serverPhyStr < needMaxPhyStr)
            {
                serverPhyStr += nowTime / UPDATE_TIME_SPACING;
                if (serverPhyStr >= needMaxPhyStr)
                {
                    serverPhyStr = needMaxPhyStr;
                }
            }
            nowPhyStr = serverPhyStr;

            return nowPhyStr;
        }
    }

    /// <summary>
    /// 上一次玩家体力更新的时间
    /// </summary>
    public int LastUpdatePhyStrengthTime
    {
        get { return m_iLastUpdatePhyStrengthTime; }
    }

    #endregion
}
