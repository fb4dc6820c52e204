/*
 * A loading panel that shows progress on a slider and a message on a label, and puts itself at
 * depth 0 on init by setting its UIPanel depth.
 */
using UnityEngine;

public class LoadPanel : Panel
{
    public UISlider barLoad;
    public UILabel txtMessage;

    protected override void _Init()
    {
        SetDepth(0);
    }

    public void UpdateLoad(float progress = 0)
    {
        barLoad.value = progress;
    }

    public void SetText(string message)
    {
        txtMessage.text = message;
    }

    public void SetDepth(int depth)
    {
        gameObject.GetComponent<UIPanel>().depth = depth;
    }
}
