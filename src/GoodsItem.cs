/*
 * A list cell with an icon, name and foreground. UpdateContent branches on type: type 1 shows the
 * given icon and a "BG01" foreground tinted by grade. Any other type hides the foreground and
 * shows the fixed "Attack01" icon, ignoring icon and grade.
 */
using UnityEngine;

public class GoodsItem : MonoBehaviour
{

    public UISprite iconSprite;

    public UILabel nameLabel;

    public UISprite foregroundSprite;

    private void Awake()
    {
        Vector3 position = nameLabel.transform.localPosition;
    }

    public void UpdateContent(string icon, string name, int grade, int type)
    {
        if (type == 1)
        {
            iconSprite.spriteName = icon;
            nameLabel.text = name;
            foregroundSprite.spriteName = "BG01";
            foregroundSprite.color = ItemManager.instance.GetEquipColor(grade);
        }
        else
        {
            foregroundSprite.gameObject.SetActive(false);
            iconSprite.spriteName = "Attack01";
            nameLabel.text = name;
        }

    }
}
