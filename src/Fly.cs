/*
 * Lifts a hero by flyHeight hundredths of a unit over one second and adds a Floating component
 * with a radius of flyRadius hundredths. It lowers the hero again when the effect is removed, and
 * any attacker stays legal.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine;

public class Fly : TargetEffect
{
    public int flyHeight = 50;
    public int flyRadius = 30;
    bool hasRisen = false;
    bool isQuitting = false;

    new protected void Start()
    {
        base.Start();

        // Only the first Fly on the object takes effect; a later one destroys itself instead of
        // stacking a second rise.
        var sameEffect = new List<Fly>(GetComponents<Fly>());
        foreach (var item in sameEffect)
        {
            if (item != this)
            {
                Destroy(this);
                return;
            }
        }
        // With flyHeight 50 the hero rises 0.5 units, eased out.
        iTweenExtensions.MoveBy(gameObject, Vector3.up * flyHeight * 0.01f, 1f, 0f, EaseType.easeOutQuad);
        floating = gameObject.AddComponent<Floating>();
        floating.radius = flyRadius * 0.01f;
        hasRisen = true;
    }
    Floating floating;
    void OnDestroy()
    {
        // The descent mirrors the rise in Start with an ease-in, and it is skipped while the
        // engine is quitting.
        if (!JZWLBaseEngine.isQuitting)
        {
            Destroy(floating);
            iTweenExtensions.MoveBy(gameObject, -Vector3.up * flyHeight * 0.01f, 1f, 0f, EaseType.easeInQuad);
        }
        base.OnDestroy();
    }

    public override bool IsLegalAttacker(Hero attacker)
    {
        return true;
    }
}
