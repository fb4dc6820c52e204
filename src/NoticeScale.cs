/*
 * Pulses an object's x and y scale between 1 and maxScale, stepping 0.01 times speed each frame.
 */
using UnityEngine;

/// <summary>提示动画：缩放</summary>
public class NoticeScale : MonoBehaviour
{
    public int speed = 1;
    public float maxScale = 1.3f;

    private Vector3 _noticeVector;
    private bool isAdd;

    void OnEnable()
    {
        _noticeVector = Vector3.zero;
    }

    void Update()
    {
        _noticeVector = transform.localScale;
        // Direction flips only at the bounds. With speed 1 and maxScale 1.3 the scale climbs 1.00,
        // 1.01 and so on to 1.30, then falls back to 1.00.
        if (_noticeVector.x >= maxScale)
        {
            isAdd = false;
        }
        else if (_noticeVector.x <= 1)
        {
            isAdd = true;
        }
        if (isAdd == true)
        {
            _noticeVector = _noticeVector + Vector3.up * 0.01f * speed + Vector3.right * 0.01f * speed;
        }
        else
        {
            _noticeVector = _noticeVector - Vector3.up * 0.01f * speed - Vector3.right * 0.01f * speed;
        }
        transform.localScale = _noticeVector;
    }
}
