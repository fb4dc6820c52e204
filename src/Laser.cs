/*
 * Grows a laser line along local z, holds it, retracts it from its start, then recycles. time
 * counts hundredths of a second, and appear, waiting and disappear are phase lengths in that unit,
 * so the defaults give 0.2 s each.
 */
using UnityEngine;

public class Laser : MoveEffect
{
    #region widget
    public GameObject laserGO;
    #endregion

    #region private field

    private float time;
    private LineRenderer line;



    #endregion

    #region public field
    /// <summary>
    /// 出现时间
    /// </summary>
    public int appear = 20;
    /// <summary>
    /// 等待时间
    /// </summary>
    public int waiting = 20;
    /// <summary>
    /// 消失时间
    /// </summary>
    public int disappear = 20;
    /// <summary>
    /// 激光距离
    /// </summary>
    public int distance = 2000;

    #endregion

    void Awake()
    {
        line = laserGO.GetComponent<LineRenderer>();
    }
    protected override void _Init()
    {
        line.SetPosition(0, Vector3.zero);
        line.SetPosition(1, Vector3.zero);
        base._Init();
    }

    protected override void _OnUpdate()
    {
        time += Time.deltaTime * 100f;
        if (time < appear)
        {
            JZLog.Log("appear");
            // The end point extends along local z up to 90% of distance, because SmoothStep tops
            // out at 0.9.
            line.SetPosition(1, Vector3.Lerp(Vector3.zero, new Vector3(0, 0, distance), Mathf.SmoothStep(0f, 0.9f, time / (float)appear)));
        }
        else if (time >= appear + waiting && time < appear + waiting + disappear)
        {
            JZLog.Log("disappear");
            // The start point follows the same path up to 90%, shrinking the beam from its origin.
            line.SetPosition(0, Vector3.Lerp(Vector3.zero, new Vector3(0, 0, distance), Mathf.SmoothStep(0f, 0.9f, (time - appear - waiting) / disappear)));
        }
        else if (time >= appear + waiting + disappear)
        {
            JZLog.Log("recycle");
            // time is reset here because _Init does not reset it.
            time = 0;
            Pool.Recycle(gameObject);
        }
    }
}
