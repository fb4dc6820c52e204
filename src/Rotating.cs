/*
 * Spins each listed transform about its axis at rotationSpeed degrees per second, while the effect
 * is bound and not paused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RotatingGroup
{
    public Transform mTrans;
    public Vector3 rotationAxis = Vector3.up;
    public float rotationSpeed = 1f;
}

public class Rotating : MoveEffect {


    public List<RotatingGroup> group;

    protected override void _OnUpdate()
    {
        group.ForEach(g =>
        {
            g.mTrans.Rotate(g.rotationAxis, g.rotationSpeed * Time.deltaTime);
        });
    }
}
