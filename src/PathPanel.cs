/*
 * Panel for one goods id. Reset loads the goods entity and, when it exists, takes the icon and
 * name from the hero HeroManager returns for that id. It also shows a count text built from
 * event_value and the hero's first needSoulStone entry, and lays out one Pathitem per dungeon
 * entry. The back button recycles the panel into the pool.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class PathPanel : Panel
{
    public Phalanx item;
    public UIButton backBtn;
    public UILabel name;
    public UISprite icon;
    public UILabel sum;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(backBtn).onClick += _OnClickBack;
    }

    protected override void _Dispose()
    {
        base._Dispose();
    }

    public void Reset(int id)
    {
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(id);

        if (entity != null)
        {
            icon.spriteName = HeroManager.instance.GetUnHeroByPetid(id).icon;
            name.text = HeroManager.instance.GetUnHeroByPetid(id).name;
            // Uses element 0 of needSoulStone, so that array must not be empty.
            sum.text = OTManager.Get("has_item_count_des", entity.event_value.ToString(), HeroManager.instance.GetUnHeroByPetid(id).needSoulStone[0].ToString());

            // A single column with one row per dungeon entry, filled in the same order.
            item.Reset(entity.dungeon.Length, 1, entity.dungeon.Length);

            for (int i = 0; i < entity.dungeon.Length; i++)
            {
                item.items[i].GetComponent<Pathitem>().UpdateItem(entity.dungeon[i]);
            }
        }

    }
    private void _OnClickBack(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }
}
