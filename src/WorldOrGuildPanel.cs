/*
 * Lets the player share a PVP fight record to the world or to the guild by sending
 * SHARE_PVP_RECORD with the fight id and a target code. GetFightId must be called before any share
 * button is used. Each button, including close, returns the panel to the pool.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class WorldOrGuildPanel : Panel
{
    public UIButton btnClose;

    public UIButton btnWorld;

    public UIButton btnGuild;

    /// <summary>
    /// 战斗ID 
    /// </summary>
    private long id;

    /// <summary>
    /// 数据代理
    /// </summary>
    public PVPProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= this.OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(this.btnWorld).onClick -= this.OnClickBtnWorld;
        Pool.GetComponent<UIEventListener>(this.btnGuild).onClick -= this.OnClickBtnGuild;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this.OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(this.btnWorld).onClick += this.OnClickBtnWorld;
        Pool.GetComponent<UIEventListener>(this.btnGuild).onClick += this.OnClickBtnGuild;
    }

    //分享到公会
    private void OnClickBtnGuild(GameObject go)
    {
        //是否没有加入公会
        if (!GuildManager.instance.isHaveGuild)
        {
            // Sharing to the guild without one shows a hint and leaves the panel open.
            Hint.Show(OTManager.Get("PVP_pvp_not_join_guild_notice"), 110);
            return;
        }

        // The success hint appears when the button is clicked, before any reply to the
        // notification.
        Hint.Show(OTManager.Get("PVP_share_success"));
        // "1" targets the guild and "2" the world; the id and the target travel as the
        // notification's body and type.
        Facade.Instance.SendNotification(PVPNote.SHARE_PVP_RECORD, this.id, "1");
        Pool.Recycle(this.gameObject);
    }

    //分享到世界
    private void OnClickBtnWorld(GameObject go)
    {
        Hint.Show(OTManager.Get("PVP_share_success"));
        Facade.Instance.SendNotification(PVPNote.SHARE_PVP_RECORD, this.id, "2");
        Pool.Recycle(this.gameObject);
    }

    //获取战斗记录ID
    public void GetFightId(long fid)
    {
        // Must run before a share click, or the record is sent with id 0.
        this.id = fid;
    }

    //关闭界面
    private void OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Pool.Recycle(this.gameObject);
    }
}
