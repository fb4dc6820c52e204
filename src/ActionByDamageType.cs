/*
 * Filters actions by their Damage component. Magic actions pass only if isMagicLegal is set, and
 * physical ones only if isPhyLegal is set. Actions without a Damage component skip this test, and
 * the base energy rule still applies.
 */
using UnityEngine;

public class ActionByDamageType : ActionAIExtension
{
    public bool isMagicLegal = false;
    public bool isPhyLegal = false;

    public override bool CanExcute(HeroAction action)
    {
        bool CanDamageTypeExcute = true;
        Damage damage = action.GetComponent<Damage>();


        if (damage != null)
        {
            CanDamageTypeExcute = (damage.isMagic && isMagicLegal) || (!damage.isMagic && isPhyLegal);
        }

        return (CanDamageTypeExcute && base.CanExcute(action));
    }
}
