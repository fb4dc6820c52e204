/*
 * Switches a chapter title label between a highlighted style (gradient, shadow, white, size 36)
 * and a dimmed style (no gradient, no effect, gray, size 30).
 */
using UnityEngine;

public class SetChapterLabelState : MonoBehaviour
{
    public UILabel txtTitle;

    public void SetChapterLabelStateEnable()
    {
        Debug.Log("执行SetChapterLabelStateEnable");
        txtTitle.applyGradient = true;
        txtTitle.effectStyle = UILabel.Effect.Shadow;
        txtTitle.color = Color.white;
        txtTitle.fontSize = 36;
    }

    public void SetChapterLabelStateDisable()
    {
        txtTitle.applyGradient = false;
        txtTitle.effectStyle = UILabel.Effect.None;
        txtTitle.color = Color.gray;
        txtTitle.fontSize = 30;
    }
}
