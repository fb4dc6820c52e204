/*
 * Confirmation dialog: ConfirmInfo sets the text and callbacks; buying runs confirm and then the
 * close path, which plays a sound, runs cancel if set and closes the panel.
 */
using UnityEngine;

public class BuyConfirmPanel : Panel {

    public UILabel content;

    private System.Action confirm;
    private System.Action cancel;

    public BuyConfirmPanel() {

    }

    #region 业务逻辑
    public void OnClickBuy() {
        confirm();
        OnClickClose();
    }

    public void OnClickClose() {
        Audio.PlayClip("Close");
        if (cancel != null)
            cancel();
        ToClosePanel();
    }

    public void ConfirmInfo(string _text, System.Action _confirm, System.Action _cancel = null) {
        content.text = _text;
        confirm = _confirm;
        cancel = _cancel;
    }
    #endregion
}
