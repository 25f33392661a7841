/*
 * Runs the battle's turn and selection flow as a scene singleton, and tells UI and other managers
 * about each step through static events. Each action (changing turn, or picking a caster, skill,
 * item or target) is stored first and handed to Dialogue.Manager.AuthorizeActivity. The matching
 * Authorize method applies it only when Dialogue runs that callback. The usual order is
 * SelectCaster, then SelectSkill or SelectItem (which clear targets and raise acquireTargets so
 * listeners can call RegisterTargets), then SelectTarget, which starts the move. The fields skill,
 * caster, targets, verifySkill and phase carry state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Combat : MonoBehaviour
{
	public bool testMode = false;
    public bool freeCost = false;
	public GameMap gameMap;
	public Color skillCostColor; //Color when showing affordable energy cost.
	public Color skillOutColor; //Color when showing an unexecutable skill/not enough mana cost.
	public Color skillLockedColor; //Color when showing a skill is locked.
	
	public Transform effectsPanel;
	
	//Combat Manager contains all possible data to store within a battle.
	public int roundCount = 0; //Acquired per completion of battle turns.
	public int turnCount = 0; //Acquired per completion of both player and enemy turn (starts at -1).
	public GameObject darken;
	public Affiliation currentTurn; //Player = 0, Enemy = 1.
	public CombatPhase phase; //When selecting a monster, skill, item or target.
	
	/// <summary>
	/// Filled by Skills.Manager.VerifySkill: index 0 is cast to TargetType, 1 to SkillType, and 3
	/// to SkillRange when the target is chosen.
	/// </summary>
	int[] verifySkill; //Current chosen skill's attributes.
	public string skill; //Current skill used.
	public TargetType tType; //Skill used targets whom?
	public SkillType sType; //Skill used to recover health or inflict damage?
	public MonsterBase caster; //Monster who will use chosen skill on chosen targets.
	public MonsterBase primaryTarget; //Primary target.
	public List<GameObject> partsList = new List<GameObject>();
	public List<MonsterBase> targets = new List<MonsterBase>(); //Monsters affected by chosen skill.
	public Vector3 centerPositionTarget; 
	public Transform enemyCenter;
	public Transform playerCenter;

	public MonsterBase itemCaster;
	public CameraShake cameraShake;
	public UICamera uiCamera;
	public TweenPosition upperArea;
	public TweenPosition lowerArea;
	public FloatingText floatingText;
	public GameObject battleShop;
	public SlotMachineMinigame slot_machine;
	private MonsterBase monCaptured;
	public GameObject victoryPopUP;
	public GameObject defeatPopUP;
	public GameObject pausePopUP;
	public List<string> capturedList = new List<string>();
	
	public delegate void ChangedTurn(int i);
	//All battle scripts apply their changes during current turn and next.
	public static event ChangedTurn changedTurn;
	
	public delegate void TriggerStatusEffects(int i);
	//Only some monsters' status ailments perform during the turn selected.
	public static event TriggerStatusEffects triggerStatus;
	
	public delegate void EnemyTurn();
	//Monsters not belonging to the player uses this. Enemy targets and skills are selected randomly.
	public static event EnemyTurn enemyTurn; 
	
	public delegate void SelectedCaster(GameObject go);
	//Communicates with other managers to act in their own environment.
	public static event SelectedCaster selectedCaster;
	
	/// <summary>
	/// Sent with a null caster through loadSkills to reset the skill bar at start, on reset and at
	/// every turn change.
	/// </summary>
	private string[] loadSkillReset = new string[] {"skillbox", "skillbox", "skillbox", "skillbox"};
	public delegate void LoadSkills(MonsterBase caster, string[] skillname);
	public static event LoadSkills loadSkills;
	
	public delegate void AcquireTargets(TargetType t, SkillType s);
	public static event AcquireTargets acquireTargets;
	
	public delegate void ButtonSelected(string name);
	public static event ButtonSelected buttonSelected;
	
    public delegate void SkillInfoContent(string name, bool boo);
    public static event SkillInfoContent skillInfoContent;
	
    public delegate void MonsterStatsInfo(MonsterBase mb, bool boo);
    public static event MonsterStatsInfo monsterStatsInfo;
	
	public delegate void OpenedBattleshop(bool boo);
	public static event OpenedBattleshop openedBattleshop;
	
	public delegate void GameIsPaused(bool boo);
	public static event GameIsPaused gameIsPaused;
	
    public delegate void BeginBattle(bool boo);
    public static event BeginBattle beginBattle;
	
	private static Combat manager;
	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a copy of the Resources
	/// prefab System/CombatManager renamed CombatManager.
	/// </summary>
	public static Combat Manager
	{
		get
		{
			if (manager == null)
			{
				manager = FindObjectOfType(typeof(Combat)) as Combat;	//Object holding combat manager's script.
				
				if (manager == null)
				{
					manager = (Instantiate(Resources.Load("System/CombatManager", typeof(GameObject))) as GameObject).GetComponent<Combat>();									
					manager.gameObject.name = "CombatManager";
				}
			}
			
			return manager;
		}
	}
	
	/// <summary>
	/// Handler for Game.currentGameMap: parts are shown only when the announced map is this
	/// combat's gameMap, and hidden for any other map.
	/// </summary>
	public void currentGameMap(GameMap gm)
	{
		if(gm != gameMap)
		{
			DeactivateParts();
		}
		else
		{
			ActivateParts();
		}
	}
	
	public void ActivateParts()
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			partsList[i].SetActive(true);
		}
	}
	
	public void DeactivateParts()
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			partsList[i].SetActive(false);
		}
	}

	/// <summary>
	/// CheckAspectRatio runs after the subscription, so a height it broadcasts reaches
	/// updateAspectRatio.
	/// </summary>
	public void Awake()
	{
		if(manager == null)
		{
			manager = this;
		}
		Game.currentGameMap += currentGameMap;
		Game.updateAspectRatio += updateAspectRatio;
		Game.Manager.CheckAspectRatio();
	}
	
	public void updateAspectRatio(int i)
	{
		GetComponent<UIRoot>().manualHeight = i;
	}
	
	/// <summary>
	/// Removes the same handlers Awake added, so Game stops calling a destroyed manager.
	/// </summary>
	public void OnDestroy()
	{
		Game.currentGameMap -= currentGameMap;
		Game.updateAspectRatio -= updateAspectRatio;
	}
	
	public void Start()
	{
		if (loadSkills != null)
		{
			loadSkills(null, loadSkillReset);
		}
		
		itemCaster.InitializeMonsterBase ();
	}
	
	/// <summary>
	/// Leaves the state one step before the first turn: ChangeTurn then flips enemy to player and
	/// raises roundCount and turnCount from -1 to 0, so the battle opens on the player's turn 0.
	/// </summary>
	public void ResetEverything()
	{
		if (loadSkills != null)
		{
			loadSkills(null, loadSkillReset);
		}
		currentTurn = Affiliation.enemy;
		roundCount = turnCount = -1;
		phase = CombatPhase.SelectCaster;
		skill = string.Empty;
	}
	
	/// <summary>
	/// Exposes the static event delegates to other classes; the value is null when nothing is
	/// subscribed.
	/// </summary>
	public ChangedTurn CT
	{
		get { return changedTurn; }
	}
	
	public TriggerStatusEffects	TS
	{
		get { return triggerStatus; }
	}

    public void ChangeTurn()
	{
		darken.SetActive(false);
		StartCoroutine(ChangingTurn());
	}
	
	/// <summary>
	/// Going from enemy to player also counts a round, so a player turn followed by an enemy turn
	/// raises turnCount by two and roundCount by one.
	/// </summary>
	public IEnumerator ChangingTurn()
	{
		yield return new WaitForEndOfFrame();
		
		if (currentTurn == Affiliation.player)
		{
			currentTurn = Affiliation.enemy;
		}
		else if (currentTurn == Affiliation.enemy)
		{
			currentTurn = Affiliation.player;
			roundCount++;
		}

		turnCount++;
		
		Dialogue.Manager.AuthorizeActivity(AuthorizeChangingTurn);
	}
	
	/// <summary>
	/// Status effects fire before changedTurn listeners, and a listener may call ChangeTurn again
	/// (CombatSetup does when every player monster is done). Phase and skill bar are reset before
	/// enemyTurn fires so the enemy's selections start clean.
	/// </summary>
	public void AuthorizeChangingTurn()
	{
		if (triggerStatus != null)
		{
			triggerStatus(turnCount);
		}
		
		if (changedTurn != null)
		{
			changedTurn(turnCount);
		}
		
		phase = CombatPhase.SelectCaster;
		
		if (beginBattle != null)
		{
			beginBattle(false);
		}

		if (loadSkills != null)
		{
			loadSkills(null, loadSkillReset);
		}
		
		if (currentTurn == Affiliation.enemy && enemyTurn != null)
		{
			enemyTurn();
		}
    }
	
	private string[] storedSkillList = new string[0];
	/// <summary>
	/// Clears any pending skill first. caster is updated only when selectedCaster has a subscriber,
	/// and AuthorizeSelectedCaster then uses that caster.
	/// </summary>
	public void SelectCaster(GameObject go, string[] skillList)
	{
		ReselectSkill();
		storedSkillList = new string[]{};
		
		darken.SetActive(true);
		
		if (selectedCaster != null)
		{
			caster = go.GetComponent<MonsterBase>();  
		}
		
		storedSkillList = skillList;
		
		Dialogue.Manager.AuthorizeActivity(AuthorizeSelectedCaster);
	}
	
	public void AuthorizeSelectedCaster()
	{
		if (selectedCaster != null)
		{
			selectedCaster(caster.gameObject);
		}
		
		storedSkillList = Skills.Manager.SortSkillsByLevel(storedSkillList);
		//load the sorted array into loadSkills event.
		if (loadSkills != null)
		{
			loadSkills(caster, storedSkillList);
		}
		
		// On the player's turn the menu tweens play with false; AuthorizeSelectedTarget plays them
		// with true.
		if (currentTurn == Affiliation.player)
		{
			ToggleBattleMenu(false);
		}
		
	}
	
	/// <summary>
	/// Raises loadSkills directly, with no authorization step and no change to caster or phase.
	/// </summary>
	public void RigLoadSkills(MonsterBase mb, string[] skills)
	{
		if (loadSkills != null)
		{
			loadSkills(mb, skills);
		}
	}
	
	public void SelectSkill(string skillname)
	{
		skill = skillname;
		Dialogue.Manager.AuthorizeActivity(AuthorizeSelectedSkill);
	}
	
	/// <summary>
	/// targets is replaced with an empty list before acquireTargets fires, so RegisterTargets calls
	/// made by its listeners fill the list for this skill. The SelectSkill phase later sends
	/// AuthorizeSelectedTarget down the skill branch.
	/// </summary>
	public void AuthorizeSelectedSkill()
	{
		phase = CombatPhase.SelectSkill;
		
		verifySkill = Skills.Manager.VerifySkill(skill);
		
		targets = new List<MonsterBase>();
		
		tType = (TargetType)verifySkill[0];
		
		sType = (SkillType)verifySkill[1];
		
		if (acquireTargets != null)
		{
			acquireTargets(tType, sType);
		}
		
		if (buttonSelected != null)
		{
			buttonSelected(skill);
		}
		
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
	}
	
	public void ShowSkillPopUp(string skillname, bool boo)
	{	
		if (skillInfoContent != null)
		{
			skillInfoContent(skillname, boo);
		}
	}
	
	public void ShowMonsterInfo(MonsterBase mb, bool boo)
	{	
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(mb, boo);
		}
	}
	
	public void SelectItem(string itemname)
	{
		skill = itemname;
		Dialogue.Manager.AuthorizeActivity(AuthorizeSelectedItem);
	}
	
	/// <summary>
	/// Same steps as AuthorizeSelectedSkill with the item name held in skill; the SelectItem phase
	/// sends AuthorizeSelectedTarget down the item branch.
	/// </summary>
	public void AuthorizeSelectedItem()
	{
		phase = CombatPhase.SelectItem;
		
		verifySkill = Skills.Manager.VerifySkill(skill);
		
		targets = new List<MonsterBase>();
		
		tType = (TargetType)verifySkill[0];
		
		sType = (SkillType)verifySkill[1];
		
		if (acquireTargets != null)
		{
			acquireTargets(tType, sType);
		}
		
		if (buttonSelected != null)
		{
			buttonSelected(skill);
		}
		
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
	}
	
	/// <summary>
	/// Returns to caster selection and tells skillInfoContent listeners to clear, with an empty
	/// name and false.
	/// </summary>
	public void ReselectSkill()
	{
		phase = CombatPhase.SelectCaster;
		skill = string.Empty;

		if (skillInfoContent != null)
		{
			skillInfoContent(string.Empty, false);
		}
	}
	
	/// <summary>
	/// A monster registered twice is kept once.
	/// </summary>
	public void RegisterTargets(MonsterBase go)
	{
		if (!targets.Contains(go))
		{
			targets.Add(go);
		}
	}
	
	public void RegisterPrimaryTarget(MonsterBase go)
	{
		primaryTarget = go;
	}

    /// <summary>
    /// The map is announced and state reset before the team arrays reach CombatSetup, whose
    /// InitializeCombatSetup spawns both sides and ends by calling ChangeTurn. The level and ID
    /// arrays are read at the same slot index as the team names.
    /// </summary>
    public void SetTeams(string[] playerTeam, int[] guestLevels, string[] enemyTeam, int[] enemyLevels, int[] playerMonID)
    {
		Game.Manager.UpdateGameMap(gameMap);
        ResetEverything();
		CombatSetup.Manager.playerPartyList = playerTeam;
        CombatSetup.Manager.playerMonId = playerMonID;
        CombatSetup.Manager.enemyPartyList = enemyTeam;
        CombatSetup.Manager.guestLevels = guestLevels;
        CombatSetup.Manager.enemyLevels = enemyLevels;
		CombatSetup.Manager.InitializeCombatSetup();
    }
	
	GameObject storedGo;
	
	public void SelectTarget(GameObject go)
	{
		storedGo = go;
		Dialogue.Manager.AuthorizeActivity(AuthorizeSelectedTarget);
	}
	
	public void AuthorizeSelectedTarget()
	{
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
		
		centerPositionTarget = Vector3.zero; //Camera focus for skill Animation.
		
		// With no registered targets the focus stays at zero; otherwise it is the center of the
		// side opposite the one whose turn it is.
		if (targets.Count > 0)
		{
			if (currentTurn == Affiliation.player)
			{
				centerPositionTarget = CombatSetup.Manager.EnemyPartyCenter.position;
			}
			else if (currentTurn == Affiliation.enemy)
			{
				centerPositionTarget = CombatSetup.Manager.PlayerPartyCenter.position;
			}
		}
		
		// Only the skill and item phases start a move; in any other phase the method just plays
		// the menu tweens.
		if(phase == CombatPhase.SelectSkill)
		{
			phase = CombatPhase.SelectTarget;
		    Transform targetPoint;
			
			// A stationary skill aims at a point taken from the caster's own position and ignores the
			// clicked target.
			if(verifySkill[3] == (int)SkillRange.stationary)
			{
				targetPoint = CombatSetup.Manager.GetTargetPoint(caster.gameObject, (SkillRange)verifySkill[3]);
			}
			else
			{
		    	targetPoint = CombatSetup.Manager.GetTargetPoint(storedGo, (SkillRange)verifySkill[3]);
			}
			
		    if (beginBattle != null)
		    {
		        beginBattle(true);
		    }
			
			// The caster receives the target point Transform, while the item branch passes
			// itemCaster the item name instead.
			caster.SendMessage("ExecuteAttackMove", targetPoint, SendMessageOptions.DontRequireReceiver);
		}
		else if(phase == CombatPhase.SelectItem)
		{
			phase = CombatPhase.SelectTarget;
			Item.Manager.ConsumeItem(skill);
			
			itemCaster.SendMessage("ExecuteAttackMove", skill, SendMessageOptions.DontRequireReceiver);
		}
		
		ToggleBattleMenu(true);
	}
	
	/// <summary>
	/// Toggles on the pause popup's active state: showing it sets timeScale to 0, hiding it
	/// restores 1, and gameIsPaused receives the new state.
	/// </summary>
	public void TogglePauseGame()
	{
		if (!pausePopUP.activeSelf)
		{
			Debug.Log("PauseGame");
			pausePopUP.SetActive(true);
        	Time.timeScale = 0;
		}
		else
		{
			pausePopUP.SetActive(false);
			Time.timeScale = 1;
		}
		
		if (gameIsPaused != null)
		{
			gameIsPaused(pausePopUP.activeSelf);
		}
		
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
	}
	
	/// <summary>
	/// Scaled time stops after the popup tween starts, so EndGame or RestartGame must set timeScale
	/// back to 1.
	/// </summary>
	public void DeclareDefeat()
	{
		Audio.Manager.PlayMusic("Defeat");
		
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}

        Debug.Log("Defeat");
        defeatPopUP.SendMessage("TweenDefeat", SendMessageOptions.DontRequireReceiver);
        Time.timeScale = 0;
	}
	
	public void DeclareVictory()
	{
		Audio.Manager.PlayMusic("Victory");
		
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
		
        Debug.Log("Victory");
        victoryPopUP.SendMessage("TweenVictory", SendMessageOptions.DontRequireReceiver);
        Time.timeScale = 0;
	}
	
	public void EndGame()
	{
		Time.timeScale = 1;
		Game.Manager.UpdateGameMap(gameMap);
		Game.Manager.LoadMenuScene();
	}
	
	/// <summary>
	/// Acts only on the player's turn: it ends the turn, then flips the pause state, which closes
	/// the pause popup when it is open.
	/// </summary>
	public void PassGame()
	{
		if (currentTurn == Affiliation.player)
		{
			ChangeTurn();
			TogglePauseGame();
		}
	}
	
	public void RestartGame()
	{
		Time.timeScale = 1;
		Game.Manager.UpdateGameMap(gameMap);
		Application.LoadLevel("MainGame");
	}
	
	/// <summary>
	/// Remembers the monster for MonsterCaptureSuccess and starts the slot machine with its current
	/// HP, base HP and capture chance.
	/// </summary>
	public void PlayMonsterCapture(MonsterBase mb)
	{
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
		
		monCaptured = mb;
		slot_machine.gameObject.SetActive(true);
		slot_machine.InitializeSlotMachine(mb.HP, mb.BaseHP, mb.CaptureChance);
	}
	
	/// <summary>
	/// Adds the monster saved by PlayMonsterCapture to the collection; both outcomes hide the slot
	/// machine and end the turn.
	/// </summary>
	public void MonsterCaptureSuccess()
	{
		floatingText.PlayFloatingText("Capture Success!", 0f, 1f, FloatingTextDirection.up, string.Empty, Color.white);
		Debug.Log("Capture Success!");
		slot_machine.gameObject.SetActive(false);
		MonsterCollection.Manager.CaptureToCollection(monCaptured);
		ChangeTurn();
	}
	
	public void MonsterCaptureFailed()
	{
		floatingText.PlayFloatingText("Capture Failed!", 0f, 1f, FloatingTextDirection.up, string.Empty, Color.white);
		Debug.Log("Capture Failed!");
		slot_machine.gameObject.SetActive(false);
		ChangeTurn();
	}
	
	public void ToggleBattleShop()
	{
		if (!battleShop.activeSelf)
		{
			battleShop.SetActive(true);
		}
		else
		{
			battleShop.SetActive(false);
		}
		
		if (openedBattleshop != null)
		{
			openedBattleshop(battleShop.activeSelf);
		}
		
		if (monsterStatsInfo != null)
		{
			monsterStatsInfo(null, false);
		}
	}
	
	public void ToggleBattleMenu(bool boo)
	{
		upperArea.Play(boo);
		lowerArea.Play(boo);
	}
	
	public void ToggleUiCamera(bool boo)
	{
		uiCamera.enabled = boo;
	}
}
