/*
 * Plays the battle result screen. SetResult starts a sequence that rolls random digits in the
 * resource label for about two seconds before settling on the real amount. The sequence then lays
 * out and animates up to three stars, and after a further delay shows a light effect. Pressing OK
 * removes the DotaModule, returns this object to the pool and posts EXTERNAL_EXIT_DOTA with the
 * data saved by SetResult.
 */
using NetProtocol;
using JZWLEngine.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine;
using PureMVC.Patterns;

public class GuildFightRewardPanel : Panel
{
    #region Fields

    private const float horizontalSpace = 137.5f;

    private const float verticalSpace = 20.0f;

    public UIButton btnOK;

    public UILabel resourcePointsLabel;

    public float showInterval;

    public UISprite[] imgStars;

    private MutualDotaData _data;

    public GameObject goLight;

    public List<UISprite> stars;

    /// <summary>
    /// Centre star position; the two- and three-star layouts are offset from it by horizontalSpace
    /// and verticalSpace.
    /// </summary>
    private Vector3 midStarPos = new Vector3(12.5f, 195, 0);

    #endregion

    #region Methods

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }

    void _OnClickBtnOK(GameObject go)
    {
        _Exit();
    }

    public void SetResult(byte star, MutualDotaData data, int resource)
    {
        this._data = data;
        StartCoroutine(_IntervalShow(star, data, resource));
    }

    void _OnClickBtnClose(GameObject go)
    {
        _Exit();
    }

    IEnumerator _IntervalResourceShow(int resource)
    {
        float passedSeconds = 0.0f;
        // The value changes every 0.05 s for roughly 2 s. PadLeft keeps nine digits, so for
        // example 1234 ends as "000001234".
        while (passedSeconds <= 2f)
        {
            resourcePointsLabel.text = resourcePointsLabel.text = Random.Range(0, 999999999).ToString().PadLeft(9, '0');
            yield return new WaitForSeconds(0.05f);
            passedSeconds += 0.05f;
        }
        resourcePointsLabel.text = resourcePointsLabel.text = resource.ToString().PadLeft(9, '0');
    }

    IEnumerator _IntervalShow(int star, MutualDotaData data, int resource)
    {
        print("_IntervalShow");
        // StartCoroutine runs the roll up to its first yield, so the text set on the next line
        // replaces that first random value until the next tick.
        StartCoroutine(_IntervalResourceShow(resource));
        resourcePointsLabel.text = OTManager.Get("gain_guild_resource_points") + "[ffcc00]" + resource + "[-]";

        int i = 0;
        yield return new WaitForSeconds(showInterval);

        // Two stars sit half a spacing either side of the centre (x -56.25 and 81.25). Three stars
        // put the side stars a full 137.5 out and 20 lower. Other counts leave the positions
        // unchanged.
        if (star == 1)
        {
            imgStars[0].transform.localPosition = midStarPos;
        }
        else if (star == 2)
        {
            imgStars[0].transform.localPosition = midStarPos - 137.5f / 2 * Vector3.right;
            imgStars[1].transform.localPosition = midStarPos + 137.5f / 2 * Vector3.right;
        }
        else if (star == 3)
        {
            imgStars[0].transform.localPosition = midStarPos - horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
            imgStars[1].transform.localPosition = midStarPos;
            imgStars[2].transform.localPosition = midStarPos + horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
        }

        // Stars past the count are disabled and hidden, but each star's Animation is played either
        // way.
        for (i = 0; i < imgStars.Length; i++)
        {
            imgStars[i].enabled = i < star;
            imgStars[i].gameObject.SetActive(i < star);
            imgStars[i].transform.GetComponent<Animation>().Play();
        }
        yield return new WaitForSeconds(showInterval);
        goLight.gameObject.SetActive(true);
    }

    void _Exit()
    {
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        Pool.Recycle(gameObject);
        // Posted after the object is recycled, carrying the saved data and true.
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[]{_data, true});
    }
    #endregion
}
