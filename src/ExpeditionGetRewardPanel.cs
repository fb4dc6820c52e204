/*
 * Popup that lists the rewards just received. It reads the sorted reward array from
 * ExpeditionProxy, builds one ExpeditionGetRewardItem per entry in a single PhalanxBox row and
 * centres that row. The close button sends the hide notification, and the mediator answers it by
 * closing the panel; _Init and _Dispose add and remove that click handler as a pair.
 */
using UnityEngine;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class ExpeditionGetRewardPanel : Panel {
    public UIButton btnClose;
    public PhalanxBox phalanxBox;

    public Vector2 vec2InitPosition;
    public Vector2 vec2Spacing;

    public ExpeditionProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy ; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseBtnClick;
        Audio.PlayClip("OpenReward");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseBtnClick;
    }

    void _OnCloseBtnClick(GameObject go)
    {
        Facade.Instance.SendNotification(ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL);
    }

    public void UpdateExpeditionGetRewardPanel()
    {
        if (proxy.getExpeditionRewardDown != null)
        {
            int count = proxy.getExpeditionRewardDown.Length;
            phalanxBox.Reset(1, count, count);
            for (int i = 0; i < count; i++)
            {
                phalanxBox.items[i].GetComponent<ExpeditionGetRewardItem>()
                    .UpdateExpeditionGetRewardItem(proxy.getExpeditionRewardDown[i]);
            }
            int len = phalanxBox.items.Count;
            Vector2 secondPos = Vector2.zero;
            // Shifts the row start left by half its width. With init x 0, spacing 100 and 3 items,
            // secondPos.x is -100, so the row starts at x -100. A nonzero init x is counted twice:
            // once here and once in the sum below.
            secondPos.x = vec2InitPosition.x - ((len - 1) / 2.0f) * (vec2Spacing.x);
            phalanxBox.ResetPosition(vec2InitPosition + secondPos, vec2Spacing);
        }
    }
}
