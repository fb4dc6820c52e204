/*
 * Scrolls one announcement label leftwards across a clipped strip, cycling through the strings in
 * the HornProxy's txtSave list. Awake shows the first entry and publishes this component on
 * HornMediator._hornPanel. Each Update moves the label by Speed and toggles the background by
 * where the label's right edge is. Once that edge passes -200 the label moves to the next entry
 * and jumps back to the right.
 */
using UnityEngine;
using PureMVC.Patterns;

public class HornPanel : MonoBehaviour
{
    public UILabel Labtxt;
    public UIPanel drog;
    public UISprite bg;
    int index;
    private float _labPosition;
    public float MOVE_WAIT = 2.0f;
    public float Speed = 1;
    /// <summary>
    /// Looked up from the facade on every access, so it returns null until a proxy under
    /// HornProxy.NAME is registered.
    /// </summary>
    HornProxy proxy { get { return Facade.Instance.RetrieveProxy(HornProxy.NAME) as HornProxy; } }

    void Awake()
    {
        index = 0;
        Labtxt.text = GetHorn(index);
        HornMediator._hornPanel = gameObject.GetComponent<HornPanel>();
        // The clip region spans the full screen width and is 28 units high.
        drog.baseClipRegion = new Vector4(0, 0, Screen.width, 28);
    }

    void Update()
    {
        // The label's right edge is its x offset plus its width.
        _labPosition = Labtxt.transform.localPosition.x + Labtxt.width;
        // Between -20 and Screen.width the background keeps its state. It hides once the text has
        // left the strip and shows again only when the edge is at or beyond the screen width.
        if (_labPosition < -20)
        {
            bg.gameObject.SetActive(false);
        }
        else if (_labPosition >= Screen.width)
        {
            bg.gameObject.SetActive(true);
        }

        if (_labPosition < -200)
        {
            // With a single entry the index stays at 0, so the same text restarts.
            if (proxy.txtSave.Count > 1)
            {
                index++;
                if (index >= proxy.txtSave.Count)
                {
                    index = 0;
                }
            }
            Labtxt.text = GetHorn(index);
             // Restarts the label 300 units left of the screen width; for example, at width 1280
             // it starts at x = 980.
             Labtxt.transform.localPosition = new Vector3(Screen.width - 300, Labtxt.transform.localPosition.y, Labtxt.transform.localPosition.z);
        }
        else { Labtxt.transform.localPosition = new Vector3(Labtxt.transform.localPosition.x - Speed, Labtxt.transform.localPosition.y, Labtxt.transform.localPosition.z); }
    }

    /// <summary>
    /// Returns empty when the list is empty or the entry is null; index is expected to be inside
    /// the list.
    /// </summary>
    string GetHorn(int index)
    {
        if (proxy.txtSave.Count > 0)
        {
            return proxy.txtSave[index] == null ? string.Empty : proxy.txtSave[index];
        }
        else
        {
            return string.Empty;
        }
    }

    public void UpdateIndex(int sum)
    {
        index = sum;
    }
}
