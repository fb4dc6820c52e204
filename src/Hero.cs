/*
 * Defines the abstract battle unit that every hero component derives from. It keeps a static
 * registry of live heroes, computes combat stats from base data plus equipment, then runs them
 * through effect components and global property effects. Health, energy and state changes go
 * through guarded setters that clamp values, apply state effects and raise per-hero and static
 * events. Death runs as a coroutine that plays effects, can be cancelled by resurrection, and
 * fades the body out. Start must run with baseData already assigned, and the shared DotaProxy and
 * DotaMediator are looked up in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;

[RequireComponent(typeof(AudioSource))]
public abstract class Hero : MonoBehaviour {
	/// <summary>
	/// Registry of every hero that has run Awake; entries are removed in OnDestroy, so static
	/// queries such as IsMyHeroAlive, GetNearOpp and NumberOf only see heroes still in the scene.
	/// </summary>
	public static List<Hero> allHeros = new List<Hero> ();
	/// <summary>
	/// Multiplier applied to boss heroes by ResetScale and ScaleTo.
	/// </summary>
	public const float mBossScale = 1.3f;
	public const string bossFX = "BossFX";
	public const string ANIMATION_SUFFIX = "_animation";
	public enum State {
		None = -1, Idle = 0, Disabled, Ready, InAction, Dead, Exiled, Victory
	}
	public enum Type {
		None = -1, Strength = 1, Intelligence = 2, Agility = 3
	}

	public delegate void HeroDataEventHandler (Hero hero);
	public event HeroDataEventHandler spawned;
	public event HeroDataEventHandler dataInited;
		
	public delegate void HeroEventHandler ();
	public event HeroEventHandler stateChange;
	public static event HeroEventHandler anyStateChange;
	public event HeroEventHandler subStateChange;
	public static event HeroEventHandler anySubStateChange;
	public event HeroEventHandler healthChange;
	public event HeroEventHandler energyChange;
	public event HeroEventHandler effectChange;
	public static event HeroEventHandler anyDie;
	public event HeroEventHandler die;
	public static event HeroEventHandler anyRevive;
	public event HeroEventHandler revive;

	public int grade {
		get {
			return dynamicData.grade;
		}
	}
	public virtual int baseStrength {
		get {
			return baseData.strength;
		}
	}
	public virtual int baseAgility {
		get {
			return baseData.agility;
		}
	}
	public virtual int baseIntelligence {
		get {
			return baseData.intelligence;
		}
	}
	public virtual int maxEnergy {
		get {
			return _maxEnergy;
		}
	}
	public virtual int baseAttack {
		get {
			return _attack;
		}
	}
	public virtual int baseMagic {
		get {
			return _magic;
		}
	}
	public virtual int baseDefense {
		get {
			return _defense;
		}
	}
	public virtual int baseAntiMagic {
		get {
			return _antiMagic;
		}
	}
	public virtual int basePhyCrit {
		get {
			return _phyCrit;
		}
	}
	public virtual int baseMagicCrit {
		get {
			return _magicCrit;
		}
	}
	public virtual int baseHpSpeed {
		get {
			return _hpSpeed;
		}
	}
	public virtual int baseMpSpeed {
		get {
			return _mpSpeed;
		}
	}
	public virtual int basePhyPen {
		get {
			return _phyPen;
		}
	}
	public virtual int baseMagicPen {
		get {
			return _magicPen;
		}
	}
	public virtual int baseVampire {
		get {
			return _vampire;
		}
	}
	public virtual int baseCure {
		get {
			return _cure;
		}
	}
	public virtual int baseDodge {
		get {
			return _dodge;
		}
	}
	public virtual int energyCostDec {
		get {
			return _energyCostDec;
		}
	}
	public virtual int attackDistance {
		get {
			return _attackDistance;
		}
	}
	public virtual int baseAttackSpeed {
		get {
			return _attackSpeed;
		}
	}
	public virtual int baseMoveSpeed {
		get {
			return _moveSpeed;
		}
	}
	public virtual int superActionDistance {
		get {
			return _superActionDistance;
		}
	}
	public int randomIndex {
		get {
			return _randomIndex;
		}
		set {
			_randomIndex = value;
		}
	}
	
	/// <summary>
	/// Uses the real team, so a Persuaded hero still counts for its original side. Only Dead heroes
	/// are excluded, so Exiled heroes still count as alive.
	/// </summary>
	public static bool IsMyHeroAlive {
		get {
			return allHeros.Exists ((Hero h) => {
				return h.isRealMine && (h.state != State.Dead);
			});
		}
	}
	public static bool IsOppHeroAlive {
		get {
			return allHeros.Exists ((Hero h) => {
				return (!h.isRealMine) && (h.state != State.Dead);
			});
		}
	}
	/// <summary>
	/// True only for bosses whose running super action has been force-quit.
	/// </summary>
	public bool isSuperActionBeStop {
		get { return actions.Exists(a => a.isRunning && a.isSuperAction && a.forceQuit) && isBoss; }
	}
	public bool isMyHeroAlive {
		get {
			return IsMyHeroAlive;
		}
	}
	public bool isOppHeroAlive {
		get {
			return IsOppHeroAlive;
		}
	}
	/// <summary>
	/// Matches exact runtime types only, so a subclass of a listed effect type does not count.
	/// </summary>
	public bool ExistStateEffect (params System.Type[] types) {
		var all = GetComponents<StateEffect> ();
		foreach (var cur in all) {
			foreach (var sType in types) {
				if (cur.GetType () == sType)		return true;
			}
		}
		return false;
	}
	/// <summary>
	/// The checks run cheapest-first. The gap is the horizontal distance scaled by 100 and compared
	/// with superActionDistance plus 20%. For example, with superActionDistance 100 the x gap must
	/// be under 1.2 world units, since 1.2 * 100 = 120.
	/// </summary>
	public bool CanDoSuperAction () {
		if (dotaProxy.isCurrentOrderOver)	return false;
		if (state == State.Dead)			return false;
		if (state == State.Disabled)		return false;
		if (state == State.Exiled)			return false;
		if (ExistStateEffect (typeof(Silenced)))					return false;
		
		if (GetComponent<Unreachable>())			return false;
		if (energy < maxEnergy)						return false;
		var opp = GetNearOpp ();
		if (opp == null)							return false;
		var actionDis = Mathf.Abs (transform.position.x - opp.transform.position.x) * 100;
		var inDistance = actionDis < superActionDistance * 1.2f;
		if (!inDistance)							return false;
		return true;
	}
	/// <summary>
	/// Template id that switches GetNearOpp from horizontal-only distance to full 3D distance.
	/// </summary>
	private int heroCalcSpaceDistance = 10043;
	/// <summary>
	/// Picks the closest living, non-exiled hero whose real team differs from this hero's effective
	/// team, so a Persuaded hero targets its own original side. Distance is |dx| for most heroes
	/// and Vector3.Distance for the template held in heroCalcSpaceDistance. Returns null when no
	/// candidate exists.
	/// </summary>
	public Hero GetNearOpp () {
		Hero nearOpp = null;
		var nearOppDistance = float.MaxValue;
		allHeros.ForEach ((Hero h) => {
			if(h.realTeamID != teamID && h != this && h.state != State.Dead && h.state != State.Exiled && this.baseData.tplID != heroCalcSpaceDistance) {
				var dis = Mathf.Abs (h.transform.position.x - transform.position.x);
				if(nearOppDistance > dis) {
					nearOpp = h;
					nearOppDistance = dis;
				}
			}else if(h.realTeamID != teamID && h != this && h.state != State.Dead && h.state != State.Exiled && this.baseData.tplID == heroCalcSpaceDistance){
				var dis = Vector3.Distance(h.transform.position, this.transform.position);
				if(nearOppDistance > dis){
					nearOpp = h;
					nearOppDistance = dis;
				}
			}
		});
		return nearOpp;
	}

	private void _SubStateChangeEvent () {
		if (subStateChange != null)		subStateChange ();
		if (anySubStateChange != null)	anySubStateChange ();
	}
	private bool _isFuneraling = false;
	public bool isFuneraling {
		get { return _isFuneraling; }
	}
	/// <summary>
	/// Starts as None so the first assignment always differs and reaches _SetState.
	/// </summary>
	protected State _state = State.None;
	public virtual State state {
		get {
			return _state;
		}
		set {
			SetState (value, false, false);
		}
	}
	/// <summary>
	/// force with ignoreSameVaule calls _SetState even for the current value; force alone applies
	/// it only when it differs. The non-forced path first runs GetChangedState, which lets
	/// StateEffects rewrite the value and pins Dead. Only a forced call can move a hero out of
	/// Dead.
	/// </summary>
	public void SetState (State value, bool force, bool ignoreSameVaule = false) {
		if (force) {
			if (ignoreSameVaule) {
				_SetState (value);
			} else {
				if (_state != value) {
					_SetState (value);
				}
			}
		} else {
			var mValue = GetChangedState (value);
			if (_state != mValue) {
				_SetState (mValue);
			}
		}
	}

	public virtual Type type {
		get {
			return Type.None;
		}
	}

	/// <summary>
	/// A Persuaded effect swaps the hero to the other side relative to the local player; realTeamID
	/// keeps the unmodified team.
	/// </summary>
	public int teamID {
		get {
			if (ExistStateEffect (typeof(Persuaded))) {
				if (isRealMine)		return dotaProxy.oppTeamID;
				return dotaProxy.myTeamID;
			}
			return realTeamID;
		}
	}
	/// <summary>
	/// Falls back to team 0 with a log when dynamicData is missing.
	/// </summary>
	public int realTeamID {
		get {
			if (dynamicData != null) 
				return dynamicData.other.teamID;
			else {
				JZLog.Log("realTeamID.dynamicData is null");
				return 0;
			}
		}
	}

	public bool isMine {
		get {
			return teamID == dotaProxy.myTeamID;
		}
	}

	public bool isRealMine {
		get {
			return realTeamID == dotaProxy.myTeamID;
		}
	}

	public bool isFacingRight = true;
	public bool isLoopVictory = true;
	
	public Vector3 FXPosition {
		get {
			return center.position;
		}
	}
	public Vector3 TopFXPosition {
		get {
			return top.position;
		}
	}
	public Vector3 BottomFXPosition {
		get {
			return transform.position;
		}
	}
	
	/// <summary>
	/// Passes the value first through each HeroPropertyEffect on this object, in component order,
	/// then through every global effect registered for the property. Rate properties are queried
	/// with a starting value of 0, so the result is the combined modifier.
	/// </summary>
	private int _PropertyChange (HeroProperty property, int value) {
		var effects = GetComponents<HeroPropertyEffect> ();
		foreach (var effect in effects) {
			value = effect.Change (property, value);
		}
		if(AllHeroPropertyEffect.allEffects.ContainsKey(property)){
			foreach(var eff in AllHeroPropertyEffect.allEffects[property]){
				value = eff.Change(property,value,this);
			}
		}
		return value;
	}
	
	private float _PropertyChange (HeroProperty property, float value) {
		var effects = GetComponents<HeroPropertyEffect> ();
		foreach (var effect in effects) {
			value = effect.Change (property, value);
		}
		if(AllHeroPropertyEffect.allEffects.ContainsKey(property)){
			foreach(var eff in AllHeroPropertyEffect.allEffects[property]){
				value = eff.Change(property,value,this);
			}
		}
		return value;
	}
	/// <summary>
	/// Each derived stat is its base value after modifiers, floored at 0; hitRate is the one
	/// without a floor.
	/// </summary>
	public int attack {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.Attack, baseAttack));
		}
	}
	public int defense {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.Defense, baseDefense));
		}
	}
	public int magic {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.Magic, baseMagic));
		}
	}
	public int antiMagic {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.AntiMagic, baseAntiMagic));
		}
	}
	public int phyCrit {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.PhyCrit, basePhyCrit));
		}
	}
	public int hitRate {
		get {
			return _PropertyChange (HeroProperty.HitRate, 0);
		}
	}
	public int vampire {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.Vampire, baseVampire));
		}
	}
	public int magicCrit {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.MagicCrit, baseMagicCrit));
		}
	}
	public int hpSpeed {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.HealthSpeed, baseHpSpeed));
		}
	}
	public int mpSpeed {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.EnergySpeed, baseMpSpeed));
		}
	}
	public int phyPen {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.PhyPen, basePhyPen));
		}
	}
	public int magicPen {
		get {
			return Mathf.Max (0, _PropertyChange (HeroProperty.MagicPen, baseMagicPen));
		}
	}
	public int dodge {
		get {
			// The dodge rate is added as whole points after integer division by 100. For example,
			// baseDodge 10 with a rate total of 250 gives 10 + 2 = 12 before the Dodge modifiers
			// run.
			var baseDodgeNum = baseDodge + _PropertyChange (HeroProperty.DodgeRate, 0) / 100;
			return Mathf.Max (0, _PropertyChange (HeroProperty.Dodge, baseDodgeNum));
		}
	}
	
	/// <summary>
	/// The ex attributes are only the bonus part: the base value times the rate percentage, plus
	/// flat modifiers. For example, strength 200 at rate 15 gives 200 * 15 / 100 = 30.
	/// </summary>
	public int strengthex {
		get {
			var base_strengthex = baseStrength * _PropertyChange (HeroProperty.StrengthRate, 0) / 100;
			return _PropertyChange (HeroProperty.Strength, base_strengthex);
		}
	}
	public int intelligenceex {
		get {
			var base_intelligenceex = baseIntelligence * _PropertyChange (HeroProperty.IntelligenceRate, 0) / 100;
			return _PropertyChange (HeroProperty.Intelligence, base_intelligenceex);
		}
	}
	public int agilityex {
		get {
			var base_agilityex = baseAgility * _PropertyChange (HeroProperty.AgilityRate, 0) / 100;
			return _PropertyChange (HeroProperty.Agility, base_agilityex);
		}
	}
	
	/// <summary>
	/// The rate is in ten-thousandths and uses integer math: a base of 1000 with rate 2500 gives
	/// 1000 * 12500 / 10000 = 1250, and then the flat MaxHealth modifiers apply.
	/// </summary>
	public virtual int maxHealth {
		get {
			var mH = _maxHealth * (10000 + _PropertyChange (HeroProperty.MaxHealthRate, 0)) / 10000;
			return Mathf.Max (0, _PropertyChange (HeroProperty.MaxHealth, mH));
		}
	}
	public int cure {
		get {
			var cH = baseCure * (10000 + _PropertyChange (HeroProperty.CureRate, 0)) / 10000;
			return Mathf.Max (0, _PropertyChange (HeroProperty.Cure, cH));
		}
	}
	/// <summary>
	/// When isSuperMove is set, the modified speed is multiplied by superMoveCoefficient; for
	/// example, 300 becomes 420 at the default 1.4.
	/// </summary>
	public float moveSpeed {
		get {
			var mSp = baseMoveSpeed * (10000 + _PropertyChange (HeroProperty.MoveSpeedRate, 0)) / 10000f;
			var mS = Mathf.Max (0, _PropertyChange (HeroProperty.MoveSpeed, mSp));
			return isSuperMove ? mS * superMoveCoefficient : mS;
		}
	}
	/// <summary>
	/// Uses the same modified speed as moveSpeed but always applies walkOutCoefficient instead of
	/// the super-move factor.
	/// </summary>
	public float moveOutSpeed {
		get {
			var mSp = baseMoveSpeed * (10000 + _PropertyChange (HeroProperty.MoveSpeedRate, 0)) / 10000f;
			return Mathf.Max (0, _PropertyChange (HeroProperty.MoveSpeed, mSp)) * walkOutCoefficient;
		}
	}
	public float attackSpeed {
		get {
			var aS = baseAttackSpeed * (10000 + _PropertyChange (HeroProperty.AttackSpeedRate, 0)) / 10000f;
			return Mathf.Max (0, _PropertyChange (HeroProperty.AttackSpeed, aS));
		}
	}
	[NonSerialized]
	public int hurtOther = 0;
		
	/// <summary>
	/// Animation playback rates: a moveSpeed of 300 and an attackSpeed of 100 each play at 1x.
	/// </summary>
	public float moveTimeScale {
		get {
			return moveSpeed / 300f;
		}
	}
	public float attackTimeScale {
		get {
			return attackSpeed / 100f;
		}
	}
	public float moveOutScale {
		get {
			return moveOutSpeed / 300f;
		}
	}
	
	/// <summary>
	/// Raw stats that Start fills from baseData plus equipment sums; the getters above layer
	/// modifiers on top of them.
	/// </summary>
	protected int _maxHealth = 50, _maxEnergy = 1;
	protected int _attack, _magic, _defense, _antiMagic, _phyCrit, _magicCrit;
	protected int _hpSpeed, _mpSpeed;
	protected int _phyPen, _magicPen;
	protected int _vampire, _cure, _dodge;
	protected int _energyCostDec;
	protected int _attackDistance;
	protected int _attackSpeed;
	protected int _moveSpeed;
	/// <summary>
	/// Default used until Start copies baseSuperActionDistance from the data.
	/// </summary>
	protected int _superActionDistance = 100;
	public bool isTurnStart = false;
		
	public GameObject hurtFX;
	public Transform unitHUDAnchor;

	public Transform top;
	public Transform center;

	protected int _health, _energy;
	public GameObject deathFX;
	public List<HeroAction> actions;

	/// <summary>
	/// Lazily filled by unlockActions.
	/// </summary>
	private List<HeroAction> _unlockActions = null;
	[NonSerialized]
	public bool isSuperMove = true;
	[NonSerialized]
	public float superMoveCoefficient = 1.4f;
	[NonSerialized]
	public float walkOutCoefficient = 1.7f;
	public AudioClip hurtSFX;
	public AudioClip dieSFX;

	public SkeletonAnimation mAnimation;
		
	[NonSerialized]
	public HeroData baseData;
		
	private DotaProxy _dotaProxy;
	private DotaMediator _dotaMediator;
		
	private int _randomIndex;
	private int _queue;
	private ActionAI _actionAI;
	private GameObject _bossFX;

	/// <summary>
	/// Writes that don't change the value are ignored; otherwise they go through _SetHealth without
	/// force, so a dead hero's health stays fixed.
	/// </summary>
	public int health {
		get {
			return _health;
		}
		set {
			if (_health != value) {
				_SetHealth (value, false);
			}
		}
	}
	public int energy {
		get {
			return _energy;
		}
		set {
			if (_energy != value) {
				_SetEnergy (value);
			}
		}
	}
	/// <summary>
	/// First running action that has not been force-quit, or null.
	/// </summary>
	public HeroAction mAction {
		get {
			return actions.Find(a=>a.isRunning && !a.forceQuit);
		}
	}
	/// <summary>
	/// Built once on first read from actions whose lowestGrade is at most the current grade. Later
	/// grade changes are not picked up.
	/// </summary>
	public List<HeroAction> unlockActions {
		get {
			if (_unlockActions == null) {
				_unlockActions = actions.FindAll ((a) => {
					return a.lowestGrade <= this.grade;
				});
			}
			return _unlockActions;
		}
	}
	public HeroDynamicData dynamicData {
		get {
			return baseData.dynamicData;
		}
	}
	public bool isBoss {
		get {
			return dynamicData.isBoss;
		}
	}
	public DotaProxy dotaProxy {
		get {
			return _dotaProxy;
		}
	}
	public DotaMediator dotaMediator {
		get {
			return _dotaMediator;
		}
	}
	/// <summary>
	/// Looks up this hero's per-battle entry in the proxy by its dynamic id.
	/// </summary>
	public HeroDotaDynamicData heroDotaDynamicData {
		get {
			return dotaProxy.heroDotaDynamicData [dynamicData.id];
		}
	}
	public int queue {
		get { return _queue; }
	}
	
	/// <summary>
	/// The ActionAI component lookup is cached after the first non-null result.
	/// </summary>
	public ActionAI actionAI {
		get {
			if (_actionAI == null) {
				_actionAI = GetComponent<ActionAI> ();
			}
			return _actionAI;
		}
	}
	/// <summary>
	/// Draws from the proxy's shared random table and wraps to 0 at the end, so results repeat for
	/// a given starting index. For example, roll 50 with min 10 and max 30 gives 10 + 50 * 20 / 100
	/// = 20, using integer division.
	/// </summary>
	public int Random (int min, int max) {
		int roll = 0;
		if (_randomIndex >= dotaProxy.randoms.Length) {
			_randomIndex = 0;
		}
		roll = dotaProxy.randoms[_randomIndex];
		_randomIndex += 1;
		return min + (roll * (max - min) / 100);
	}
	/// <summary>
	/// Stripping "(Clone)" matters because Start builds the pooled animation key from
	/// gameObject.name.
	/// </summary>
	protected void Awake () {
		name = name.Replace ("(Clone)", string.Empty);
		allHeros.Add (this);
		_dotaProxy = Facade.Instance.RetrieveProxy (DotaProxy.NAME) as DotaProxy;
		_dotaMediator = Facade.Instance.RetrieveMediator (DotaMediator.NAME) as DotaMediator;
	}

	private void AudioChange () {
		// Mutes this hero's AudioSource whenever music is turned off; it is subscribed to
		// Audio.audioChange in Start.
		audio.mute = !Audio.musicActive;
	}
	/// <summary>
	/// Without baseData the hero stays uninitialised: no stats, no animation and no event
	/// subscriptions.
	/// </summary>
	protected void Start () {
		if(baseData == null){
			return;
		}
		// Queue is |id|, negated when even: id 4 gives -4 and id 3 gives 3.
		_queue = Mathf.Abs ((int)baseData.dynamicData.id);
		if(_queue % 2 == 0){
			_queue *= -1;
		}
		// Each stat is the base data value plus the sum of that field across all equipment.
		int tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.maxHealth;
		}
		_maxHealth = baseData.maxHealth + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.maxEnergy;
		}
		_maxEnergy = baseData.maxEnergy + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.attack;
		}
		_attack = baseData.attack + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.magic;
		}
		_magic = baseData.magic + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.defense;
		}
		_defense = baseData.defense + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.antiMagic;
		}
		_antiMagic = baseData.antiMagic + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.phyCrit;
		}
		_phyCrit = baseData.phyCrit + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.magicCrit;
		}
		_magicCrit = baseData.magicCrit + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.hpSpeed;
		}
		_hpSpeed = baseData.hpSpeed + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.mpSpeed;
		}
		_mpSpeed = baseData.mpSpeed + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.phyPen;
		}
		_phyPen = baseData.phyPen + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.magicPen;
		}
		_magicPen = baseData.magicPen + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.vampire;
		}
		_vampire = baseData.vampire + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.cure;
		}
		_cure = baseData.cure + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.dodge;
		}
		_dodge = baseData.dodge + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.energyCostDec;
		}
		_energyCostDec = baseData.energyCostDec + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.attackDistance;
		}
		_attackDistance = baseData.attackDistance + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.attackSpeed;
		}
		_attackSpeed = baseData.attackSpeed + tempValue;
		tempValue = 0;
		foreach(var equip in baseData.equips){
			tempValue += equip.moveSpeed;
		}
		_moveSpeed = baseData.moveSpeed + tempValue;
		_superActionDistance = baseData.baseSuperActionDistance;
		
		// Fired before health is set, so listeners run while _health is still unset.
		if (dataInited != null) {
			dataInited (this);
		}
		// A stored hp or mp of 0 or less means "not stored": health starts full and energy at 0.
		// maxHealth here already includes modifiers.
		if (baseData.dynamicData.other != null) {
			if (baseData.dynamicData.other.hp > 0) {
				_health = baseData.dynamicData.other.hp;
			} else {
				_health = maxHealth;
			}
			if (baseData.dynamicData.other.mp > 0) {
				_energy = baseData.dynamicData.other.mp;
			} else {
				_energy = 0;
			}
		} else {
			_health = maxHealth;
			_energy = 0;
		}
		// A non-zero changeProperty energy overrides the energy chosen above.
		if (baseData.dynamicData.changeProperty != null) {
			if (baseData.dynamicData.changeProperty.energy != 0) {
				_energy = baseData.dynamicData.changeProperty.energy;
			}
		}
		// Loads the spine animation from the pool when none was assigned; heroes not on the
		// player's real team are flipped to face left.
		if (mAnimation == null) {
			var instance = Pool.Get (gameObject.name + ANIMATION_SUFFIX, transform, "ANIMATION");
			mAnimation = instance.GetComponentInChildren<SkeletonAnimation> ();
			if (!isRealMine) {
				TurnFace (false);
			}
		}
		if(dotaProxy != null) {
			// The starting index comes from the last digit of the id, shifted by 5 for negative
			// ids. For example, id 23 gives 30 and id -23 gives 80.
			int id = Mathf.Abs ((int)dynamicData.id) % 10;
			if (dynamicData.id < 0)			id += 5;//reverse
			_randomIndex = (id * 10) % 100;
			if (spawned != null) {
				spawned.Invoke (this);
			}
			
			ResetScale ();
			if (this.isBoss) {
				_bossFX = Pool.Get (bossFX, transform, Vector3.zero, Quaternion.identity);
			}
			_Ready ();
			// These subscriptions are removed in OnDestroy.
			HeroAction.beforeAnyPause += new HeroAction.HeroActionDetailedEventHandler (this.HeroAction_beforeAnyPause);
			HeroAction.afterAnyPause += new HeroAction.HeroActionDetailedEventHandler (this.HeroAction_afterAnyPause);
			HeroAction.beforeAnySuperAttack += new HeroAction.HeroActionDetailedEventHandler(this.HeroAction_beforeAnySuperAttack);
			Audio.Instance.audioChange += new Audio.AudioChangeEventHandler (AudioChange);
		}
	}
	private void _Ready () {
		UIUtil.AddUnitHUD ("GUI_HeroUnitHUD", gameObject, unitHUDAnchor);
	}
	/// <summary>
	/// A hero starting its own super attack leaves the frozen, dimmed pause look at once.
	/// </summary>
	private void HeroAction_beforeAnySuperAttack(Hero attacker, List<Hero> targets, HeroAction action){
		if(attacker == this && action.isSuperAction){
			_StopBePaused();
		}
	}
	/// <summary>
	/// Restores the saved tint and resumes animation at the move rate when Idle, otherwise at the
	/// attack rate. Petrified heroes keep time scale 0.
	/// </summary>
	private void _StopBePaused(){
		
		if (_isBePaused) {
			_isBePaused = false;
			_isHighlighted = false;
			mAnimation.skeleton.R = _colorBeforePause.r;
			mAnimation.skeleton.G = _colorBeforePause.g;
			mAnimation.skeleton.B = _colorBeforePause.b;
			if (_state == Hero.State.Idle) {
				mAnimation.state.TimeScale = moveTimeScale;
			} else if (!ExistStateEffect(typeof(InPetrifaction))) {
				mAnimation.state.TimeScale = attackTimeScale;
			}
		}
	}
	/// <summary>
	/// Unfreezes only once no pause remains active, so nested pauses keep heroes frozen until the
	/// last one ends.
	/// </summary>
	private void HeroAction_afterAnyPause (Hero attacker, List<Hero> targets, HeroAction action) {
		if (HeroAction.isAnyPausing)		return;
		_StopBePaused ();
	}

	private bool _isBePaused = false;
	private bool _isHighlighted = false;
	private Color _colorBeforePause = Color.white;
	/// <summary>
	/// Freezes the animation and dims it to 25% of its saved colour for any pause. It skips dead
	/// heroes, the counter-attacker that is itself paused, and a teammate running a super action.
	/// Targets of a highlighting action get their colour back while staying frozen.
	/// </summary>
	private void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action) {
		if (state == Hero.State.Dead)		return;
		if (mAction != null && mAction.isPausing)						return;//如果自己就是被暂停的反击者
		if (mAction != null && mAction.isSuperAction && (realTeamID == attacker.realTeamID))	return;//如果自己是超能力怪兽是同队
		if (!_isBePaused) {//尚未被暂停
			_isBePaused = true;
			mAnimation.state.TimeScale = 0;
			_colorBeforePause = new Color (mAnimation.skeleton.R, mAnimation.skeleton.G, mAnimation.skeleton.B);
			if (!_isHighlighted) {
				mAnimation.skeleton.R *= 0.25f;
				mAnimation.skeleton.G *= 0.25f;
				mAnimation.skeleton.B *= 0.25f;
			}
		}
		if (!_isHighlighted && action.hightlightTarget && targets.Contains(this)) {//高亮目标暂停者
			_isHighlighted = true;
			mAnimation.skeleton.R = _colorBeforePause.r;
			mAnimation.skeleton.G = _colorBeforePause.g;
			mAnimation.skeleton.B = _colorBeforePause.b;
		}
	}
	/// <summary>
	/// Removing a freshly built delegate works because C# delegate removal matches on target and
	/// method.
	/// </summary>
	protected void OnDestroy () {
		HeroAction.beforeAnyPause -= new HeroAction.HeroActionDetailedEventHandler (this.HeroAction_beforeAnyPause);
		HeroAction.afterAnyPause -= new HeroAction.HeroActionDetailedEventHandler (this.HeroAction_afterAnyPause);
		HeroAction.beforeAnySuperAttack -= new HeroAction.HeroActionDetailedEventHandler (this.HeroAction_beforeAnySuperAttack);
		if (Audio.Instance != null) {
			Audio.Instance.audioChange -= AudioChange;
		}
		if(allHeros != null && allHeros.Contains(this)){
			allHeros.Remove (this);
		}
		mAnimation = null;
		_bossFX = null;
		baseData = null;
		_dotaProxy = null;
	}

	public void SetHealth (int h, bool force) {
		_SetHealth (h, force);
	}
	/// <summary>
	/// With force, the update also applies to a dead hero. The result is clamped to 0..maxHealth,
	/// and reaching 0 starts death. healthChange fires whenever the requested delta is non-zero,
	/// even if clamping leaves the value unchanged; for example, setting 120 at a full 100 still
	/// fires.
	/// </summary>
	protected virtual void _SetHealth (int h, bool force) {
		if (state == State.Dead && !force) {
			return;
		}
		int delta = h - this._health;
		int mH = Mathf.Clamp (this._health + delta, 0, maxHealth);
		this._health = mH;
		if (delta != 0 && healthChange != null) {
			healthChange ();
		}
		if (_health == 0) {
			_Die ();
		}
		return;
	}

	public void ShowAddHealth (int deltaH) {
		if(deltaH > 0)		FloatText.Show (this, FloatTextType.AddHealth, deltaH, false);
	}
	public void ShowAddEnergy (int deltaE) {
		if(deltaE > 0)		FloatText.Show (this, FloatTextType.Energy, deltaE, false);
	}
	public void PlayHurtFX () {
		Audio.PlayClip (hurtSFX);
		AddHeroFX (hurtFX, EffectPos.Center);
	}
	/// <summary>
	/// Only raises energyChange for a living hero; it does not modify energy.
	/// </summary>
	public void SetEnergy () {
		if (state == State.Dead) {
			return;
		}
		if (energyChange != null) {
			energyChange ();
		}
	}
	/// <summary>
	/// Clamped to 0..maxEnergy and ignored while dead. For example, 3 of max 5 set to 9 stores 5.
	/// </summary>
	protected virtual void _SetEnergy (int e) {
		if (state == State.Dead) {
			return;
		}
		int delta = e - this._energy;
		int mE = Mathf.Clamp (this._energy + delta, 0, maxEnergy);
		this._energy = mE;
		if (delta != 0 && energyChange != null) {
			energyChange ();
		}
		return;
	}

	/// <summary>
	/// The Dead check keeps repeated zero-health hits from starting a second funeral.
	/// </summary>
	protected virtual void _Die () {
		if (state == State.Dead) {
			return;
		}
		StartCoroutine(Funeral());
	}
		
	/// <summary>
	/// Ordering matters here. The hero is marked Dead, pre-die effects run one after another, and
	/// colliders are disabled. An OnDieResurrect whose AdjustResurrect returns true suppresses the
	/// die events and the "DOTA_SOMEONE_DIE" notification. The death animation always plays at
	/// normal speed.
	/// </summary>
	public IEnumerator Funeral () {
		state = State.Dead;
		_isFuneraling = true;
		OnPreDieEffect[] pdes = GetComponents<OnPreDieEffect> ();
		foreach (var pde in pdes) {
			yield return StartCoroutine(pde.OnPreDieAction ());
		}
		
		Collider[] cols = GetComponentsInChildren<Collider> ();
		foreach (var collider in cols) {
			collider.enabled = false;
		}
		
		OnDieResurrect effect = GetComponent<OnDieResurrect> ();
		if (effect == null || !effect.AdjustResurrect ()) {
			if (die != null) {
				die ();
			}
			if (anyDie != null) {
				anyDie ();
			}
			Facade.Instance.SendNotification ("DOTA_SOMEONE_DIE", this);
			_isFuneraling = false;
		}
		AddHeroFX (deathFX, EffectPos.Bottom);
		Audio.PlayClip (dieSFX);
		mAnimation.state.TimeScale = 1;
		yield return StartCoroutine (WaitForSuperAction.Do (SetAnimation (HeroAnimation.Death, false)));
		
		// On-die effects are skipped once the current order is over.
		if (!dotaProxy.isCurrentOrderOver) {
			OnDieEffect[] odes = GetComponents<OnDieEffect> ();
			foreach (var ode in odes) {
				yield return StartCoroutine(ode.OnDieAction ());
			}
		}
		// The state is still Dead unless a forced SetState revived the hero during the coroutine.
		// In that case the revive events fire and the colliders come back.
		if (state == State.Dead) {
			if (_bossFX != null) {
				Pool.Recycle (_bossFX);
				_bossFX = null;
			}
			yield return StartCoroutine (_Burial ());
		} else {
			if (revive != null) {
				revive ();
			}
			if (anyRevive != null) {
				anyRevive ();
			}
			foreach (var collider in GetComponentsInChildren<Collider> ()) {
				collider.enabled = true;
			}
		}
		_isFuneraling = false;
	}
	/// <summary>
	/// Detaches and recycles pooled children, waits, then fades the skeleton alpha over one second.
	/// The fade stops early if the hero is revived. Finally every renderer except the animation's
	/// own is hidden.
	/// </summary>
	private IEnumerator _Burial () {
		foreach (Recycler r in GetComponentsInChildren<Recycler>()) {
			r.transform.parent = null;
			Pool.Recycle (r);
		}
		
		yield return StartCoroutine (WaitForSuperAction.Do (2));
		float time = 0;
		while (time < 1 && state == State.Dead) {
			time += Time.deltaTime;
			mAnimation.skeleton.A = Mathf.Lerp (1, 0, time / 1);
			yield return null;
		}
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			if (r != mAnimation.renderer)		r.enabled = false;
		}
	}

	/// <summary>
	/// Dead cannot be overridden; otherwise each StateEffect transforms the state in component
	/// order.
	/// </summary>
	protected State GetChangedState (State s) {
		if (_state == State.Dead) {
			return State.Dead;
		}
		State m = s;
		var lms = GetComponents<StateEffect> ();
		foreach (var lm in lms) {
			m = lm.Change (m);
		}
		return m;
	}

	/// <summary>
	/// Once Victory is set, every later change is refused with a warning. Each state picks its
	/// animation and playback rate; Ready and Idle only restart the animation when it differs, to
	/// avoid resetting a loop.
	/// </summary>
	protected virtual void _SetState (State s) {
		if (_state == State.Victory) {
			JZLog.LogWarning("已经获胜，确尝试更改英雄属性为：" + s);
			return;
		}
		_state = s;
		if (_state == Hero.State.Ready && mAnimation.AnimationName != HeroAnimation.Idle.ToString()) {
			SetAnimation (HeroAnimation.Idle, true);
			mAnimation.state.TimeScale = attackTimeScale;
		} else if (_state == Hero.State.Idle && mAnimation.AnimationName != HeroAnimation.Walk.ToString()) {
			SetAnimation (HeroAnimation.Walk, true);
			mAnimation.state.TimeScale = moveTimeScale;
		} else if (_state == Hero.State.Disabled) {
			// Petrified heroes hold the idle pose at time scale 0.
			if (ExistStateEffect (typeof(InPetrifaction))) {
				SetAnimation (HeroAnimation.Idle, true);
				mAnimation.state.TimeScale = 0;
			} else if (mAnimation.AnimationName != HeroAnimation.Idle.ToString()) {
				SetAnimation (HeroAnimation.Idle, true);
				mAnimation.state.TimeScale = attackTimeScale;
			}
		}  else if (_state == Hero.State.Victory) {
			SetAnimation (HeroAnimation.Victory, isLoopVictory);
		} else if (_state == Hero.State.InAction) {
			mAnimation.state.TimeScale = attackTimeScale;
		}
		_StateChangeEvent ();
	}
	protected void _StateChangeEvent () {
		if (stateChange != null) {
			stateChange ();
		}
		if (anyStateChange != null) {
			anyStateChange ();
		}
	}
	/// <summary>
	/// Without forced, the hero flips only when its facing disagrees with its effective side: its
	/// own side faces right and the other side faces left. Scale, local x and the collider centre
	/// are all mirrored together.
	/// </summary>
	public void TurnFace (bool forced = false) {
		if (forced == true || (!isMine && isFacingRight) ||
			(isMine && !isFacingRight)) {
			isFacingRight = !isFacingRight;
			var scale = mAnimation.transform.localScale;
			scale.x *= -1;
			mAnimation.transform.localScale = scale;
			
			var pos = mAnimation.transform.localPosition;
			pos.x *= -1;
			mAnimation.transform.localPosition = pos;
			if (this.collider is CapsuleCollider) {
				var c = (this.collider as CapsuleCollider);
				pos = c.center;
				pos.x *= -1;
				c.center = pos;
			} else if (this.collider is BoxCollider) {
				var c = (this.collider as BoxCollider);
				pos = c.center;
				pos.x *= -1;
				c.center = pos;
			} else if (this.collider is SphereCollider) {
				var c = (this.collider as SphereCollider);
				pos = c.center;
				pos.x *= -1;
				c.center = pos;
			} else {
				JZLog.LogWarning (this.name + "'s collider is not of a type that can be moved.");
			}
		}
	}
		
	/// <summary>
	/// Counts heroes by exact GameObject name, which Awake has stripped of "(Clone)".
	/// </summary>
	public static int NumberOf (string n) {
		return allHeros.FindAll (p => p.name == n).Count;
	}

	/// <summary>
	/// effectChange fires before the component is added, so listeners still see the previous set of
	/// effects.
	/// </summary>
	public T AddEffect<T> () where T : class {
		EffectEvent ();
		return gameObject.AddComponent (typeof(T)) as T;
	}
	public void EffectEvent () {
		if (effectChange != null) {
			effectChange ();
		}
	}
		
	/// <summary>
	/// Bosses stay at mBossScale and other heroes at 1; particle systems are rescaled to match.
	/// </summary>
	public void ResetScale () {
		SetScale (isBoss ? mBossScale : 1);
	}
	public void SetScale (float scale) {
		transform.localScale = Vector3.one * scale;
		_ScaleParticles (scale);
	}
	/// <summary>
	/// Bosses scale relative to mBossScale, and z stays at 1. Particles are rescaled only after the
	/// tween time has passed, and only when the object is active so the coroutine can start.
	/// </summary>
	public void ScaleTo (float scale, float time = 0.3f) {
		if(isBoss)	scale *= mBossScale;
		var val = new Vector3 (scale, scale, 1);
		gameObject.ScaleTo (val, time, 0, EaseType.linear);
		if(gameObject != null && gameObject.activeSelf)
			StartCoroutine(WaitForSuperAction.Do(time, () => _ScaleParticles(scale)));
	}
	/// <summary>
	/// Includes inactive particle systems and adds a ParticleScaler wherever one is missing.
	/// </summary>
	private void _ScaleParticles(float scale){
		var pss = GetComponentsInChildren<ParticleSystem>(true);
		for (var i = 0; i < pss.Length; i++) {
			var localscale = pss[i].GetComponent<ParticleScaler>();
			if(localscale == null)
			{
				localscale = pss[i].gameObject.AddComponent<ParticleScaler>();
			}
			localscale.SetScale(scale);
		}
	}

	/// <summary>
	/// Spawns a pooled effect at the chosen anchor and returns null for a null prefab or an
	/// unhandled position. The HeroFX owner defaults to this hero. Objects without HeroFX are still
	/// returned, with an error logged.
	/// </summary>
	public GameObject AddHeroFX (GameObject prefab, EffectPos pos, bool asChild = true, Hero hero = null, bool isDestroyWhenOrderOver = true) {
		if (prefab == null) {
			return null;
		}
		GameObject go = null;
		switch (pos) {
		case EffectPos.Top:
			go = Pool.Get (prefab, TopFXPosition, Quaternion.identity);
			break;
		case EffectPos.Center:
			go = Pool.Get (prefab, FXPosition, Quaternion.identity);
			break;
		case EffectPos.Bottom:
			go = Pool.Get (prefab, BottomFXPosition, Quaternion.identity);
			break;
		default:
			break;
		}
		if (go != null) {
			if (asChild) {
				go.transform.parent = transform;
			}
			var effect = go.GetComponent<HeroFX> ();
			if (effect != null) {
				effect.mHero = hero != null ? hero : this;
				effect.isDestroyWhenOrderOver = isDestroyWhenOrderOver;
			} else {
				Debug.LogError (go.name + " 没有绑定HeroFX或HeroParticleEffect 或者 该物体不应该绑定在英雄身上");
			}
		}
		return go;
	}
	
	/// <summary>
	/// String-keyed twin of the overload above, resolving the prefab through the pool by name.
	/// </summary>
	public GameObject AddHeroFX (string prefab, EffectPos pos, bool asChild = true, Hero hero = null, bool isDestroyWhenOrderOver = true) {
		if (string.IsNullOrEmpty(prefab)) {
			return null;
		}
		GameObject go = null;
		switch (pos) {
		case EffectPos.Top:
			go = Pool.Get (prefab, TopFXPosition, Quaternion.identity);
			break;
		case EffectPos.Center:
			go = Pool.Get (prefab, FXPosition, Quaternion.identity);
			break;
		case EffectPos.Bottom:
			go = Pool.Get (prefab, BottomFXPosition, Quaternion.identity);
			break;
		default:
			break;
		}
		if (go != null) {
			if (asChild) {
				go.transform.parent = transform;
			}
			var effect = go.GetComponent<HeroFX> ();
			if (effect != null) {
				effect.mHero = hero != null ? hero : this;
				effect.isDestroyWhenOrderOver = isDestroyWhenOrderOver;
			} else {
				Debug.LogError (go.name + " 没有绑定HeroFX或HeroParticleEffect 或者 该物体不应该绑定在英雄身上");
			}
		}
		return go;
	}

	/// <summary>
	/// Plays the named clip on track 0 and returns its duration. It returns 0 and logs an error
	/// when the skeleton lacks that animation.
	/// </summary>
	public float SetAnimation (HeroAnimation heroAnimaton, bool loop = false) {
		var ani = mAnimation.skeleton.Data.FindAnimation (heroAnimaton.ToString ());
		if (ani != null) {
			mAnimation.state.SetAnimation (0, ani, loop);
			return ani.Duration;
		} else {
			JZLog.LogError ("英雄[" + dynamicData.tplID + "]不存在[" + heroAnimaton.ToString () + "]动作");
		}
		return 0;
	}
}
