using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// A battle combatant that builds its stats from a monster sheet, keeps HP and SP rounded and
/// clamped to their base values, and tracks status ailments along with boost and shield damage
/// callbacks. It reacts to the combat events it subscribes to in RegisterThis. Enemies and guests
/// look up their sheet by monstername in Monster.Manager. Player monsters read theirs by monsterID
/// from MonsterCollection.Manager, and their level, XP and TP changes are written back to that
/// sheet.
/// </summary>
public class MonsterBase : Identity
{
	#region Event Delegates
	public delegate void RelayBattle(bool boo);
	public event RelayBattle relayBattle;

	public delegate void StatusEffectParticles(StatusAilment sa, bool boo);
	public event StatusEffectParticles statusEffectParticles;
	#endregion

	protected MonsterSheet monSheet;

	public GameObject captureButton;

	public string monstername;
	public int monsterID;

	public int spriteDepth;

	/// <summary>
	/// Backing values for HP and SP; the setters store them rounded and clamped between 0 and the
	/// matching base value.
	/// </summary>
	private float currentHP;
	private float previousHP;
	private float currentSP;

	public Transform selectedEngkantoParent;
	protected SelectedEngkantoEffect selectedEngkanto;

	public UISprite monsterSprite;
	protected GameObject monsterDisabled;
	public CanBeSelectedEffect canBeSelect;

	protected Vector3 defaultPos;
	protected Vector3 defaultSpritePos;

	public bool isGuest;

	public Transform hpspParent;
	public UISprite elementalIcon;

	protected StatBarController statbar;

	/// <summary>
	/// Shared by every instance: non-guest enemies add one in InitializeMonsterBase and subtract
	/// one when their HP reaches zero, while guests count toward NumberOfPlayers instead.
	/// </summary>
	public static int NumberOfEnemies;
	public bool isDead;

	protected int parentLayer;

	/// <summary>
	/// Fractional surcharge on skill SP cost; in CheckAttackerAvailability a cost of 10 with a
	/// buffer of 0.5 needs 10 + 5 = 15 SP.
	/// </summary>
	public float spCostBuffer;

	protected int currentExp;
	protected int trainingPoints;
	protected List<StatusEffectBase> statusAilment = new List<StatusEffectBase>();
	/// <summary>
	/// Start delay for status floating texts. It resets to 0.2 on each turn change, and each text
	/// shown by DisplayStatusText pushes it 0.6 later, so three ailments appear at 0.2, 0.8 and 1.4
	/// seconds.
	/// </summary>
	private float delayTime = 0.2f;

	public bool isClickable;
	public bool isBattling;
	public bool hasAttacked;
	/// <summary>
	/// Turn count at which the cooldown set by MonsterOnCooldown ends; changedTurn clears
	/// hasAttacked once the turn value it receives is greater than this.
	/// </summary>
	private int cdDuration;
	public bool disableClick;
	public bool disableDoubleClick;

	public AnimationModule attackModule;
	public List<string> bannedSkills = new List<string>();
	public GameObject executedSkill;

	//modules
	private List<Func<float, MonsterBase, float>> boost = new List<Func<float, MonsterBase, float>>();
	/// <summary>
	/// Like boost, each entry takes a damage value and a monster and returns a new damage value;
	/// TakeDamage runs these on the defender before elemental resistance, passing the attacker.
	/// </summary>
	private List<Func<float, MonsterBase, float>> shield = new List<Func<float, MonsterBase, float>>();
	public List<AnimationModule> idleModule = new List<AnimationModule>();

	public static int NumberOfPlayers = 0;

	public void AnimateFloatingText(string text, float delay, float duration, FloatingTextDirection direction, string iconName, Color iconColor)
	{
		// Takes a pooled floating text parented to this monster, places it at the monster's
		// default position and copies the grandparent's scale so the text matches the battlefield
		// scale.
		FloatingText floatingText = Resource.Manager.RequestObject("FloatingText", MyTrans, string.Empty, true).GetComponent<FloatingText>();
		floatingText.transform.localPosition = defaultPos;
		floatingText.transform.localScale = MyTrans.parent.parent.localScale;
		floatingText.toPos = 50;
		floatingText.PlayFloatingText(text, delay, duration, direction, iconName, iconColor);
	}

	public void Awake()
	{
		// Runs Identity's Awake before pointing MySprite at this monster's own sprite.
		base.Awake();
		MySprite = monsterSprite;
	}

	/// <summary>
	/// Affiliation, isGuest and either monstername (enemies, guests) or monsterID (players) must be
	/// set first, and BaseLVL too for enemies and guests, since the sheet and stats are chosen from
	/// them. Live stats end up equal to the base stats.
	/// </summary>
	public virtual void InitializeMonsterBase()
	{
		isDead = false;
		// Saved so FinishAttack can restore the parent hierarchy's layer after an attack.
		parentLayer = MyTrans.parent.gameObject.layer;

		defaultPos = MyTrans.localPosition;
		defaultSpritePos = monsterSprite.transform.localPosition;

		//set sprite position
		monsterSprite.GetComponent<DefaultPosition>().defaultPos = defaultSpritePos;
		monsterSprite.depth = spriteDepth;

		if(Affiliation == Affiliation.enemy || isGuest)
		{
			monSheet = Monster.Manager.monSheet[Monster.Manager.MonsterInfo(monstername)];

			if(!isGuest)
			{
				// Non-guest enemies scale each base stat by aiDifficulty; a sheet HP of 100 at
				// this level with difficulty 1.5 gives BaseHP 150.
				BaseHP = monSheet.HP(BaseLVL) * Mission.Manager.aiDifficulty;
				BaseSP = monSheet.SP(BaseLVL) * Mission.Manager.aiDifficulty;
				BaseSTR = monSheet.STR(BaseLVL) * Mission.Manager.aiDifficulty;
				BaseAGI = monSheet.AGI(BaseLVL) * Mission.Manager.aiDifficulty;
			}
			else
			{
				BaseHP = monSheet.HP(BaseLVL);
				BaseSP = monSheet.SP(BaseLVL);
				BaseSTR = monSheet.STR(BaseLVL);
				BaseAGI = monSheet.AGI(BaseLVL);
			}

			CaptureChance = monSheet.captureChance;
			// The reward grows linearly with level: a sheet reward of 20 at level 5 gives 100.
			CaptureReward = monSheet.captureReward * BaseLVL;

			if(!isGuest)
				NumberOfEnemies++;
			else if(isGuest)
				NumberOfPlayers++;
		}
		else if(Affiliation == Affiliation.player)
		{
			// Player monsters take level and TP from their saved sheet, so any BaseLVL set
			// beforehand is overwritten.
			monSheet = MonsterCollection.Manager.monSheet[monsterID];
			monstername = monSheet.name;

			BaseLVL = monSheet.currentLevel;
			BaseHP = monSheet.HP(BaseLVL);
			BaseSP = monSheet.SP(BaseLVL);
			BaseSTR = monSheet.STR(BaseLVL);
			BaseAGI = monSheet.AGI(BaseLVL);
			TP = monSheet.currentTP;
			
			NumberOfPlayers++;
		}

		// The stat bar is taken before HP and SP are assigned below, so those setters can update
		// it right away.
		GameObject statGO = Resource.Manager.RequestObject("StatBar", CombatSetup.Manager.StatBarPositions(Affiliation, MyGO.layer), string.Empty, true);
		statGO.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		statbar = statGO.GetComponent<StatBarController>();

		// isDead was cleared at the top and the base values are already set, so the HP setter
		// accepts this value and clamps against the new BaseHP.
		LVL = BaseLVL;
		HP = BaseHP;
		SP = BaseSP;
		STR = BaseSTR;
		AGI = BaseAGI;
		ExpBonus = 0;

		// An empty sprite name means the element has no icon, so the icon is hidden.
		if(EngkantoUtil.GetElementSpriteName(Element) == string.Empty)
			elementalIcon.enabled = false;
		else
			elementalIcon.spriteName = EngkantoUtil.GetElementSpriteName(Element);

		// Enemies mirror their HP/SP bar container horizontally by negating its x scale.
		if(hpspParent != null && Affiliation == Affiliation.enemy)
		{
			Vector3 temp = hpspParent.localScale;
			hpspParent.localScale = new Vector3(-temp.x, temp.y, temp.z);
		}

		MySprite.spriteName = monSheet.idle;
		MySprite.MakePixelPerfect();

		// A fresh list drops any ailments left from an earlier battle.
		statusAilment = new List<StatusEffectBase>();

		SkillList = monSheet.skillList;

		if(captureButton != null)
		{
			// Hands this monster to the capture button by message; the button starts hidden, and
			// changedTurn decides when to show it.
			captureButton.SendMessage("SetMonsterBase", this, SendMessageOptions.DontRequireReceiver);
			captureButton.SetActive(false);
		}

		// Clears a leftover selection highlight; enemies never carry one.
		if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
		{
			selectedEngkanto.PlayerSelected(false, spriteDepth);
			selectedEngkanto = null;
		}
	}

	//General Attributes
	[SerializeField]
	public int CaptureReward
	{
		get;
		protected set;
	}

	[SerializeField]
	public float CaptureChance
	{
		get;
		protected set;
	}

	[SerializeField]
	public int BaseLVL
	{
		get;
		set;
	}

	[SerializeField]
	public float BaseHP
	{
		get;
		protected set;
	}

	[SerializeField]
	public float BaseSP
	{
		get;
		protected set;
	}

	[SerializeField]
	public float BaseSTR
	{
		get;
		protected set;
	}

	[SerializeField]
	public float BaseAGI
	{
		get;
		protected set;
	}

	[SerializeField]
	public float HP
	{
		get
		{
			return Mathf.Round(currentHP);
		}

		set
		{
			// Once dead, HP is frozen: later damage or healing is ignored until
			// InitializeMonsterBase clears isDead.
			if(isDead)
				return;

			// Example with BaseHP 120: a value of 130.4 rounds to 130 and clamps to 120, while -5
			// clamps to 0.
			currentHP = Mathf.Round(value);

			if(currentHP < 0)
				currentHP = 0;

			if(currentHP > BaseHP)
				currentHP = BaseHP;

			if(statbar != null)
				statbar.UpdateHealthBar(currentHP, BaseHP);

			previousHP = currentHP;

			// This block runs once per death, because isDead blocks any later set.
			if(HP <= 0)
			{
				isDead = true;

				// Hands the turn over when the dying monster belongs to the side whose turn it is
				// and has already attacked.
				if(Combat.Manager.currentTurn == Affiliation && hasAttacked)
				{
					Debug.Log("Death - Changed Turn");
					Combat.Manager.ChangeTurn();
				}

				if(Affiliation == Affiliation.enemy)
					NumberOfEnemies--;
				else if(Affiliation == Affiliation.player)
					NumberOfPlayers--;

				// Modules and ailments are cleared before CombatSetup is told of the death.
				RemoveModules();
				RemoveStatusEffects();
				CombatSetup.Manager.MonsterDeath(this, Affiliation);
			}
		}
	}

	[SerializeField]
	public float SP
	{
		get
		{
			return Mathf.Round(currentSP);
		}

		set
		{
			// Uses the same rounding and clamping as HP but has no death check; low SP only limits
			// skill use through CheckAttackerAvailability.
			currentSP = Mathf.Round(value);

			if(currentSP < 0)
				currentSP = 0;

			if(currentSP > BaseSP)
				currentSP = BaseSP;

			if(statbar != null)
				statbar.UpdateStaminaBar(currentSP, BaseSP);
		}
	}

	[SerializeField]
	public float STR
	{
		get;
		set;
	}

	[SerializeField]
	public float AGI
	{
		get;
		set;
	}

	[SerializeField]
	public int EXP
	{
		get
		{
			return currentExp;
		}

		set
		{
			// The stored XP is the assigned gain plus the sheet's saved XP; with a sheet value of
			// 40, assigning 25 stores 65.
			currentExp = value + monSheet.currentXP;

			if(HP > 0 && !isGuest)
			{
				// Only living non-guest monsters level up or save XP. Each level gained grants 2
				// TP, so going from level 3 to 5 adds 4 TP.
				if(MonsterCollection.Manager.ComputedLevel(currentExp) > LVL)
				{
					int tempLevel = LVL;

					LVL = MonsterCollection.Manager.ComputedLevel(currentExp);
					MonsterCollection.Manager.monSheet[monsterID].currentLevel = LVL;

					TP += 2*(LVL - tempLevel);
				}

				MonsterCollection.Manager.monSheet[monsterID].currentXP = currentExp;
			}
		}
	}

	[SerializeField]
	public int ExpBonus
	{
		get;
		set;
	}

	[SerializeField]
	public int TP
	{
		get
		{
			return trainingPoints;
		}

		set
		{
			trainingPoints = value;
			// Writes through to the sheet, so training points persist beyond this battle.
			monSheet.currentTP = trainingPoints;
		}
	}

	[SerializeField]
	public int LVL
	{
		get;
		set;
	}

	[SerializeField]
	public ElementAffinity Element
	{
		get
		{
			return monSheet.element;
		}
	}

	[SerializeField]
	public Affiliation Affiliation
	{
		get;
		set;
	}

	[SerializeField]
	public MonsterSide MonSide
	{
		get
		{
			return monSheet.monsterSide;
		}
	}

	public string IdleAnim
	{
		get
		{
			return monSheet.idle;
		}
	}

	public string AttackAnim
	{
		get
		{
			return monSheet.attack;
		}
	}

	public string[] SkillList
	{
		get;
		set;
	}

	/// <summary>
	/// Walks backward so removal does not shift the indexes still to visit; entries leave the list
	/// without RemoveStatusEffect being called on them.
	/// </summary>
	public void RemoveStatusEffects()
	{
		for(int i = statusAilment.Count - 1; i >= 0; i--)
			statusAilment.Remove(statusAilment[i]);
	}

	/// <summary>
	/// Clears the boost and shield callbacks and returns idle modules to the pool; null idle
	/// entries stay in the list, and attackModule is released but its reference is kept.
	/// </summary>
	public void RemoveModules()
	{
		for(int i = boost.Count - 1; i >= 0; i--)
			boost.Remove(boost[i]);

		for(int i = shield.Count - 1; i >= 0; i--)
			shield.Remove(shield[i]);

		for(int i = idleModule.Count - 1; i >= 0; i--)
		{
			if(Resource.Manager != null && idleModule[i] != null)
			{
				Resource.Manager.ReleaseObject(idleModule[i].gameObject);
				idleModule.Remove(idleModule[i]);
			}
		}

		if(attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);
	}

	/// <summary>
	/// Write-only property used like a method: assigning an effect appends it.
	/// </summary>
	public StatusEffectBase AddStatusAilment
	{
		set
		{
			statusAilment.Add(value);
		}
	}

	/// <summary>
	/// Ignores effects not in the list. Removing a stun while the monster has not attacked also
	/// releases the disabled overlay that changedTurn shows for stunned monsters.
	/// </summary>
	public StatusEffectBase RemoveStatusAilment
	{
		set
		{
			if(statusAilment.Contains(value))
			{
				//if the stun effect is still there then release it
				if(!hasAttacked && value.statusAilment == StatusAilment.stun)
				{
					Resource.Manager.ReleaseObject(monsterDisabled);
					monsterDisabled = null;
				}

				statusAilment.Remove(value);
			}
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers' changes affect this monster.
	/// </summary>
	public List<StatusEffectBase> GetStatusEffects
	{
		get
		{
			return statusAilment;
		}
	}

	public bool CheckStatusEffect(StatusAilment sa)
	{
		foreach(StatusEffectBase seb in statusAilment)
		{
			if(seb.statusAilment == sa)
				return true;
		}

		return false;
	}

	public int GetStatusEffectCount(StatusAilment sa)
	{
		int count = 0;

		foreach(StatusEffectBase seb in statusAilment)
		{
			if(seb.statusAilment == sa)
				count++;
		}

		return count;
	}

	public bool StatusImmunity
	{
		get;
		set;
	}

	/// <summary>
	/// Matches T and its subclasses through "is", unlike OrderedRemoveStatusAilment, which needs
	/// the exact type.
	/// </summary>
	public int StatusEffectCount<T>() where T : StatusEffectBase
	{
		int count = 0;

		foreach(StatusEffectBase seb in statusAilment)
		{
			if(seb is T)
				count++;
		}

		return count;
	}

	/// <summary>
	/// Only the earliest-added entry of exactly type T is asked to remove itself; subclasses of T
	/// are not matched.
	/// </summary>
	public void OrderedRemoveStatusAilment<T>() where T : StatusEffectBase
	{
		for(int i = 0; i < statusAilment.Count; i++)
		{
			if(statusAilment[i].GetType() == typeof(T))
			{
				statusAilment[i].RemoveStatusEffect();
				break;
			}
		}
	}

	public BoxCollider BoxCol
	{
		get
		{
			return MyCol;
		}
	}

	/// <summary>
	/// UnregisterThis must detach these same five handlers.
	/// </summary>
	public override void RegisterThis()
	{
		base.RegisterThis();

		Game.currentGameMap += currentGameMap;
		Combat.selectedCaster += selectedCaster;
		Combat.acquireTargets += acquireTargets;
		Combat.changedTurn += changedTurn;
		Combat.beginBattle += beginBattle;
	}
		
	public override void UnregisterThis()
	{
		base.UnregisterThis();

		Game.currentGameMap -= currentGameMap;
		Combat.selectedCaster -= selectedCaster;
		Combat.acquireTargets -= acquireTargets;
		Combat.changedTurn -= changedTurn;
		Combat.beginBattle -= beginBattle;
	}
		
	/// <summary>
	/// Any map change returns this monster's GameObject to the pool.
	/// </summary>
	public void currentGameMap(GameMap gm)
	{
		if(Resource.Manager != null)
		{
			Resource.Manager.ReleaseObject(MyGO);
		}
	}

	/// <summary>
	/// Raised when any caster is picked. Other monsters drop their selected highlight and, if they
	/// can still act this turn, show the can-be-selected effect. The picked monster shows the
	/// selected effect. Enemies get neither effect.
	/// </summary>
	public virtual void selectedCaster(GameObject go)
	{
		//unselect previous select target
		if(go != MyGO)
		{
			if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}

			if(!hasAttacked && Combat.Manager.currentTurn == Affiliation && canBeSelect == null && Affiliation != Affiliation.enemy)
			{
				canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
				canBeSelect.Play(true, gameObject);
			}
		}
		else if(go == MyGO && selectedEngkanto == null && Affiliation != Affiliation.enemy)
		{
			selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
			selectedEngkanto.PlayerSelected(true, spriteDepth);
		}
	}

	/// <summary>
	/// Decides whether this monster can be targeted by the pending skill. For multi-target skills,
	/// offense matches opponents and heal matches allies, and matching monsters register with
	/// Combat.Manager. For single or self skills, offense on opponents stays clickable, and heal on
	/// allies does too, except that self skills allow only the caster.
	/// </summary>
	public virtual void acquireTargets(TargetType t, SkillType s)
	{
		isClickable = true;

		if(t == TargetType.multi)
		{
			if(s == SkillType.offense && Combat.Manager.currentTurn != Affiliation)
				Combat.Manager.RegisterTargets(this);
			else if(s == SkillType.heal && Combat.Manager.currentTurn == Affiliation)
				Combat.Manager.RegisterTargets(this);
			else
				isClickable = false;
		}
		else if(t == TargetType.single || t == TargetType.self)
		{
			if(s == SkillType.offense && Combat.Manager.currentTurn != Affiliation)
			{

			}
			else if(s == SkillType.heal && Combat.Manager.currentTurn == Affiliation)
			{
				if(t == TargetType.self && Combat.Manager.caster == GetComponent<MonsterBase>())
					isClickable = true;
				else if(t == TargetType.self && Combat.Manager.caster != GetComponent<MonsterBase>())
					isClickable = false;
			}
			else
				isClickable = false;
		}
	}

	/// <summary>
	/// The value i is compared with cdDuration. If MonsterOnCooldown ran at turn count 4,
	/// cdDuration is 6 and hasAttacked stays set until i reaches 7. A side with only one monster
	/// clears it every turn. The acting side regains 5% of BaseSP, so BaseSP 60 gives 3.
	/// </summary>
	public virtual void changedTurn(int i)
	{
		delayTime = 0.2f;
		isClickable = false;

		if(cdDuration < i || CombatSetup.Manager.GetNoOfPlayers(Affiliation) == 1)
			hasAttacked = false;

		if(Combat.Manager.currentTurn == Affiliation)
			SP += Mathf.RoundToInt(BaseSP * 0.05f);
		else if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
		{
			selectedEngkanto.PlayerSelected(false, spriteDepth);
			selectedEngkanto = null;
		}

		if(attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);

		// Every animation overlay is released on each turn change before the new ones are chosen
		// below.
		for(int iter = idleModule.Count - 1; iter >= 0; iter--)
		{
			if(Resource.Manager != null)
				Resource.Manager.ReleaseObject(idleModule[iter].gameObject);
			idleModule.Remove(idleModule[iter]);
		}
			
		if(Resource.Manager != null)
		{
			Resource.Manager.ReleaseObject(monsterDisabled);
			monsterDisabled = null;
		}

		//can't attack yet or is stunned
		if(hasAttacked || CheckStatusEffect(StatusAilment.stun))
		{
			// Monsters on cooldown or stunned get the disabled overlay; otherwise ready non-enemy
			// monsters on the acting side get the can-be-selected effect.
			monsterDisabled = Resource.Manager.RequestObject("MonsterDisabled", string.Empty, true);
			monsterDisabled.SendMessage("PlayAnimation", MyGO, SendMessageOptions.DontRequireReceiver);
		}
		else if(Combat.Manager.currentTurn == Affiliation && canBeSelect == null && Affiliation != Affiliation.enemy)
		{
			canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
			canBeSelect.Play(true, gameObject);
		}

		// Capture is offered only during the player's turn, on hybrid enemies at or below 30% HP;
		// with BaseHP 200 that means HP of 60 or less.
		if(captureButton != null)
		{
			if(Combat.Manager.currentTurn == Affiliation.player)
			{
				if(MonSide == MonsterSide.hybrid && Affiliation == Affiliation.enemy)
				{
					if(HP <= BaseHP * 0.3f)
						captureButton.SetActive(true);
					else
						captureButton.SetActive(false);
				}
				else
					captureButton.SetActive(false);
			}
			else
				captureButton.SetActive(false);
		}
	}

	public void DisplayStatusText(StatusEffectBase seb, int val)
	{
		// Texts appear only during this monster's own side's turn, each queued after the previous
		// one through delayTime.
		if(Combat.Manager.currentTurn == Affiliation)
		{
			if(seb.statusAilment == StatusAilment.bleed)
			{
				AnimateFloatingText("[FF0000]" + val + " BLEED DAMAGE[-]", delayTime, 1f, FloatingTextDirection.up, "bleed_icon", Color.red);
				delayTime += 0.6f;
			}

			if(seb.statusAilment == StatusAilment.burn)
			{
				AnimateFloatingText("[FFFF00]" + val + " BURNING DAMAGE[-]", delayTime, 1f, FloatingTextDirection.up, "burn_icon", Color.yellow);
				delayTime += 0.6f;
			}

			if(seb.statusAilment == StatusAilment.poison)
			{
				AnimateFloatingText("[FF00FF]" + val + " POISON DAMAGE[-]", delayTime, 1f, FloatingTextDirection.up, "poison_icon", Color.magenta);
				delayTime += 0.6f;
			}

			if(seb.statusAilment == StatusAilment.stun)
			{
				AnimateFloatingText("[ADD8E6]STUNNED[-]", delayTime, 1f, FloatingTextDirection.up, "stun_icon", new Color(0.54f, 0.53f, 0.79f));
				delayTime += 0.6f;
			}

			if(seb.statusAilment == StatusAilment.taunt)
			{
				AnimateFloatingText("[0000FF]TAUNTED[-]", delayTime, 1f, FloatingTextDirection.up, "taunt_icon", Color.blue);
				delayTime += 0.6f;
			}

			if(seb.statusAilment == StatusAilment.curse)
			{
				AnimateFloatingText("[800080]CURSED[-]", delayTime, 1f, FloatingTextDirection.up, "curse_icon", Color.black);
				delayTime += 0.6f;
			}

			if(seb.statusAilment == StatusAilment.slow)
			{
				AnimateFloatingText("[008000]SLOWED[-]", delayTime, 1f, FloatingTextDirection.up, "slow_icon", Color.green);
				delayTime += 0.6f;
			}
		}
	}

	public void beginBattle(bool boo)
	{
		BattleBegin(boo);
	}

	public void BattleBegin(bool boo)
	{
		isBattling = boo;

		// When a battle sequence starts, the can-be-selected effect is hidden and dropped.
		if(boo && canBeSelect != null && Affiliation != Affiliation.enemy)
		{
			canBeSelect.Play(false, gameObject);
			canBeSelect = null;
		}
	}

	public bool CheckAttackerAvailability
	{
		// A monster can act only if its collider is enabled, it is not cooling down or stunned,
		// and it can afford at least one skill. The third entry of VerifySkill's array serves as
		// the SP cost, raised by spCostBuffer.
		get
		{
			if(!MyCol.enabled || hasAttacked || CheckStatusEffect(StatusAilment.stun))
				return false;

			for(int i = 0; i < SkillList.Length; i++)
			{
				int[] skill = Skills.Manager.VerifySkill(SkillList[i]);

				if(SP >= skill[2] + Mathf.RoundToInt(skill[2] * spCostBuffer))
					return true;
			}

			return false;
		}
	}

	public bool CheckDefenderAvailability
	{
		get
		{
			return isClickable;
		}
	}

	public void BanSkill(string skillname)
	{
		// Keeps the banned list free of duplicates.
		if(!bannedSkills.Contains(skillname))
			bannedSkills.Add(skillname);
	}

	public void UnbanSkill(string skillname)
	{
		if(bannedSkills.Contains(skillname))
			bannedSkills.Remove(skillname);
	}

	public bool CheckBanned(string skillname)
	{
		if(bannedSkills.Contains(skillname))
			return true;

		return false;
	}

	/// <summary>
	/// The bonus is a fraction from the element table for the attacking element against this
	/// monster's element. Damage 40 with a bonus of 0.25 gives 40 + 10 = 50, and a negative bonus
	/// lowers the damage.
	/// </summary>
	public float ComputeElementalResistance(float damage, ElementAffinity element)
	{
		float elementBonus = Elements.Manager.GetElementValue(element, Element);

		return damage + Mathf.RoundToInt(damage * elementBonus);
	}

	public Func<float, MonsterBase, float> SetBoostCallback
	{
		set
		{
			boost.Add(value);
		}
	}

	public float GetBoostCallback(float damage)
	{
		float addBoost = 0;

		if(boost.Count > 0)
		{
			// Only the first boost is applied, and it is consumed on use; later boosts wait for
			// later hits. A boost returns the boosted damage, of which the caller adds the rise.
			addBoost = boost[0](damage, this) - damage;
			RemoveBoostCallback = boost[0];
		}

		return addBoost;
	}

	public Func<float, MonsterBase, float> RemoveBoostCallback
	{
		set
		{
			if(boost.Contains(value))
				boost.Remove(value);
		}
	}

	public Func<float, MonsterBase, float> SetShieldCallback
	{
		set
		{
			shield.Add(value);
		}
	}

	public Func<float, MonsterBase, float> RemoveShieldCallback
	{
		set
		{	
			shield.Remove(value);
		}
	}

	/// <summary>
	/// Returns false only when the hit is evaded; it returns true even when the defense absorbs all
	/// of the damage.
	/// </summary>
	public bool TakeDamage(float damage, ElementAffinity element, MonsterBase attacker, bool isCrit)
	{
		Debug.Log("DAMAGE: " + damage);

		int levelDifferenceAttack = this.LVL - attacker.LVL;
		// Random.Range(0,100) gives 0 to 99, minus the level difference, and the hit is evaded
		// when that falls below AGI divided by a random 15 to 19. With AGI 90, divisor 18 and
		// equal levels, a roll below 5 evades. A higher-level defender evades more often.
		int evadeChance = UnityEngine.Random.Range(0, 100) - levelDifferenceAttack;

		if(evadeChance < this.AGI / UnityEngine.Random.Range(15, 20))
		{
			AnimateFloatingText("EVADED", 0, 1, FloatingTextDirection.up, string.Empty, Color.white);
			Debug.Log(MyGO + " has evaded");
			return false;
		}

		float damageAddShield = damage;

		//Defenders Shield
		if(shield.Count > 0)
		{
			for(int i = 0; i < shield.Count; i++)
				damageAddShield = shield[i](damage, attacker);
		}
			
		damage = ComputeElementalResistance(damageAddShield, element);

		//Victim Defense Calculation
		float defend = Mathf.Round((this.STR + AGI)/UnityEngine.Random.Range(7, 30)) + (levelDifferenceAttack * 1);

		// Defense is round((STR + AGI) / a random 7 to 29) plus the level difference. With STR 60,
		// AGI 40, divisor 10 and a difference of 2, defense is 12, so damage 50 deals 38. Damage
		// at or below the defense deals nothing.
		if(defend < damage)
		{
			Debug.Log(attacker.gameObject + " attacks for " + damage);
			Debug.Log(base.gameObject + " defends for " + defend);

			if(!isCrit)
				Debug.Log(attacker.gameObject + " deals " + (Mathf.Round(damage - defend)) + " to " + base.gameObject);
			else
				Debug.Log(attacker.gameObject + " deals " + (Mathf.Round(damage - defend)) + " CRIT DAMAGE to " + base.gameObject);

			//floating combat text
			float damageDealt = Mathf.Round(damage - defend);
			string colorTag = "[FFFFFF]";
			if(isCrit)
				colorTag = "[FF6600]";
			
			AnimateFloatingText(colorTag + damageDealt + "[-]", 0f, 1f, FloatingTextDirection.up, string.Empty, Color.white);
			// The HP setter may trigger the death sequence, so the hit animation plays only if the
			// monster survived.
			HP -= damageDealt;

			if(HP > 0)
			{
				MonsterDamaged md = Resource.Manager.RequestObject("MonsterDamaged", MyGO, string.Empty, true).GetComponent<MonsterDamaged>();
				md.transform.parent = null;
				md.PlayAnimation(MyGO);
			}				
		}

		return true;
	}

	public void RecoverHealth(float damage)
	{
		AnimateFloatingText("[00FF00]" + damage + "[-]", 0f, 1f, FloatingTextDirection.up, string.Empty, Color.white);
		HP += damage;
	}

	/// <summary>
	/// Called when the monster acts: clears both highlights. On a side with several monsters it
	/// cools down until the turn count plus 2; a lone monster never cools down, so its side can
	/// still act.
	/// </summary>
	public void MonsterOnCooldown()
	{
		if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
		{
			selectedEngkanto.PlayerSelected(false, spriteDepth);
			selectedEngkanto = null;
		}

		if(canBeSelect != null && Affiliation != Affiliation.enemy)
		{
			canBeSelect.Play(false, gameObject);
			canBeSelect = null;
		}

		if(CombatSetup.Manager.GetNoOfPlayers(Affiliation) > 1)
		{
			cdDuration = 2 + Combat.Manager.turnCount;
			hasAttacked = true;
		}
		else
			hasAttacked = false;
	}
		
	public void OnClick()
	{
		// Clicks count only on the player's turn, unless testMode is on.
		if(!disableClick)
		{
			if(Combat.Manager.currentTurn == Affiliation.player)
				MonsterIsClicked();
			else if(Combat.Manager.testMode)
				MonsterIsClicked();
		}
	}

	public void OnDoubleClick()
	{
		if(!disableDoubleClick && Combat.Manager.currentTurn == Affiliation.player)
		{
			// The info panel is not opened during target selection or at turn end.
			if(Combat.Manager.phase != CombatPhase.SelectTarget && Combat.Manager.phase != CombatPhase.EndTurn)
				Combat.Manager.ShowMonsterInfo(this, true);
		}
	}

	public void MonsterIsClicked()
	{
		// A ready, unstunned monster on the acting side becomes the caster during caster
		// selection. During skill or item selection, clickable monsters are registered as the
		// primary target.
		if(Combat.Manager.currentTurn == Affiliation && !hasAttacked && Combat.Manager.phase == CombatPhase.SelectCaster && !isBattling && !CheckStatusEffect(StatusAilment.stun))
		{
			if(canBeSelect != null && Affiliation != Affiliation.enemy)
			{
				canBeSelect.Play(false, gameObject);
				canBeSelect = null;
			}

			Combat.Manager.SelectCaster(MyGO, SkillList);
		}

		if(Combat.Manager.phase == CombatPhase.SelectSkill && !isBattling && isClickable)
		{
			Combat.Manager.RegisterPrimaryTarget(this);
			Combat.Manager.SelectTarget(MyGO);
		}

		if(Combat.Manager.phase == CombatPhase.SelectItem && isClickable)
		{
			Combat.Manager.RegisterPrimaryTarget(this);
			Combat.Manager.SelectTarget(MyGO);
		}
	}

	public virtual void BackToIdle()
	{
		//reset layer
		if(monsterSprite != null)
			monsterSprite.depth = spriteDepth;

		// A living monster ends the turn here; a dying one may already have changed the turn from
		// the HP setter.
		if(HP > 0)
		{
			Debug.Log("Back to Idle - Changed Turn " + HP + " " + name);
			Combat.Manager.ChangeTurn();
		}
	}

	public virtual void ExecuteAttackMove(Transform trans)
	{
		StartCoroutine(AnimateAttackMove(trans));
	}

	/// <summary>
	/// Starts the monster's cooldown, releases any previous attack module and shows the attack
	/// sprite. After 0.1 seconds it spawns an unparented MoveToAttack module toward the target,
	/// passing it the name ExecuteAttack and a 0.2 delay.
	/// </summary>
	public virtual IEnumerator AnimateAttackMove(Transform trans)
	{
		MonsterOnCooldown();

		if(attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);

		attackModule = null;
		MySprite.spriteName = AttackAnim;
		MySprite.MakePixelPerfect();

		yield return new WaitForSeconds(0.1f);
		attackModule = Resource.Manager.RequestObject("MoveToAttack", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
		attackModule.transform.parent = null;
		attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
	}

	public virtual IEnumerator ExecuteAttack()
	{
		// After 0.15 seconds the sprite returns to idle, and the skill named by
		// Combat.Manager.skill spawns at the target centre on the effects panel, rotated like this
		// monster. It is then initialised with this caster and the chosen targets and starts
		// dealing damage.
		yield return new WaitForSeconds(0.15f);
		MySprite.spriteName = IdleAnim;
		MySprite.MakePixelPerfect();

		executedSkill = Resource.Manager.RequestObject(Combat.Manager.skill, Combat.Manager.effectsPanel, string.Empty, true);
		executedSkill.transform.localPosition = Combat.Manager.centerPositionTarget;
		executedSkill.transform.localRotation = MyTrans.localRotation;

		SkillBase attackObj = executedSkill.GetComponent<SkillBase>();

		attackObj.Initializer(this, Combat.Manager.primaryTarget, Combat.Manager.targets);
		attackObj.DealingDamage();
	}
		
	public virtual void FinishAttack()
	{
		// Restores the parent hierarchy to the layer saved in InitializeMonsterBase, shows the
		// idle sprite and stops the attack module, passing it the name BackToIdle.
		CombatSetup.Manager.SetLayerRecursively(MyGO.transform.parent.gameObject, parentLayer);

		//revert to idle
		MySprite.spriteName = IdleAnim;
		MySprite.MakePixelPerfect();

		if(attackModule != null)
			attackModule.StopAnimationModule("BackToIdle");
	}
}
