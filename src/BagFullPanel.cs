/*
 * A confirm/cancel dialog that only dismisses itself: both buttons return the panel's object to
 * the pool. Click handlers are attached in _Init and detached in _Dispose, so each attach has a
 * matching removal.
 */
using UnityEngine;

public class BagFullPanel: Panel 
{
	public UIButton btnOK;
	public UIButton btnCancel;

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnOK.gameObject).onClick += _OnClickBtnOK;
		Pool.GetComponent<UIEventListener>(btnCancel.gameObject).onClick += _OnClickBtnCancel;
	}

	void _OnClickBtnCancel(GameObject go)
	{
        Pool.Recycle(gameObject);
	}
	
	void _OnClickBtnOK(GameObject go)
	{
        // The OK button does the same as cancel and does nothing beyond closing the dialog.
        Pool.Recycle(gameObject);
	}

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK.gameObject).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel.gameObject).onClick -= _OnClickBtnCancel;
	}
}
