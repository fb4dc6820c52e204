/*
 * Keeps at most one pooled blank mask panel on the 2D UI layer: Show fetches one only when none is
 * held, and Hide closes it and clears the reference.
 */
using UnityEngine;


public class BlankMask:Panel
{

    private static Panel _instance = null;
	private static Panel instance {
		get{ return _instance; }
		set{ _instance = value; }
	}

    public static void Show()
    {
		if (null == instance)
        {
            GameObject go = Pool.Get("GUI_BlankMask", Scene.Instance.uiLayer2D);
			instance = go.GetComponent<Panel>();
        }
    }


    public static void Hide()
    {
        if (null != instance)
        {
            instance.ToClosePanel();

            instance = null;
        }
    }
}
