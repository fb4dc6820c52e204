/*
 * Single-button login panel. The button forces GameConfig.PLATFORM to lorvara_facebook, runs the
 * registered close callback once, and returns the panel to the pool.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using System;
using UnityEngine;

public class WebLoginPanel : Panel {
    private Action _OnClose;
    public UIButton btnLogin;
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnLogin).onClick += _OnClickBtnOK;
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnLogin).onClick -= _OnClickBtnOK;
    }

    private void _OnClickBtnOK(GameObject go) {
        if (GameConfig.PLATFORM != Platform.lorvara_facebook) {
            GameConfig.PLATFORM = Platform.lorvara_facebook;
        }
        // The callback is cleared after it runs, so a reused pooled panel cannot repeat it.
        if (_OnClose != null) {
            _OnClose();
            _OnClose = null;
        }
        Pool.Recycle(this.gameObject);
    }

    public void RegistOnClose(Action onClose) {
        _OnClose = onClose;
    }
}
