/*
 * Runs _Init on the first Start and on each later enable, and runs _Dispose on disable. OnDestroy
 * disposes only while enabled is set.
 */
using UnityEngine;

public abstract class Repeater : MonoBehaviour
{
    bool _isStarted;

    private void Start()
    {
        _isStarted = true;
        _Init();
    }

    private void OnEnable()
    {
        // The flag skips the first OnEnable, which Unity calls before Start, so _Init runs once at
        // startup.
        if (_isStarted)
        {
            _Init();
        }
    }

    protected virtual void _Init()
    {
    }

    protected virtual void _Dispose()
    {
    }

    private void OnDisable()
    {
        _Dispose();
    }

    private void OnDestroy()
    {
        if (enabled)
        {
            _Dispose();
        }
    }
}
