/*
 * Lays out a guide dialog from one ToturialData entry. _InitUI copies the entry's positions,
 * sizes, rotations, sprite names and show toggles onto the mask, content label and background,
 * portrait, name and hand widgets. It also turns the NoticeScale and NoticeMove hint animations on
 * or off. It stores the entry as the current data and computes the rectangle in which a click
 * counts as continuing, which subclasses read when handling input. Subclasses call _InitUI each
 * time a new step is shown, so every widget is reset from the new entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>向导。用于固有对话</summary>
public class BaseToturial : Panel
{
    public bool canHitOtherArea = true;
    public int step;
    public bool overToturialAtOpen;
    public bool overToturialAtClose;
    public int nextStep;
    public bool canHitEveryThingToContinue;
    public int hitWidth;

    public UISprite imgMask;
    public UISprite imgPhoto;
    public UILabel txtContent;
    public UILabel txtName;
    public UISprite imgNameBg;
    public UISprite imgContent;
    public UISprite imgHand;

    public List<ToturialData> toturialData;
    /// <summary>
    /// Zero-sized rectangle; when a subclass assigns it to _hitRect, no click point can fall inside
    /// until a step is laid out.
    /// </summary>
    protected Rect _disableHitRect = new Rect(0, 0, 0, 0);
    protected Rect _hitRect;
    public Rect hitRect { get { return _hitRect; } }
    protected override bool _fixDepth { get { return true; } }

    protected ToturialData _data;
    public ToturialData CurrentData { get { return _data; } }

    /// <summary>初始化UI</summary>
    protected virtual void _InitUI(ToturialData data)
    {
        _data = data;
        if (data.canHitOtherArea)
        {
            MaskShow();
        }
        else
        {
            MaskHide();
        }
        imgMask.transform.localPosition = data.maskPosition;
        imgMask.gameObject.SetActive(data.maskEnable);
        imgMask.width = (int)data.maskArea.x;
        imgMask.height = (int)data.maskArea.y;
        imgMask.GetComponent<NoticeScale>().enabled = data.maskEnable;
        txtContent.transform.localPosition = data.contentPosition;
        txtContent.text = data.content;
        txtContent.width = (int)data.contentArea.x;
        txtContent.height = (int)data.contentArea.y;
        imgContent.transform.localPosition = data.imgContentPosition;
        imgContent.width = (int)data.imgContentArea.x;
        imgContent.height = (int)data.imgContentArea.y;
        imgContent.spriteName = data.contentBg;
        imgContent.transform.localEulerAngles = data.imgContentRotation;
        imgPhoto.transform.localPosition = data.photoPosition;
        imgPhoto.transform.localScale = data.photoScale;
        imgPhoto.spriteName = data.photo;
        imgHand.transform.localPosition = data.handPosition;
        imgHand.transform.localEulerAngles = data.handRotation;

        imgHand.gameObject.SetActive(data.handEnable);
        // The hand's motion oscillates around initPos, so it is given the same position the hand
        // was just placed at.
        imgHand.GetComponent<NoticeMove>().initPos = data.handPosition;
        imgHand.GetComponent<NoticeMove>().enabled = data.handEnable;

        txtName.text = data.name;
        txtName.gameObject.SetActive(data.isNameShow);
        txtName.transform.localPosition = data.namePosition;

        imgNameBg.transform.localPosition = data.nameBgPosition;
        imgNameBg.gameObject.SetActive(data.isNameBgShow);

        canHitEveryThingToContinue = data.canHitEveryThingToContinue;
        if (data.canHitEveryThingToContinue)
        {
            // Full-screen rectangle centered on the origin, so a click anywhere on the screen
            // counts.
            _hitRect = new Rect(-AspectUtility.screenWidth * .5f, -AspectUtility.screenHeight * .5f, AspectUtility.screenWidth, AspectUtility.screenHeight);
        }
        else
        {
            // The hit area is the mask rectangle centered on maskPosition: a mask at (100, 50)
            // with area (80, 40) gives x 60, y 30, width 80, height 40.
            _hitRect = new Rect(data.maskPosition.x - data.maskArea.x / 2, data.maskPosition.y - data.maskArea.y / 2, data.maskArea.x, data.maskArea.y);
        }
    }
}
