/*
 * Holds everything for one battle: its settings, its backgrounds and music, names and icons for
 * both sides, hero lists for each opponent round, rewards and per-order energy.
 */
using System.Collections.Generic;

/// <summary>
/// Dota数据
/// </summary>
public class MutualDotaData
{
	public int maxTimeEach = 90;	// 回合最大时间,单位秒
	public bool isSimulation;		// 是否模拟战
	public bool useMyPerspective = true; // 使用我方视角（服务端标记，客户端使用视角进行战斗）
	public DotaType type;
	public int id;
    public bool isAuto;
    public string[] bgs;
    public string[] musics;
	
	// 回放数据
	public byte[] random;
    public string guildName1;
    public string guildName2;
    public string playerName1;
    public string playerName2;
	public short playerIcon1;
	public short playerIcon2;
	public byte playerlevel1;
	public byte playerlevel2;
	public bool isAttkerWin;
	public long dfserID;

    public List<HeroData> dotaMyData;
    /// <summary>
    /// One hero list for each successive opponent round.
    /// </summary>
    public List<List<HeroData>> dotaOppData;
    public List<DotaReward> rewards;
    /// <summary>
    /// Energy values for each order, one list per order.
    /// </summary>
    public List<List<int>> orderEnergy;
	public MatchData replayData;

    public class DotaReward
    {
        public byte type; //type 0:物品 1：金币
        public int item_id;
        public int count;
    }
}
