/*
 * Battle version of the guide dialog. Show looks up the entry for a turn, appearance time and
 * step, pauses the game by setting the time scale to zero, and lays the entry out. _InitUI swaps
 * the sprite portrait for a texture anchored to whichever side it sits on. Update waits for a
 * mouse release inside the hit rectangle, then resumes time and sends notifications that hide this
 * step, end the battle guide, or request the next step. Entries come from the serialized
 * toturialData list.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BattleToturial : BaseToturial
{
    public UITexture texPhoto;
    public int turnID;
    public AppearTime appearTime = AppearTime.FirstTurnEnd;
    public PosRecord leftPos;
    public PosRecord rightPos;
    public UISprite imgSuffix;

    private void Awake()
    {
        hasMask = false;
        isPopup = false;
        base.Awake();
        // Until a step is laid out the hit rectangle is empty, so Update ignores clicks.
        _hitRect = _disableHitRect;
    }

    public void Show(int turnId, AppearTime appearTime, int step)
    {
        // A battle guide that is already passed hides the panel and returns before time is paused.
        if (DotaModule.IsToturialPassed(turnId, appearTime))
        {
            JZLog.Log("该剧情已经显示过");
            gameObject.SetActive(false);
            return;
        }
        var data = GetToturialData(turnId, appearTime, step);
        if (data != null)
        {
            Time.timeScale = 0;

            _InitUI(data);
        }
        else
        {
            JZLog.LogError("不存在该向导");
        }
    }

    protected override void _InitUI(ToturialData data)
    {
        base._InitUI(data);
        imgPhoto.gameObject.SetActive(false);
        texPhoto.transform.localPosition = data.photoPosition;
        texPhoto.transform.localScale = data.photoScale;

        imgSuffix.GetComponent<NoticeMove>().initPos = imgSuffix.transform.localPosition;
        // A portrait placed right of center anchors to the right edge and is mirrored by negating
        // its x scale, so a scale of (1,1,1) becomes (-1,1,1).
        if (texPhoto.transform.localPosition.x > 0)
        {
            texPhoto.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
            texPhoto.GetComponent<UIAnchor>().enabled = true;
            texPhoto.transform.localScale = new Vector3(texPhoto.transform.localScale.x * (-1), data.photoScale.y, data.photoScale.z);
        }
        else
        {
            texPhoto.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
            texPhoto.GetComponent<UIAnchor>().enabled = true;
            texPhoto.transform.localScale = new Vector3(texPhoto.transform.localScale.x, data.photoScale.y, data.photoScale.z);
        }
        (Facade.Instance as IFacade).SendNotification("DOTA_HIDE_HERO_PHOTO");
        // An exception thrown while starting the load is only logged, so the dialog stays up
        // without a portrait.
        try
        {
            VersionHelper.instance.AsyncLoad(new string[] { "HEROHALFPHOTO_" + data.photo }, () =>
            {
                texPhoto.mainTexture = Resourcer.Get<Texture>("HEROHALFPHOTO", data.photo);
            }, false, false);
        }
        catch (System.Exception)
        {
            Debug.LogError("缺少资源" + data.photo);
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (_hitRect.Contains(transform.InverseTransformPoint(Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition))))
            {
                (Facade.Instance as IFacade).SendNotification("HIDE_DOTA_TOTURIAL");
                Time.timeScale = 1;
                // The battle guide ends when the entry says so, or when no entry exists for the
                // next step of the same turn and appearance time.
                if (_data.overToturialAtClose == true || GetToturialData(_data.turnID, _data.appearTime, _data.nextStep) == null)
                {
                    justHide = false;
                    (Facade.Instance as IFacade).SendNotification("OVER_DOTA_TOTURIAL");
                }

                // A nextStep of 0 means no follow-up. Otherwise the next step is requested with
                // its appearance time and step number; if neither applies, the hidden hero
                // portrait is shown again.
                if (_data.nextStep != 0 && GetToturialData(_data.turnID, _data.appearTime, _data.nextStep) != null)
                {
                    object[] show = new object[] { _data.appearTime, _data.nextStep };
                    (Facade.Instance as IFacade).SendNotification("SHOW_DOTA_TOTURIAL", show);
                }
                else
                {
                    (Facade.Instance as IFacade).SendNotification("DOTA_SHOW_HERO_PHOTO");
                }
            }
        }
    }

    public ToturialData GetToturialData(int turnId, AppearTime appearTime, int step = 1)
    {
        ToturialData toturial = null;
        // Returns the first match in list order, or null when nothing matches.
        toturial = toturialData.Find(td => td.turnID == turnId && td.appearTime == appearTime && td.step == step);
        return toturial;
    }
}

[System.Serializable]
public class PosRecord
{
    public Vector3 iconPos;
    public Vector3 nameBgPos;
    public Vector3 namePos;
    public Vector3 contentBgPos;
    public Vector3 contentPos;
}
