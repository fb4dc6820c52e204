/*
 * Sets a chapter icon's size and shows zero to three stars. It resets a Phalanx to MAX_STARS items
 * and then switches single items on or off.
 */
using UnityEngine;

public class ChapterTurn : MonoBehaviour 
{
    public const int MAX_STARS = 3;
    public UISprite icon;
    public UISprite starsBg;
	public Phalanx stars;
    public float middleY;

	void Start () 
    {
	
	}

    public void UpdateContent(int width,int height,bool isArrow,int starNum)
    {
        icon.height = height;
        icon.width = width;

        // Zero or negative star counts hide the stars and their background and skip the rest.
        if (starNum <= 0)
        {
            stars.gameObject.SetActive(false);
            starsBg.gameObject.SetActive(false);
            return;
        }

        stars.gameObject.SetActive(true);
        starsBg.gameObject.SetActive(true);
        
        stars.Reset(1, MAX_STARS, MAX_STARS);
        // With three items: one star shows only index 1 (odd index), two stars show indices 0 and
        // 2 (even), and three or more show all and move item 1 to middleY.
        switch (starNum)
        {
            case 1:
                for(int i=0;i<stars.items.Count;i++)
                {
                    if (i % 2 == 0)
                    {
                        stars.items[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        stars.items[i].gameObject.SetActive(true);
                    }
                }
                break;
            case 2:
                for (int i = 0; i < stars.items.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        stars.items[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        stars.items[i].gameObject.SetActive(false);
                    }
                }
                break;
            default:
                for (int i = 0; i < stars.items.Count; i++)
                {
                    stars.items[i].gameObject.SetActive(true);
                    stars.items[1].transform.localPosition = new Vector3()
                    {
                        x = stars.items[1].transform.localPosition.x,
                        y = middleY,
                        z = stars.items[1].transform.localPosition.z
                    };
                }
                break;
        }
    }
}
