/*
 * Holds hero lists and hero server traffic as a PureMVC proxy registered under NAME. OnRegister
 * attaches one reply handler per protocol id and OnRemove detaches the same set, so the two must
 * stay paired. The evolution, advance, new-hero and buy requests use the ids their replies are
 * handled on. Handlers turn replies into notifications, EventManager events or stored state. The
 * filter methods rebuild and sort cached lists from HeroManager, and GetFilterNotOwnHeroes reads
 * the list that GetFilterCanCallHeroes last built.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class HeroProxy : Proxy
{
    public static string NAME = "HeroProxy";
	private Advance_Good_Info _advance_Good_Info;
	
	/// <summary>
	/// Values match h.queue / 10000 in the filters, so queue 20005 falls under Middle; All skips
	/// filtering.
	/// </summary>
	public enum FilterType
	{
		All = 0,
		Front = 1,
		Middle = 2,
		Back = 3,
	}
	
	/// <summary>
	/// Higher level first and, within a level, higher power first: level 10 power 500 comes before
	/// level 10 power 300, which comes before level 9.
	/// </summary>
	private static System.Comparison<HeroData> HeroComparison = delegate(HeroData a, HeroData b) {
       return a.dynamicData.level == b.dynamicData.level ? b.power.CompareTo(a.power) : b.dynamicData.level.CompareTo(a.dynamicData.level);
    };
	
	
    public HeroProxy()
        : base(NAME)
    {
    }

    List<HeroData> _heros = new List<HeroData>();
	List<HeroData> _notOwnHeros = new List<HeroData>();
	public List<HeroData> heros
	{
		get
		{
			return _heros;
		}
	}

	public List<HeroData> notOwnHeros
	{
		get
		{
			return _notOwnHeros;
		}
	}
	
	public Advance_Good_Info advance_Good_Info
	{
		get { return _advance_Good_Info; }
	}
	
    public override void OnRegister()
    {
        base.OnRegister();
		ProtocolManager.AddListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHeroCompelete);
		ProtocolManager.AddListener<PtAction<Update_BuyDown>>(64015, _OnUpdateBuyCompelete);
		ProtocolManager.AddListener<PtAction<ApplyForEvolution>>(64011, _OnEvolutionDown);
		ProtocolManager.AddListener<PtAction<Advance_Good_Info>>(64010, _OnAdvanceDown);
		
		ProtocolManager.AddListener<PtAction<Get_heroDown>>(64013, _OnGetNewHero);
    }

    public override void OnRemove()
    {
		ProtocolManager.RemoveListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHeroCompelete);
		ProtocolManager.RemoveListener<PtAction<Update_BuyDown>>(64015, _OnUpdateBuyCompelete);
		ProtocolManager.RemoveListener<PtAction<ApplyForEvolution>>(64011, _OnEvolutionDown);
		ProtocolManager.RemoveListener<PtAction<Advance_Good_Info>>(64010, _OnAdvanceDown);
		ProtocolManager.RemoveListener<PtAction<Get_heroDown>>(64013, _OnGetNewHero);
		
        base.OnRemove();
    }

    /// <summary>
    /// Sends both refresh notifications whatever the errorCode.
    /// </summary>
    void _OnUpdateHeroCompelete(int errorCode, Update_heroDown[] args = null)
    {
        SendNotification("UPDATE_HERO_CONTENT");
        SendNotification("UPDATE_SKILL_CONTENT");
    }

    void _OnUpdateBuyCompelete(int errorCode, Update_BuyDown args = null)
    {
        // args is read only when errorCode is 0.
        if (errorCode == 0)
        {
            SkillTimeManager.instance.skill.point = args.points;
            SkillTimeManager.instance.BuyTimes = args.times;
		
			SendNotification("HIDE_COIN_EXCHANGE");
        }        
    }
	
	void _OnEvolutionDown(int errorCode, ApplyForEvolution args = null)
	{
		if (errorCode == 0)
		{
			JZLog.Log("进化成功" + args.id);
			EventManager.instance.DispatchEvent (EventManager.instance, "FX_EVOLUTION", args.id);
		}
	}
	
	void _OnAdvanceDown(int errorCode, Advance_Good_Info args = null)
	{
		if (errorCode == 0)
		{
			// Kept for advance_Good_Info, so later readers see the last successful advance reply.
			this._advance_Good_Info = args;
				
			EventManager.instance.DispatchEvent (EventManager.instance, "FX_ADVANCE", args.id);
		}
	}
	
	void _OnGetNewHero(int errorCode, Get_heroDown args = null)
	{
		if (errorCode == 0)
		{
			// Only the first hero id is shown. The panels chain through callbacks: hero load, then
			// the new-hero panel, then its animation panel, then _ShareNewHero.
			int count = args.id.Length;
			
			if(count > 0)
			{
				HeroData heroData1 = HeroManager.instance.GetHeroByPetid(args.id[0]);
				
				string info = OTManager.Get("Hero_get_single_new_hero", heroData1.name);

				VersionHelper.instance.LoadHero(heroData1.tplID, delegate ()
				{
					Pool.Get("GUI_GetNewHeroPanel", Scene.Instance.uiLayer2D).GetComponent<GetNewHeroPanel>().UpdateGetNewHeroPanel(heroData1.tplID, info, delegate(){
						Pool.Get("GUI_NewHeroAnimationPanel", Scene.Instance.uiLayer2D).GetComponent<NewHeroAnimationPanel>().SetHeroInfo(heroData1.tplID,()=>
						{
							_ShareNewHero(heroData1);
						});
					});
				});
			}
		
		}
	}
	
	private void _ShareNewHero(HeroData heroData)
	{
		// Checks whether the hero's template id appears in the data_player_init table, stopping at
		// the first match.
		var guideHeroIdTPls = Resourcer.Get<GuideHeroIdTPl>("TPL", "data_player_init").tpls;

		bool ifBeginGuideHero = false;

		for (int i = 0; i < guideHeroIdTPls.Length; i++)
		{
			if (heroData.tplID == guideHeroIdTPls[i].id)
			{
				ifBeginGuideHero = true;
				break;
			}
		}
    }
	
	public List<HeroData> GetFilterCanCallHeroes(FilterType filterType)
	{
		// GetRange over the full count gives a new list, so sorting and removing below leave
		// HeroManager's own list as it is.
		_notOwnHeros = HeroManager.instance.unmercenaries.GetRange(0, HeroManager.instance.unmercenaries.Count);
		
		_notOwnHeros = HeroManager.instance.AddHeroByToturial(_notOwnHeros);

		// Heroes with the most owned goods of their template id come first.
		_notOwnHeros.Sort(delegate(HeroData a, HeroData b){
            return ItemManager.instance.GetGoodsNum(b.tplID).CompareTo(ItemManager.instance.GetGoodsNum(a.tplID));
		});
		
		List<HeroData> _callHeros = new List<HeroData>();
		
		// Iterates HeroManager's list, not the sorted copy, so _callHeros keeps HeroManager's
		// order; each callable hero is also taken out of _notOwnHeros.
		for (int i = 0; i < HeroManager.instance.unmercenaries.Count; i++)
        {
			if(ItemManager.instance.GetGoodsNum(HeroManager.instance.unmercenaries[i].tplID) >= HeroManager.instance.unmercenaries[i].birthSoulStone)
			{
				_callHeros.Add(HeroManager.instance.unmercenaries[i]);
				_notOwnHeros.Remove(HeroManager.instance.unmercenaries[i]);
			}
		}
				
		if(filterType == FilterType.All)
		{
			return _callHeros;
		}
		else
		{
			return _callHeros.FindAll(h => (h.queue / 10000) == (int)filterType);
		}
	}
	
	public List<HeroData> GetFilterHeroes(FilterType filterType)
	{
		// Rebuilt from a copy on every call; the All branch returns this same cached instance.
		_heros = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
		_heros = HeroManager.instance.SubHeroByToturial(_heros);
		_heros.Sort(HeroComparison);
				
		if(filterType == FilterType.All)
		{
			return heros;
		}
		else
		{
			return heros.FindAll(h => (h.queue / 10000) == (int)filterType);
		}
	}
	
	/// <summary>
	/// Returns the list GetFilterCanCallHeroes left behind, so call that first to get current data.
	/// </summary>
	public List<HeroData> GetFilterNotOwnHeroes(FilterType filterType)
	{
		if(filterType == FilterType.All)
		{
			return _notOwnHeros;
		}
		else
		{
			return _notOwnHeros.FindAll(h => (h.queue / 10000) == (int)filterType);
		}
	}
	
	public void HeroUpdate(int Id)
    {
		ProtocolManager.Send(64013, new Get_heroUp {id = Id});
    }
	
	public void ApplyEvolution(object heroId)
	{
		JZLog.Log("发送进化请求");
		// heroId must hold a boxed int; the unboxing cast throws otherwise.
		ProtocolManager.Send(64011, new ApplyForEvolution { id = (int)heroId });
	}
	
	public void ApplyAdvance(object heroId)
	{
		JZLog.Log("发送进阶请求");
		ProtocolManager.Send(64010, new ApplyForAdvanceUp { id = (int)heroId });
	}
	
	public void UpdateSkill(int index)
	{
		// index is zero-based for callers and sent one-based, so 0 goes out as 1.
		ProtocolManager.Send(64009, new Update_SkillUp { id = HeroMediator.currentHeroTplID, index = (byte)(index + 1) });
	}
	
	public void UpdateBuySkill()
	{
		// Sends with no body; the reply arrives on 64015 and is handled by _OnUpdateBuyCompelete.
		ProtocolManager.instance.SendMessage(64015, null);
	}
}
