/*
 * Pooled panel whose OK button recycles it; the click handler is attached in _Init and detached in
 * _Dispose.
 */
using UnityEngine;

public class PsdSendPanel : Panel
{
    public UIButton btnOK;

    protected override void _Init ()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    private void _OnClickBtnOK (GameObject go)
    {
        Pool.Recycle (gameObject);
    }

    protected override void _Dispose ()
    {
        Pool.GetComponent<UIEventListener> (btnOK).onClick -= _OnClickBtnOK;
    }
}
