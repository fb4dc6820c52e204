/*
 * Moves a hint sprite back and forth along a diagonal line through initPos. The sine angle
 * advances by speed degrees each frame, and width and height scale the x and y swing.
 */
using UnityEngine;

/// <summary>提示动画：按正弦函数的方向移动</summary>
public class NoticeMove : MonoBehaviour
{
    public int speed = 10;
    public int height = 10;
    public int width = 10;

    private int _degree;

    private Vector3 _initPos;

    public Vector3 initPos { set { _initPos = value; } }

    void OnEnable()
    {
    }

    void Update()
    {
        _degree++;
        transform.localPosition = new Vector3(_initPos.x + Mathf.Sin(_degree * speed * Mathf.Deg2Rad) * width, _initPos.y - Mathf.Sin(_degree * speed * Mathf.Deg2Rad) * height, 0);
    }
}
