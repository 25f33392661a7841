/*
 * Spawns both parties into fixed slot transforms for a battle, then answers position, party and
 * target queries for the rest of the fight. Combat.SetTeams fills the name, ID and level arrays
 * and calls InitializeCombatSetup, which spawns players, then enemies, then the mission
 * background, and finally calls Combat.Manager.ChangeTurn to start play. PlayerParty and
 * EnemyParty are the live lists: MonsterDeath removes entries and starts victory or defeat, and
 * the random attacker and target pickers read them. On each turn change it checks whether all
 * player monsters are done and, if so, passes the turn on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CombatSetup : Identity
{
    
	private static CombatSetup manager; //Singleton instance.
	
	public Transform heroPoint;
	/// <summary>
	/// GetTargetPoint finds a monster's slot by comparing its parent transform with these.
	/// </summary>
	public Transform[] PlayerPartyPositions;
	public Transform[] EnemyPartyPositions;
	/// <summary>
	/// Indexed by the same slot index as the party positions.
	/// </summary>
	public Transform[] PlayerPartySide;
	public Transform PlayerPartyCenter;
	public Transform RangedPlayerPartyCenter;
	public Transform[] EnemyPartySide;
	public Transform EnemyPartyCenter;
	public Transform RangedEnemyPartyCenter;
	/// <summary>
	/// Shared by both sides at the same slot index.
	/// </summary>
	public Transform[] RangedArea;
	
	public Transform bgParent; //Hold background image/prefab here
	
	public string[] playerPartyList = new string[3]; //Holds player party list.
    /// <summary>
    /// -1 marks a guest whose level comes from guestLevels at the same slot; any other value is
    /// looked up in MonsterCollection.
    /// </summary>
    public int[] playerMonId = new int[3];
    public string[] enemyPartyList = new string[3]; //Holds enemy party list.
	
	public int[] guestLevels = new int[3];
	public int[] enemyLevels = new int[3];

    public Transform[] playerstatparent;
    public Transform[] enemystatparent;

	
	public List<MonsterBase> PlayerParty = new List<MonsterBase>();
	public List<MonsterBase> EnemyParty = new List<MonsterBase>();
	
	//Instantiates manager.
	public static CombatSetup Manager
	{
		// Only searches the scene; unlike Combat.Manager it creates nothing and can return null.
		get
		{
			if (manager == null)
			{
				manager = FindObjectOfType(typeof(CombatSetup)) as CombatSetup;	//Object holding combat setup's script.
			}
			
			return manager;
		}
	}
    public void Awake()
    {
        base.Awake();
        if (manager == null)
        {
            manager = this;
        }
    }

    /// <summary>
    /// The changedTurn subscription follows the base class's register and unregister calls.
    /// </summary>
    public override void RegisterThis()
    {
        base.RegisterThis();
        Combat.changedTurn += changedTurn;
    }

    public override void UnregisterThis()
    {
        base.UnregisterThis();
        Combat.changedTurn -= changedTurn;
    }

    /// <summary>
    /// Counts active player monsters that are stunned or have already attacked. An attack counts
    /// only when the party has more than one member, so a lone monster does not trigger this pass
    /// unless stunned. Example: three active members, two attacked and one stunned, gives 3 &gt;= 3
    /// and ChangeTurn runs.
    /// </summary>
    public void changedTurn(int i)
    {
        if (Combat.Manager.currentTurn == Affiliation.player)
        {
            int doneCount = 0;
            for (int j = 0; j < PlayerParty.Count; j++)
            {
                if (PlayerParty[j].gameObject.activeSelf)
                {
                    if (PlayerParty[j].CheckStatusEffect(StatusAilment.stun) || ((PlayerParty[j].hasAttacked) && PlayerParty.Count != 1))
                    {
                        doneCount++;
                    }
                }
            }
            // Inactive members never add to doneCount, so one inactive member stops the automatic pass.
            if (doneCount >= PlayerParty.Count)
            {
                Combat.Manager.ChangeTurn();
            }
        }


    }
	
	/// <summary>
	/// ChangeTurn is called last, after both parties and the background exist, so the first turn's
	/// listeners see them.
	/// </summary>
	public void InitializeCombatSetup()
	{
		InitializePlayers();
		
		InitializeEnemies();
		
		int missionIndex = Mission.Manager.selectedMission;
		Transform newBg = Resource.Manager.RequestObject(Mission.Manager.missionSheet[missionIndex].background
		                           , bgParent, string.Empty, true).transform;
		newBg.SendMessage("MakePixelPerfect", SendMessageOptions.DontRequireReceiver);
		
		Combat.Manager.ChangeTurn();
		
	}
	
	/// <summary>
	/// Resets the static player count and the list before spawning. Slots whose name is
	/// string.Empty are skipped, so list positions can trail slot indexes; each new monster is
	/// addressed as the last list element while i still indexes the slot arrays.
	/// </summary>
	public void InitializePlayers()
	{
		Audio.Manager.PlayMusic("BattleBGM");
		MonsterBase.NumberOfPlayers = 0;
		PlayerParty = new List<MonsterBase>();
		
		for(int i = 0; i < playerPartyList.Length; i++)
		{

            if (playerPartyList[i] != string.Empty)
            {
                GameObject monsterGO = Resource.Manager.RequestObject(playerPartyList[i], PlayerPartyPositions[i], string.Empty, true);
                // The whole spawned hierarchy, inactive children included, takes the slot's layer
                // and local scale.
                SetLayerRecursively(monsterGO, PlayerPartyPositions[i].gameObject.layer);
                monsterGO.transform.localScale = PlayerPartyPositions[i].localScale;
                PlayerParty.Add(monsterGO.GetComponent<MonsterBase>());

                if (playerMonId[i] == -1)
                {
                    PlayerParty[PlayerParty.Count - 1].isGuest = true;
                    PlayerParty[PlayerParty.Count - 1].BaseLVL = guestLevels[i];
                }
                else
                {
                    PlayerParty[PlayerParty.Count - 1].monsterID = MonsterCollection.Manager.GetMonsterIndex(playerMonId[i]);
                }

                PlayerParty[PlayerParty.Count - 1].monstername = (string)Monster.Manager.GetMonsterInfo(playerPartyList[i], MonsterInfoType.name);
                PlayerParty[PlayerParty.Count - 1].Affiliation = Affiliation.player;

                // Slot 0 gets depth 4, slot 1 depth 2, slot 2 depth 6; InitializeMonsterBase runs
                // after name, affiliation and depth are set.
                if (i == 0)
                {
                    PlayerParty[PlayerParty.Count - 1].spriteDepth = 4;
                }
                if (i == 1)
                {
                    PlayerParty[PlayerParty.Count - 1].spriteDepth = 2;
                }
                if (i == 2)
                {
                    PlayerParty[PlayerParty.Count - 1].spriteDepth = 6;
                }
                PlayerParty[PlayerParty.Count - 1].InitializeMonsterBase();
            }
		}
	}
	
	/// <summary>
	/// Same as InitializePlayers without guest or collection IDs: every enemy's level comes from
	/// enemyLevels at its slot.
	/// </summary>
	public void InitializeEnemies()
	{
		MonsterBase.NumberOfEnemies = 0;
		EnemyParty = new List<MonsterBase>();
		
		for(int i = 0; i < enemyPartyList.Length; i++)
		{

            if (enemyPartyList[i] != string.Empty)
            {
                GameObject monsterGO = Resource.Manager.RequestObject(enemyPartyList[i], EnemyPartyPositions[i], string.Empty, true);
                SetLayerRecursively(monsterGO, EnemyPartyPositions[i].gameObject.layer);
                monsterGO.transform.localScale = EnemyPartyPositions[i].localScale;
                EnemyParty.Add(monsterGO.GetComponent<MonsterBase>());
                EnemyParty[EnemyParty.Count - 1].BaseLVL = enemyLevels[i];
                EnemyParty[EnemyParty.Count - 1].monstername = (string)Monster.Manager.GetMonsterInfo(enemyPartyList[i], MonsterInfoType.name);
                EnemyParty[EnemyParty.Count - 1].Affiliation = Affiliation.enemy;

                if (i == 0)
                {
                    EnemyParty[EnemyParty.Count - 1].spriteDepth = 4;
                }
                if (i == 1)
                {
                    EnemyParty[EnemyParty.Count - 1].spriteDepth = 2;
                }
                if (i == 2)
                {
                    EnemyParty[EnemyParty.Count - 1].spriteDepth = 6;
                }
                EnemyParty[EnemyParty.Count - 1].InitializeMonsterBase();
            }
		}
	}
	
	/// <summary>
	/// Picks a destination by range from the slot whose transform is the monster's parent: melee
	/// uses that slot's side point, ranged the shared RangedArea entry, grouped ranges the side's
	/// center, stationary the slot itself. A monster parented to heroPoint matches at i = 0, so it
	/// gets slot 0's side and ranged points, and stationary returns heroPoint. Returns null when no
	/// slot matches.
	/// </summary>
	public Transform GetTargetPoint(GameObject go, SkillRange sRange)
	{
		
        for(int i = 0; i < PlayerPartyPositions.Length; i++)
        {
            if (PlayerPartyPositions[i] == go.transform.parent || heroPoint == go.transform.parent)
            {
				switch (sRange)
				{
					case SkillRange.melee:
					{
						return PlayerPartySide[i];
					}
					case SkillRange.ranged:
					{
						return RangedArea[i];
					}
					case SkillRange.groupedMelee:
					{
						return PlayerPartyCenter;
					}
					case SkillRange.groupedRanged:
					{
						return RangedPlayerPartyCenter;
					}
					case SkillRange.stationary:
					{
                        if (heroPoint == go.transform.parent)
                        {
                            return heroPoint;
                        }
                        else
                        {
						    return PlayerPartyPositions[i];
                        }
					}
				}
            }
		}
		
		for(int i = 0; i < EnemyPartyPositions.Length; i++)
		{
			if (EnemyPartyPositions[i] == go.transform.parent)
			{
				switch (sRange)
				{
					case SkillRange.melee:
					{
						return EnemyPartySide[i];
					}
					case SkillRange.ranged:
					{
						return RangedArea[i];
					}
					case SkillRange.groupedMelee:
					{
						return EnemyPartyCenter;
					}
					case SkillRange.groupedRanged:
					{
						return RangedEnemyPartyCenter;
					}
					case SkillRange.stationary:
					{
						return EnemyPartyPositions[i];
					}
				}
            }
		}
        
		return null;
	}
	
	/// <summary>
	/// Releases and removes the monster only if its party still lists it, so a repeated call does
	/// nothing. The end of battle rests on the static MonsterBase counters reading zero here, not
	/// on the list being empty. Guests are not reported to DeathMonitorController.
	/// </summary>
	public void MonsterDeath(MonsterBase mb, Affiliation affiliation)
	{
        if (affiliation == Affiliation.player)
        {
            if (PlayerParty.Contains(mb))
            {
                if (Resource.Manager != null)
                    Resource.Manager.ReleaseObject(mb.gameObject);
                PlayerParty.Remove(mb);
				
				if (DeathMonitorController.Instance != null && !mb.isGuest)
				{
					DeathMonitorController.Instance.RegisterDeadEngkanto(mb.monsterID);
				}

                if (MonsterBase.NumberOfPlayers == 0)
                {
                    PlayDefeat();
                }
            }
        }
        else if (affiliation == Affiliation.enemy)
        {
            if (EnemyParty.Contains(mb))
            {
                if (Resource.Manager != null)
                    Resource.Manager.ReleaseObject(mb.gameObject);
                EnemyParty.Remove(mb);

                if (MonsterBase.NumberOfEnemies == 0)
                {
                    PlayVictory();
                }
            }
        }
	}
    /// <summary>
    /// Region progress is saved at once; the victory popup follows after the one-second wait in
    /// PlayerVictorious.
    /// </summary>
    public void PlayVictory()
    {
		Mission.Manager.SaveRegionProgress();
        StartCoroutine(PlayerVictorious());
    }
    public void PlayDefeat()
    {
        StartCoroutine(PlayerDefeated());
    }
	
	/// <summary>
	/// Walks both lists backwards so a removal does not shift entries still to visit; null entries
	/// are left in place.
	/// </summary>
	public void HideAllCharacters()
	{
		for (int i = PlayerParty.Count - 1; i >= 0; i--)
		{
			if (PlayerParty[i] != null)
			{
                if (Resource.Manager != null)
                    Resource.Manager.ReleaseObject(PlayerParty[i].gameObject);
                PlayerParty.Remove(PlayerParty[i]);
			}
		}
		
		for (int i = EnemyParty.Count - 1; i >= 0; i--)
		{
			if (EnemyParty[i] != null)
			{
                if (Resource.Manager != null)
                    Resource.Manager.ReleaseObject(EnemyParty[i].gameObject);
                EnemyParty.Remove(EnemyParty[i]);
			}
		}
		
	}
	
	public IEnumerator PlayerDefeated()
	{
		yield return new WaitForSeconds(1);
		Combat.Manager.DeclareDefeat();
	}
	
	public IEnumerator PlayerVictorious()
	{
		yield return new WaitForSeconds(1);
		Combat.Manager.DeclareVictory();
	}
	
	/// <summary>
	/// Reads the static MonsterBase counters; any other affiliation gives 0.
	/// </summary>
	public int GetNoOfPlayers(Affiliation affiliation)
	{
		if (affiliation == Affiliation.player)
		{
			return MonsterBase.NumberOfPlayers;
		}
		else if (affiliation == Affiliation.enemy)
		{
            return MonsterBase.NumberOfEnemies;
		}
		
		return 0;
	}
	
	public List<MonsterBase> GetPlayerParty()
	{
		return PlayerParty;
	}
	
	public List<MonsterBase> GetEnemyParty()
	{
		return EnemyParty;
	}
	
	/// <summary>
	/// Picks uniformly among enemies whose CheckAttackerAvailability is true, and returns null when
	/// none is.
	/// </summary>
	public MonsterBase GetEnemyAttacker()
	{
		List<MonsterBase> attreturn = new List<MonsterBase>();
		
		for (int i = 0; i < EnemyParty.Count; i++)
		{
			if (EnemyParty[i] != null)
			{
				if (EnemyParty[i].CheckAttackerAvailability)
				{
					attreturn.Add(EnemyParty[i]);
				}
			}
		}

		if (attreturn.Count > 0)
		{
			return attreturn[Random.Range(0, attreturn.Count)];
		}
		
		return null;
	}
	
	/// <summary>
	/// Pools available defenders from both parties, player monsters first, and picks one uniformly,
	/// so an enemy can be chosen too. Returns null when none is available.
	/// </summary>
	public MonsterBase GetTargets()
	{	
		List<MonsterBase> tarreturn = new List<MonsterBase>();
		
		for (int j = 0; j < PlayerParty.Count; j++)
		{
			if (PlayerParty[j] != null)
			{
				if (PlayerParty[j].CheckDefenderAvailability)
				{
					tarreturn.Add(PlayerParty[j]);
				}
			}
		}
			
		for (int k = 0; k < EnemyParty.Count; k++)
		{
			if (EnemyParty[k] != null)
			{
				if (EnemyParty[k].CheckDefenderAvailability)
				{
					tarreturn.Add(EnemyParty[k]);
				}
			}
		}
		
		if (tarreturn.Count > 0)
        {
            return tarreturn[Random.Range(0, tarreturn.Count)];
        }
		
		return null;
	}
	
	/// <summary>
	/// expIndivReward is read at each party index, so it needs at least PlayerParty.Count entries;
	/// result slots past the party size stay null. A monster whose LVL is higher after EXP is
	/// assigned gets LEVEL UP!, any other gets 0 EXP.
	/// </summary>
	public string[] UpdateMonsterExp(int[] expIndivReward)
	{
		string[] levelStatus = new string[expIndivReward.Length]; 
		
		for(int i = 0; i < PlayerParty.Count; i++)
		{
			int prevLVL = PlayerParty[i].LVL;
			PlayerParty[i].EXP = expIndivReward[i];
			
			if(prevLVL < PlayerParty[i].LVL)
			{
				levelStatus[i] = "LEVEL UP!";
			}
			else
			{
				levelStatus[i] = "0 EXP";
			}
		}
		
		return levelStatus;
	}
	
	/// <summary>
	/// Passing true includes inactive children as well as the object itself.
	/// </summary>
	public void SetLayerRecursively(GameObject go, int layerNumber)
	{ 
	     foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) 
	     {
	         trans.gameObject.layer = layerNumber;
	     }
	}

    /// <summary>
    /// Maps a layer to a stat bar parent for the given side: 13 gives index 2, 14 index 0 and 15
    /// index 1. Any other layer or affiliation falls back to MyTrans.
    /// </summary>
    public Transform StatBarPositions(Affiliation affil, int layer)
    {
        Transform statParent = MyTrans;
        if (affil == Affiliation.player)
        {
            switch (layer)
            {
                case 13:
                    statParent = playerstatparent[2];
                    break;
                case 14:
                    statParent = playerstatparent[0];
                    break;
                case 15:
                    statParent = playerstatparent[1];
                    break;
            }
        }
        if (affil == Affiliation.enemy)
        {
            switch (layer)
            {
                case 13:
                    statParent = enemystatparent[2];
                    break;
                case 14:
                    statParent = enemystatparent[0];
                    break;
                case 15:
                    statParent = enemystatparent[1];
                    break;
            }
        }
        return statParent;
    }
}
