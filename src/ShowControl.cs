using UnityEngine;

//小面板，显示各种消息
public class ShowControl
{
    /// <summary>
    /// One shared hint at a time; every Show overload reuses it until Close releases it.
    /// </summary>
    private static ShowPanel hint = null;

    //普通提示
    public static void Show(string content, Vector3 pos, float scale = 1)
    {
        if (hint == null)
        {
            // Created lazily from the pool; after Close the next Show fetches a fresh one.
            GameObject g = Pool.Get("GUI_SHOW", Scene.Instance.uiLayer2D);
            hint = g.GetComponent<ShowPanel>();
        }

        hint.transform.localPosition = pos;
        hint.transform.localScale *= scale;
        hint.content.text = content;
        // Background pads the label by 10 wide and 20 tall, e.g. a 100x30 label gives a 110x50
        // background.
        hint.bg.width = hint.content.width + 10;
        hint.bg.height = hint.content.height + 20;
    }

    /// <summary>
    /// 可关闭操作的提示 或者不需要用户关闭的提示
    /// </summary>
    /// <param name="content"></param>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    /// <param name="isClose">是否用户关闭操作</param>
    /// <param name="move">移动</param>
    public static void Show(string content, Vector3 pos, float time, bool isClose, bool move, float scale = 1)
    {
        Show(content, pos, scale);
        // The background is shown only when the hint can be closed by the user.
        hint.bg.gameObject.SetActive(isClose);
        hint.ShowTime(time, move);
    }

    /// <summary>
    /// 有颜色显示
    /// </summary>
    /// <param name="content"></param>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    /// <param name="isClose"></param>
    /// <param name="color"></param>
    /// <param name="move"></param>
    public static void Show(string content, Vector3 pos, int time, bool isClose, Color color, bool move, float scale = 1)
    {
        // Color is applied after the shared setup so it is not overwritten.
        Show(content, pos, time, isClose, move, scale);
        hint.content.color = color;
    }

    /// <summary>
    /// 有颜色显示
    /// </summary>
    /// <param name="content"></param>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    /// <param name="isClose"></param>
    /// <param name="color"></param>
    /// <param name="move"></param>
    public static void Show(string content, Vector3 pos, int time, bool isClose, Color color, bool move, bool isAlpha)
    {
        // The literal 1 selects the float scale overload, not this bool one.
        Show(content, pos, time, isClose, color, move, 1);
        if (isAlpha)
        {
            // The background stays active but becomes invisible.
            hint.bg.alpha = 0f;
        }
    }

    /// <summary>
    /// 关闭提示
    /// </summary>
    public static void Close()
    {
        if (hint != null)
        {
            Pool.Recycle(hint.gameObject);
			
            // Clearing the reference makes the next Show fetch a new panel.
            hint = null;
        }
    }
}
