/*
 * A row for one dungeon entry. Awake subscribes a click handler on the row and OnDestroy removes
 * it; UpdateItem receives the dungeon value from PathPanel.Reset.
 */
using JZWLEngine.Managers;
using UnityEngine;

public class Pathitem : MonoBehaviour
{
    public UILabel desc;
    public UILabel name;
    public UILabel sum;
    public UISprite imgItem;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickBtnRead;
    }


    void _OnClickBtnRead(GameObject go)
    {

    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickBtnRead;
    }

    internal void UpdateItem(int p)
    {
    }
}
