/*
 * Base for item slot widgets: icon, part and background sprites shared by subclasses, an abstract
 * observedItem and Replace pair, and a short mark value.
 */
using UnityEngine;

public abstract class ItemSlot : MonoBehaviour
{
    public UISprite imgIcon;
    public UISprite imgPart;
    public UISprite imgBG;
    public abstract ItemGoods observedItem { get; }
    public abstract void Replace(ItemGoods item);

    private short _mark;
    public short mark
    {
        get { return _mark; }
        set { _mark = value; }
    }
}
