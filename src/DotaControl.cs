/*
 * A debug-only control panel for the fight module. Inspector booleans act as one-shot buttons:
 * Update checks them each frame, runs the matching action and clears the flag. From here a hero
 * can be inspected or recolored, a hero can be pulled from the pool into the proxy's team lists,
 * time scale and auto mode can be changed, a match can be saved to a file and replayed, and
 * simulated fights can be started. Simulate and _ResetRandomFightData both run _NextFight, which
 * can reroll opponents through RandomHero, turns myHeroes and the opponent lists into HeroData,
 * loads assets and adds DotaModule. In debug builds, the static control points to the instance
 * that is kept across scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net.Sockets;
using System.IO;
using JZWLEngine.Managers;

public class DotaControl : MonoBehaviour
{
	public DotaRandomHeroData dotaRandomHeroData;
	public List<HeroDynamicData> myHeroes;
    public List<int> heros_1_mp;

	//random
	public List<int> randomHeroesId;
	/// <summary>
	/// Passed to dotaRandomHeroData.GetRandomHeroDate for each rolled opponent. accStep adds 5, and
	/// decStep subtracts 5 only while the value is above 5, so from the default it never drops
	/// below 5.
	/// </summary>
	public int step = 5;

	//opp
	public List<HeroDynamicData> oppHeroes_1, oppHeroes_2, oppHeroes_3;

	/// <summary>
	/// When true, Simulate rerolls opponents before the first fight, and _NextFight does not apply
	/// the values in heros_1_mp to myHeroes.
	/// </summary>
	public bool startWithRandom;

	//team
	public GameObject hero;
	public bool addToMyTeam;
	public Position position;
	public bool addHeroToBattle;

	//battle
	public DotaType dotaType = DotaType.Toturial;
	public bool isAuto;
	/// <summary>
	/// isAuto is copied to the proxy only when apply is set.
	/// </summary>
	public bool apply;
	public bool accSpeed;
	public bool decSpeed;
	public bool saveDota;
	public bool replayDota;
	public bool accStep;
	public bool decStep;

	public bool resetRandomDota;

	//lookup
	public Hero lookupHero;
	public Hero.State lookupHeroState;
	public string animationName;
	public float animationSpreed;

	public int fightNum;

	public string ___________________________________ = "_________________分割线_________________";
	public Color color = Color.white;
    /// <summary>
    /// A negative value leaves the stat alone. A value of 0 or more is written to lookupHero every
    /// frame, which pins the stat.
    /// </summary>
    public int setLookupHeroHealth = -1;
    public int setLookupHeroEnergy = -1;

	public string __________________________________ = "_________________分割线_________________";

	/// <summary>
	/// Chooses the save path: true serializes the current match with fixed names and per-hero mp,
	/// false uses proxy.BuildDotaSaveData.
	/// </summary>
	public bool buildForToturial;

	public string _________________________________ = "_________________分割线_________________";

	public string ________________________________ = "_________________分割线__________________";

	/// <summary>
	/// Slot index into the scene's myPositions or oppPositions when a hero is spawned, so Pos_4
	/// needs at least five slots.
	/// </summary>
	public enum Position
	{
		Pos_0,
		Pos_1,
		Pos_2,
		Pos_3,
		Pos_4
	}

	DotaProxy proxy
	{
		get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; }
	}

	DotaMediator mediator
	{
		get { return Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator; }
	}

	static DotaControl _control;

	public static DotaControl control
	{
		get { return _control;}
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		// In non-debug builds the object destroys itself, so control stays null and none of this
		// panel runs.
		if (Debug.isDebugBuild)
		{
			_control = this;
			DontDestroyOnLoad(this);

			// Seeds the fight counter from today's entries in the fight log, so RandomHero
			// continues the count.
			fightNum = _GetTodayFightTestNum();
			
		}
		else
			Destroy(gameObject);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		//lookup
		if (lookupHero != null)
		{
			if (setLookupHeroHealth >= 0)
				lookupHero.health = setLookupHeroHealth;
			if(setLookupHeroEnergy >= 0)
				lookupHero.energy = setLookupHeroEnergy;

			lookupHeroState = lookupHero.state;

			// The color is reapplied every frame, so the tint holds while lookupHero is set.
			lookupHero.mAnimation.skeleton.R = color.r;
			lookupHero.mAnimation.skeleton.G = color.g;
			lookupHero.mAnimation.skeleton.B = color.b;
			lookupHero.mAnimation.skeleton.A = color.a;

			// These fields mirror the animation back into the inspector; they are overwritten each
			// frame, so editing them has no effect.
			animationSpreed = lookupHero.mAnimation.timeScale;
			animationName = lookupHero.mAnimation.AnimationName;
		}

		//heros
		if (addHeroToBattle)
		{
			// Each toggle is cleared when it is handled, so one press acts once.
			addHeroToBattle = false;

			HeroDynamicData data;
			HeroData hd;
			GameObject heroGo = null;

			if (hero != null)
			{
                if (this.addToMyTeam)
                {
                    // The GameObject's name must parse as an integer template id, or int.Parse
                    // throws. Assigning hd.dynamicData runs HeroData's stat recompute before the
                    // clone joins proxy.myHeroes.
                    data = new HeroDynamicData
                    {
                        ownerID = PlayerManager.me.playerId,
                        tplID = int.Parse(this.hero.name),
                    };
                    hd = HeroManager.instance.GetHeroDataClone(data.tplID);
                    hd.dynamicData = data;
                    this.proxy.myHeroes.Add(hd);

                    heroGo = global::Pool.Get(this.hero.name, "HERO");

                    heroGo.transform.position = mediator.scene.myPositions[(int)position].position;
                }
                else
                {
                    // Opponents get ownerID 0 and are turned to face the other way before they are
                    // placed.
                    data = new HeroDynamicData
                    {
                        ownerID = 0,
                        tplID = int.Parse(this.hero.name),
                    };
                    hd = HeroManager.instance.GetHeroDataClone(data.tplID);
                    hd.dynamicData = data;
                    this.proxy.currentOppHeroes.Add(hd);

                    heroGo = global::Pool.Get(this.hero.name, "HERO");
                    heroGo.GetComponent<Hero>().TurnFace(false);

                    heroGo.transform.position = mediator.scene.oppPositions[(int)position].position;
                }
			}
		}

		//control
		if (apply)
		{
			proxy.isAuto = isAuto;
			apply = false;
		}

		if (accSpeed)
		{
			// Doubles on each press (1 → 2 → 4). decSpeed halves, so one press of each restores
			// the previous scale.
			Time.timeScale *= 2;
			accSpeed = false;
		}

		if (decSpeed)
		{
			Time.timeScale *= 0.5f;
			decSpeed = false;
		}

		if (saveDota)
		{
			if (buildForToturial)
			{
				var d = mediator.match.GetMatchData();

				d.atkerName = "team1";
				d.dfserName = "team2";
				d.bgs = new string[]{"3001"};
				d.type = 99;

				// One MatchHeroOther is made per entry of myHeroes, taking mp from heros_1_mp at
				// the same index, so heros_1_mp must be at least as long as myHeroes.
				d.other = new MatchHeroOther[myHeroes.Count];

				for (int i = 0; i < myHeroes.Count; ++i)
				{
					d.other[i] = new MatchHeroOther()
					{
						mp = heros_1_mp[i],
						id = myHeroes[i].id
					};
				}
				
				var buffer = new ByteBuffer();
				PackageConverter.ObjectToPackage(d, buffer);
				buffer.position = 0;

				_saveData = buffer.ToByteArray();
			}
			else
			{
				_saveData = proxy.BuildDotaSaveData();
			}

			// Both save branches write to the same file that _Replay reads back.
			var path = Application.dataPath + "/Resources/OTHER/learn_fight_toturial.txt";
			JZLog.Log("Save Data path " + path);
			TextUtil.Write(path, _saveData);

			JZLog.Log(_saveData.Length);

			saveDota = false;
		}

		if (replayDota)
		{
			replayDota = false;

			// Stopping by name before starting leaves only one pending replay. This works because
			// _Replay is also started by its string name.
			StopCoroutine("_Replay");

			StartCoroutine("_Replay");

		}
		
		if (accStep)
		{
			accStep = false;
			this.step += 5;
		}

		if(decStep)
		{
			decStep = false;
			// The floor is 5: from 10, one press gives 5, and another press leaves it at 5.
			if(this.step > 5)
				this.step -= 5;
		}

		if (resetRandomDota)
		{
			resetRandomDota = false;

			_ResetRandomFightData();
		}
	}

	IEnumerator _Replay()
	{
        // WaitForSeconds counts scaled time, so accSpeed shortens this delay.
        yield return new WaitForSeconds(5f);

        // Any running fight is torn down, UI first, and one frame passes before the saved bytes
        // are read.
        if (ModuleManager.instance.ExistAdditionalModule(typeof (DotaModule)))
        {
            Facade.Instance.SendNotification("DOTA_CLEAR_UI");
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        } 
		yield return null;
		var path = Application.dataPath + "/Resources/OTHER/learn_fight_toturial.txt";

        _saveData = TextUtil.Read(path);

        MutualDotaData data;
        data = DotaProxy.BuildReplayMutualDotaData(this._saveData, true);
        data.isSimulation = true;

        // DotaModule is added only inside the callback passed to LoadFlightHero.
        VersionHelper.instance.LoadFlightHero(data, delegate()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        });
	}

	/// <summary>
	/// The last saved or loaded match bytes, shared by the save toggle and _Replay.
	/// </summary>
	private byte[] _saveData;

	/// <summary>
	/// Randoms the hero.
	/// </summary>
	public void RandomHero()
	{
		// Each roll counts as a fight and appends one log line, which _GetTodayFightTestNum counts
		// on later runs.
		fightNum++;

		//random team
		List<int> lst;

        // With five or fewer ids the configured list is used as it is, so the sort below reorders
        // randomHeroesId itself. Larger pools are sampled through GetRandomHeroIdList.
        if (randomHeroesId.Count <= 5)
        {
            lst = randomHeroesId;
        }
        else
        {
            lst = dotaRandomHeroData.GetRandomHeroIdList(randomHeroesId);
        }
		
        // Sorts ascending by each template's queue value; ids with queues 30 and 10 end up with
        // the 10 first. Each comparison clones two templates.
        lst.Sort(delegate(int a, int b)
        {
            int aTplID = HeroManager.instance.GetHeroDataClone(a).queue;
            int bTplID = HeroManager.instance.GetHeroDataClone(b).queue;

            if (aTplID > bTplID) return 1;
            else if (aTplID == bTplID)return 0;
            else 
            {
                return -1;
            }
        });

		// All three opponent lists are cleared, but only oppHeroes_1 is refilled, with one entry
		// per chosen id.
		oppHeroes_1.Clear();
		oppHeroes_2.Clear();
		oppHeroes_3.Clear();
		for (int i = 0, len = lst.Count; i < len; ++i)
		{
            HeroDynamicData dd = dotaRandomHeroData.GetRandomHeroDate(step);
            dd.tplID = lst[i];
            oppHeroes_1.Add(dd);
        }
        


		string path = Application.dataPath + "/Resources/Other" + "/" + "FightLog.txt";
		// Fields are separated by '#': the timestamp, the literal Fight, then free text. The
		// reader needs at least three fields with Fight second.
		string content = DateTime.Now.ToString() + "#" + "Fight" + "#" + "测试测试测试";
		content += "\n";
		Tracer.Trace(path, content);
	}

	/// <summary>
	/// 获取当天已进行的fight次数
	/// </summary>
	/// <returns>The today fight test number.</returns>
	private int _GetTodayFightTestNum()
	{
		string path = Application.dataPath + "/Resources/Other" + "/" + "FightLog.txt";
		// A missing log yields 0.
		if (File.Exists(path))
		{
			int num = 0;
			// Today's date is the part of DateTime.Now.ToString() before the first space, the same
			// formatting the writer uses, so matches depend on the current culture staying the
			// same.
			string today = DateTime.Now.ToString().Split(' ')[0];
			string[] strs = File.ReadAllLines(path);
			foreach (string line in strs)
			{
				var tmp = TextUtil.EncryptDecryptStr(line, 0);
				string[] strArr = tmp.Split('#');

				if (strArr[0].StartsWith(today) && strArr.Length > 2 && strArr[1].Equals ("Fight"))
				{
					num++;
				}
			}
			return num;
		}
		else
			return 0;
	}

	public void Simulate()
	{
		// First fight: no delay or teardown, and opponents are rerolled only if startWithRandom is
		// set.
		StartCoroutine(_NextFight(true));
	}

	private void _ResetRandomFightData()
	{
		// Later fights: wait, tear down the current module, then always reroll.
		StartCoroutine(_NextFight(false));
	}
	
	private IEnumerator _NextFight(bool isFirst)
	{

		if (!isFirst)
		{
			yield return new WaitForSeconds(5f);
        
            Facade.Instance.SendNotification("DOTA_CLEAR_UI");
			
			ModuleManager.instance.RemoveAdditionalModule(typeof (DotaModule));
			
			yield return null;

			RandomHero ();

		}
		else if(this.startWithRandom)
			RandomHero ();

        MutualDotaData data;
        data = new MutualDotaData()
        {
            playerName1 = "team1",
            playerName2 = "team2",
            isSimulation = true,
            bgs = new string[2] { "3015", "3002" },
            type = dotaType,
            rewards = new List<MutualDotaData.DotaReward>(),
        };
        int index = 0;
        // Each entry of myHeroes becomes a template clone with its dynamic data attached, and that
        // assignment triggers HeroData's stat recompute.
        data.dotaMyData = myHeroes.ConvertAll<HeroData>((d) =>
        {
            HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);             
            hd.dynamicData = d;
            // index follows the order of myHeroes, so heros_1_mp needs an entry for each hero when
            // it is used. The values are read through the static control, which is this instance
            // in debug builds.
            if (this.startWithRandom == false && this.heros_1_mp.Count > 0)
            {
                d.other = new HeroDynamicData.OtherDotaData()
                {
                    mp = control.heros_1_mp[index]
                };
                index++;
            }
            
            // Each built equip entry goes into the clone's equips at its positionIndex, so that
            // slot must exist.
            d.BuildEquipDynamicData(hd).ForEach(de =>
            {
                hd.equips[de.positionIndex].dynamicData = de;
            });

            d.ownerID = PlayerManager.me.playerId;

            return hd;
        });

        // Each non-empty opponent list adds one inner list, so dotaOppData holds zero to three
        // groups, in list order.
        data.dotaOppData = new List<List<HeroData>>();

        if (oppHeroes_1.Count > 0)
        {
            data.dotaOppData.Add(control.oppHeroes_1.ConvertAll<HeroData>((d) =>
            {
                HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;

                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });

                return hd;
            }));
        }
        if (oppHeroes_2.Count > 0)
        {
            data.dotaOppData.Add(control.oppHeroes_2.ConvertAll<HeroData>((d) =>
            {
                HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;

                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });

                return hd;
            }));
        }
        if (oppHeroes_3.Count > 0)
        {
            data.dotaOppData.Add(oppHeroes_3.ConvertAll<HeroData>((d) =>
            {
                HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;

                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });

                return hd;
            }));
        }


        VersionHelper.instance.LoadFlightHero(data, delegate()
        {
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        });
	}
}
