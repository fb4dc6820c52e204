/*
 * Collects a typed account name. OK stores it in GameConfig._instance.platformAccount, runs the
 * registered close callback once, and returns the panel to the pool.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using System;
using UnityEngine;

public class LoginPanel : Panel {
    public UIInput txtAccount;
    public UIButton btnOK;
    private Action _onClose;

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    protected override void _Opened() {
        base._Opened();
        // Alpha 1/255 leaves the mask almost invisible.
        Mask.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f / 255);
    }

    public void RegistOnClose(Action onClose) {
        _onClose = onClose;
    }

    private void _OnClickBtnOK(GameObject go) {
        GameConfig._instance.platformAccount = txtAccount.value;
        if (_onClose != null) {
            _onClose();
            _onClose = null;
        }
        Pool.Recycle(this.gameObject);
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }
}
