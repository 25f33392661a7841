using UnityEngine;

/// <summary>
/// Singleton at the centre of the game: it keeps the UI map on show, the player's gold and name,
/// and the parties of the battle being loaded. It loads the saves once when the game boots.
/// </summary>
public class Game : MonoBehaviour {

	private static Game manager;

	public delegate void CurrentGameMap(GameMap gm);
	public static event CurrentGameMap currentGameMap;

	public delegate void UpdateAspectRatio(int i);
	public static event UpdateAspectRatio updateAspectRatio;

	public GameMap gameMap;
	public string sceneName = "MainGame";
	// The UI is laid out for this size; a narrower screen gets a taller UI height.
	public int manualWidth = 1280;
	public int manualHeight = 720;

	public bool appIsPaused;
	public bool ispurchasing;
	public bool isfbprocessing;
	public bool isReady;

	private string[] playerTeam;
	private int[] guestLevels;
	private string[] enemyTeam;
	private int[] enemyLevels;
	private int[] playerMonID;

	public static Game Manager{
		get{
			if(manager == null){
				manager = FindObjectOfType(typeof(Game)) as Game;

				if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/GameManager", typeof(GameObject)))).GetComponent<Game>();
					manager.gameObject.name = "GameManager";
				}
			}

			return manager;
		}
	}

	public void Awake(){
		DontDestroyOnLoad(gameObject);
		if(manager == null){
			manager = this;
		}
	}

	/// <summary>
	/// Runs once, after every manager of the first scene is awake: the saves are read back.
	/// </summary>
	public void Start(){
		SaveData.Manager.LoadMonsterSave();
		SaveData.Manager.LoadEquipments();
		Item.Manager.LoadItems();
		TimerMonitor.Manager.LoadGameTime();
		SaveData.Manager.LoadTrainingProgress();
		SaveData.Manager.LoadDeadEngkantoProgress();
		isReady = true;
	}

	public void OnApplicationPause(bool paused){
		appIsPaused = paused;
	}

	public int PlayerGold{
		get{ return SecurePrefs.GetInt("PlayerGold"); }
		set{ SecurePrefs.SetInt("PlayerGold", value); }
	}

	public string PlayerName{
		get{ return SecurePrefs.GetString("PlayerName"); }
		set{ SecurePrefs.SetString("PlayerName", value); }
	}

	public void UpdateGameMap(GameMap gm){
		gameMap = gm;
		if(currentGameMap != null){
			currentGameMap(gm);
		}
	}

	public void CheckAspectRatio(){
		int height = Mathf.Max(manualHeight, Mathf.RoundToInt(manualWidth * (float)Screen.height / Screen.width));
		if(updateAspectRatio != null){
			updateAspectRatio(height);
		}
	}

	/// <summary>
	/// The arrays are kept for the battle scene, which gets them once it is loaded; a restart of the
	/// battle reloads the scene and gets them again.
	/// </summary>
	public void LoadCombatScene(string[] playerTeam, int[] guestLevels, string[] enemyTeam, int[] enemyLevels, int[] playerMonID){
		this.playerTeam = playerTeam;
		this.guestLevels = guestLevels;
		this.enemyTeam = enemyTeam;
		this.enemyLevels = enemyLevels;
		this.playerMonID = playerMonID;
		UpdateGameMap(GameMap.combat);
		Application.LoadLevel(sceneName);
	}

	/// <summary>
	/// Back from a battle to the mission map it was started from.
	/// </summary>
	public void LoadMenuScene(){
		UpdateGameMap(GameMap.missionMap);
		Application.LoadLevel(sceneName);
	}

	public void OnLevelWasLoaded(int level){
		StartCoroutine(LevelLoaded());
	}

	/// <summary>
	/// Waits a frame, so that the kept managers have handled the load first (the pool drops the
	/// copies destroyed with the old scene) and the new scene has started.
	/// </summary>
	private System.Collections.IEnumerator LevelLoaded(){
		yield return null;
		if(gameMap == GameMap.combat){
			Combat.Manager.SetTeams(playerTeam, guestLevels, enemyTeam, enemyLevels, playerMonID);
		}else if(gameMap == GameMap.missionMap){
			Mission.Manager.LoadMap();
		}
	}
}
