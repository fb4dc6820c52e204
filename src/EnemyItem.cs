/*
 * One enemy cell. SetEnemyItem keeps the data, centres the star sprites, and sets the grade, icon
 * and boss marker. Clicking the cell opens a pooled detail panel with the stored data. The click
 * listener is added on enable and removed on disable and destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyItem : MonoBehaviour
{
    const int SPACE = 18;

    public List<GameObject> goStartList;
    public UISprite pngGrade;
    public UISprite pngIcon;
    public GameObject goIsBoss;

    GameObject _goEnemyDetailedInfoItem;
    HeroDynamicData _heroData;
    bool _isScaled;

    void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnEnemyItemClick;
    }
    void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnEnemyItemClick;
    }
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnEnemyItemClick;
    }

    //赋值方法
    public void SetEnemyItem(HeroDynamicData enemy, float scale = 0)
    {
        _heroData = enemy;
        Vector3 pos;
        // Star spacing uses the first star sprite's width, so goStartList must be non-empty and
        // hold at least enemy.star entries.
        int width = goStartList[0].GetComponent<UISprite>().width;
        // Only the first enemy.star entries are positioned and activated; later entries are left
        // as they were.
        for (int i = 0; i < enemy.star; i++)
        {
            goStartList[i].transform.localPosition = Vector3.zero;
            goStartList[i].SetActive(true);
            pos = goStartList[i].transform.localPosition;
            if (enemy.isBoss)
            {
                // Centres the row on zero. With 3 stars and a width of 20, x is -20, 0 and 20.
                // Boss stars sit 10 units lower.
                goStartList[i].transform.localPosition = new Vector3((-0.5f * width * (enemy.star - 1)) + width * i, pos.y - 10, 0);
            }
            else
            {
                goStartList[i].transform.localPosition = new Vector3((-0.5f * width * (enemy.star - 1)) + width * i, pos.y, 0);
            }
        }
        pngGrade.spriteName = "BG" + enemy.grade.ToString().PadLeft(2, '0');
        pngIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(enemy.tplID).icon.ToString();
        goIsBoss.SetActive(enemy.isBoss);
    }

    //点击事件
    void _OnEnemyItemClick(GameObject go)
    {
        // The detail panel is taken from the pool under uiLayer2D and given the data from the last
        // SetEnemyItem call.
        Pool.Get("GUI_EnemyDetailedInfoPanel", Scene.Instance.uiLayer2D)
            .GetComponent<EnemyDetailedInfoItem>().
            UpdateEnemyDetailedInfoItem(_heroData);
    }
}
