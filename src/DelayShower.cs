/*
 * Activates each configured child object once its delay has passed, then enables the
 * ParticleRecycler after all of them have started. _Init deactivates every child and resets the
 * clock, and the recycler stays disabled until the last child is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// dietime
/// </summary>
[RequireComponent(typeof(ParticleRecycler))]
public class DelayShower : MoveEffect
{
    [Serializable]
    public class Delayer
    {
        public GameObject go;
        public float delay = .5f;
    }

    public List<Delayer> delayers;

    int _startCount;
    float _time;

    ParticleRecycler _recycler;

    void Awake()
    {
        _recycler = GetComponent<ParticleRecycler>();
        _recycler.enabled = false;
    }

    protected override void _Init()
    {
        _time = 0f;
        _startCount = 0;
        _recycler.enabled = false;
        delayers.ForEach(delegate(Delayer d)
        {
            d.go.SetActive(false);
        });

    }
    protected override void _OnUpdate()
    {
        _time += Time.deltaTime;
        if (_startCount < delayers.Count)
        {
            delayers.ForEach(delegate(Delayer d)
            {
                // The activeSelf check counts each child once, and _startCount reaching Count ends
                // the scan.
                if (_time > d.delay && !d.go.activeSelf)
                {
                    d.go.SetActive(true);
                    _startCount++;
                }
            });
        }
        else if (_recycler.enabled == false)
        {
            _recycler.enabled = true;
        }

    }
}
