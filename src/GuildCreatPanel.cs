/*
 * Guild-creation panel whose only wired behaviour is closing: _Init attaches OnClosePanel to
 * closeBtn's click listener and _Dispose detaches the same handler.
 */
using UnityEngine;

using PureMVC.Patterns;

public class GuildCreatPanel : Panel
{
    public UIButton closeBtn;
    public UIButton createGuildBtn;
    public UILabel nameLabel;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += OnClosePanel;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= OnClosePanel;
    }

    void _OnSelect(GameObject go)
    {
        InputPanel.Show(nameLabel);
    }

    void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
        // Broadcast after the panel has closed, with the guild type as the notification body.
        Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
    }
}
