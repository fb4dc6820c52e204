/*
 * Runs a hero's super action when its energy is full, and otherwise calls Excute only when that
 * action is a Qigong; dead or null heroes are ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SuperSkillCmd : SimpleCommand
{

    public override void Execute(INotification notification)
    {
        Hero d_hero = notification.Body as Hero;
        if (d_hero != null && d_hero.state != Hero.State.Dead)
        {
            HeroAction d_action = d_hero.actions.Find(a => a.isSuperAction);
            if(d_hero.energy>=d_hero.maxEnergy)
            {
                // Resets the hero's SimpleAI time to zero before the super action runs.
                d_hero.GetComponent<SimpleAI>().time = 0f;
                d_action.Do();    
            }
            else
            {
                if (d_action is Qigong)
                {
                    (d_action as Qigong).Excute();
                }
            }    
        }
    }
}
