/*
 * Shows a small notice panel with a description text and an icon sprite, filled in by
 * UpdateOpenLimitFunctionPanel. Clicking the mask returns the panel straight to the pool, without
 * sending any notification.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LitJson;

public class OpenLimitFunctionPanel : Panel
{
    public UILabel txtDes;
    public UISprite imgIcon;

    protected override void _Init()
    {
        // The handler added here is removed in _Dispose, so a pooled panel that is reused never
        // gets two click handlers.
        Pool.GetComponent<UIEventListener>(Mask).onClick += this._OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= this._OnClickMask;
    }

    private void _OnClickMask(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }

    public void UpdateOpenLimitFunctionPanel(string des,string icon)
    {
        this.txtDes.text = des;
        this.imgIcon.spriteName = icon;
        // Resizes the sprite to the native size of the new sprite, so icons of different sizes are
        // not stretched to the old one.
        this.imgIcon.MakePixelPerfect();
    }

}
