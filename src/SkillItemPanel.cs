/*
 * Lists the four skill rows of one hero and shows the player's skill points with a refill
 * countdown. A coroutine polls SkillTimeManager every half second and compares the points with the
 * VIP-level cap from the template table. Updatetent remembers the hero id, works out which skills
 * are unlocked from the hero's grade and pushes each skill into its SkillInfo row. A player update
 * event redraws the rows for the remembered hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JZWLEngine.Managers;

public class SkillItemPanel : Panel 
{
	public PhalanxTeam phalanx;
	public UILabel ableAdd;
	public UILabel surplusTime;
	/// <summary>
	/// Read by each SkillInfo row before an upgrade is allowed.
	/// </summary>
	public int point ;
	public int difftime ;
	private int heroid = 0;


	public HeroProxy proxy
	{
		get
		{
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
		}
	}


	protected override void _Init()
	{  
		heroid = 0;
		GetComponent<TweenAlpha>().ResetToBeginning();
		GetComponent<TweenPosition>().ResetToBeginning ();
		GetComponent<TweenPosition>().PlayForward ();
		GetComponent<TweenAlpha>().PlayForward();
		// The polling loop never ends by itself; it stops when this component's coroutines stop.
		this.StartCoroutine(Surpuls());
        EventManager.AddListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnPlayerInfoUpdate);
	}

	internal void UpdatePoint()
	{
        point = SkillTimeManager.instance.skill.point;
	}

	IEnumerator Surpuls()
	{
		while (true)
		{
            difftime = SkillTimeManager.instance.GetTime();
            point = SkillTimeManager.instance.skillPoint;
			ableAdd.text = point.ToString();
            // At the VIP cap the timer is zeroed and marked full. Otherwise the seconds are
            // formatted by TimeSpan, so 90 shows as "00:01:30".
            if (point == TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots)
            {
                difftime = 0;
                surplusTime.text = OTManager.Get("Hero_skill_point_full");
            }
            else
				surplusTime.text = TimeSpan.FromSeconds(difftime).ToString();

            if (point < TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots)
            {
                // With exactly one point the rows are redrawn for the current hero, updating their
                // add buttons.
                if (point == 1)
                {
                    Updatetent(heroid);
                }
                if (difftime <= 0)
                {
                    difftime = TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots;
                }
            }
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Updatetent(int id)
	{
		heroid = id;
		HeroData data = HeroManager.instance.GetHeroByPetid(id);
		if (data != null)
		{ 
			phalanx.Reset(4,1,4);
			bool isOpen = false;
			// Slots unlock at grade 0, 1, 3 and 6. Grade 2, for example, opens slots 0 and 1 and
			// leaves slots 2 and 3 locked.
			for (int i = 0; i < 4; i++)
			{
				if (i == 0 && data.dynamicData.gradeIndex >= 0)
				{
					isOpen = true;
				}
				if (i == 1 && data.dynamicData.gradeIndex >= 1)
				{
					isOpen = true;
				}
				if (i == 2 && data.dynamicData.gradeIndex >= 3)
				{
					isOpen = true;
				}
				if (i == 3 && data.dynamicData.gradeIndex >= 6)
				{
					isOpen = true;
				}
				phalanx.items[i].GetComponent<SkillInfo>().UpdateItem(data.skills[i], data, isOpen, i);
                // Reset for each slot so that one slot's unlock does not carry into the next.
                isOpen = false;
			}
		}
	}
	

	protected override void _Dispose()
	{
		heroid = 0;
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnPlayerInfoUpdate);
	}

	void _OnPlayerInfoUpdate()
	{
        // Zero means no hero has been shown yet, so there is nothing to redraw.
        if (heroid != 0)
        {
            Updatetent(heroid);
        }
	}

}
