/*
 * Shows an enemy player's profile and heroes. UpdateContent fills the labels from a
 * NetProtocol.EnemyPlayerInfo, resets the heros Phalanx with the hero count and passes each item
 * its matching hero. Clicking the Mask plays the close sound and returns this GameObject to the
 * Pool rather than calling ToClosePanel.
 */
using UnityEngine;

public class GuildEnemyMemberInfoPanel : Panel
{
    public UILabel name;
    public UISprite iconSprite;
    public UILabel powerLabel;
    public UILabel pointLabel;
    public UILabel levelLabel;
    public UILabel guildNameLabel;
    public Phalanx heros;

    protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }

    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickClose();


        Pool.Recycle(gameObject);
    }

    public void UpdateContent(NetProtocol.EnemyPlayerInfo data ,string enemyGuildName ="")
    {
        
        name.text = data.nickname;
        iconSprite.spriteName = data.icon.ToString();
        powerLabel.text = data.power.ToString();
        JZLog.Log("power:" + data.power.ToString());
        pointLabel.text = data.point.ToString();
        levelLabel.text = data.level.ToString();
        guildNameLabel.text = enemyGuildName;
        heros.Reset(1, data.heors.Length, data.heors.Length);

        // Items are matched to data.heors by position, so the item count after Reset must not
        // exceed the hero count.
        for (int i = 0; i < heros.items.Count; i++)
        {
            heros.items[i].GetComponent<GuildFightHeroItem>().UpdateContent(data.heors[i]);
        }
    }
}
