/*
 * Runs the battle-selection popup: it slides the popup in and out with chained NGUI tweens, fills
 * the enemy and player party slots, tracks which player slots are free, and in StartStage builds
 * the party arrays and loads combat. Opening runs TweenPopup, whose tween calls
 * TweenEngkantoVersus by name, whose last tween calls ClearSelectionLock. Closing runs
 * UnTweenEngkantoVersus, then UnTweenPopup, then CloseBattleSelection. Slot state lives in the
 * parallel arrays guestIndex (slot holds a fixed guest) and accessibleIndex (slot is free), which
 * InitializeBattleButtons sets and SelectEngkanto, UnSelectEngkanto and StartStage read.
 */
using UnityEngine;

public class BattleSelectionController : MonoBehaviour {
    public delegate void EngkantoIsSelected(BattleSelectBtnController selectedEngkanto, bool boo);
    /// <summary>
    /// Raised with true when a button is placed in a slot and with false when it is taken out; each
    /// button compares the argument to itself to set isSelected.
    /// </summary>
    public event EngkantoIsSelected engkantoIsSelected;

    public delegate void SetPartyMember(BattleSelectBtnController selectedEngkanto, int index);
    /// <summary>
    /// Carries the slot index, from 0 to 2, that SelectEngkanto assigned to the button.
    /// </summary>
    public event SetPartyMember setPartyMember;

    public UITweener battleSelectTweener;
    public GameObject backButton;
    public GameObject startGameButton;
    public GameObject partySelect;
    public UILabel header;
    public bool selectionLock;
    private float tweenDuration = 0.4f;

    private Vector3 startPosition;

    public void Awake() {
        // Captured once so ResetBattlePopup can return the popup to its scene position.
        startPosition = transform.localPosition;
    }

    public void OnEnable() {
        Debug.Log("ResetBattlePopup");
        ResetBattlePopup();
    }

    #region TWEEN FUNCTIONS
    /// <summary>
    /// Snaps the popup and every versus tween back to their start and clears their finish
    /// callbacks, so a callback left from an earlier open or close cannot fire after the popup is
    /// enabled again.
    /// </summary>
    public void ResetBattlePopup() {
        transform.localPosition = startPosition;

        battleSelectTweener.callWhenFinished = string.Empty;
        gameObject.GetComponent<TweenPosition>().Reset();
        for(int i = 0; i < engkantoVersus.Length; i++) {
            engkantoVersus[i].transform.localPosition = engkantoVersus[i].GetComponent<TweenPosition>().from;
            engkantoVersus[i].callWhenFinished = string.Empty;
            engkantoVersus[i].Reset();
        }

        partySelect.SetActive(false);
    }

    public void TweenPopup() {
        // A tween chain is still running; repeated taps are ignored until ClearSelectionLock or
        // CloseBattleSelection releases the lock.
        if(selectionLock) return;

        selectionLock = true;
        partySelect.SetActive(true);
        startGameButton.SetActive(false);

        header.text = "Assemble your Team!";

        battleSelectTweener.eventReceiver = gameObject;
        // NGUI calls this method by name on eventReceiver when the tween ends, which starts the
        // versus animations.
        battleSelectTweener.callWhenFinished = "TweenEngkantoVersus";
        battleSelectTweener.duration = tweenDuration;
        battleSelectTweener.Play(true);

        // While the popup is open, the menu manager is given this popup's back button.
        if(backButton != null) Menu.Manager.currentBackButton = backButton;  
    }

    public void UnTweenPopup() {
        if(selectionLock) return;

        selectionLock = true;
        battleSelectTweener.eventReceiver = gameObject;
        battleSelectTweener.callWhenFinished = "CloseBattleSelection";
        battleSelectTweener.duration = tweenDuration;
        battleSelectTweener.Play(false);
    }

    public void ClearSelectionLock() {
        selectionLock = false;
    }

    public void CloseBattleSelection() {
        selectionLock = false;

        Mission.Manager.CloseBattleSelection();
        partySelect.SetActive(false);
    }

    /// <summary>
    /// Plays every versus tween forward. Only the last tween in the array gets a receiver and
    /// callback, so the lock clears once, when that tween ends; the others are nulled so stale
    /// callbacks cannot fire.
    /// </summary>
    public void TweenEngkantoVersus() {
        for(int i = 0; i < engkantoVersus.Length; i++) {
            engkantoVersus[i].eventReceiver = null;
            engkantoVersus[i].callWhenFinished = string.Empty;
            if(i == engkantoVersus.Length - 1) {
                engkantoVersus[i].eventReceiver = gameObject;
                engkantoVersus[i].callWhenFinished = "ClearSelectionLock";
            }

            engkantoVersus[i].Play(true);
        }
    }

    /// <summary>
    /// Plays the versus tweens backward; the last one calls UnTweenPopup, which only runs when
    /// selectionLock is not set.
    /// </summary>
    public void UnTweenEngkantoVersus() {
        for(int i = 0; i < engkantoVersus.Length; i++) {
            engkantoVersus[i].eventReceiver = null;
            engkantoVersus[i].callWhenFinished = string.Empty;
            if(i == engkantoVersus.Length - 1) {
                engkantoVersus[i].eventReceiver = gameObject;
                engkantoVersus[i].callWhenFinished = "UnTweenPopup";
            }

            engkantoVersus[i].Play(false);
        }
    }

    #endregion

    #region NEW BATTLE BUTTON FUNCTIONS

    /// <summary>
    /// The enemy and guest arrays must have at least as many entries as EnemyParty and PlayerParty,
    /// and the state arrays are rebuilt with 3 entries. For example, guestSprites {"", "x", ""}
    /// gives guestIndex {false, true, false} and accessibleIndex {true, false, true}: slot 1 is a
    /// fixed guest, and slots 0 and 2 are open to the player. An empty enemy name shows "box" and
    /// leaves its level at 0.
    /// </summary>
    public void InitializeBattleButtons(string[] guestSprites, int[] guestSpriteLevels, string[] enemySprites, int[] enemySpriteLevels) {
        enemylevels = new int[3];
        for(int i = 0; i < EnemyParty.Length; i++) {
            if(enemySprites[i] == string.Empty) {
                EnemyParty[i].spriteName = "box";
                EnemyParty[i].MakePixelPerfect();
                continue;
            }

            EnemyParty[i].spriteName = enemySprites[i];
            EnemyParty[i].MakePixelPerfect();
            enemylevels[i] = enemySpriteLevels[i];
        }

        accessibleIndex = new bool[3];
        guestIndex = new bool[3];
        guestlevels = new int[3];
        for(int i = 0; i < PlayerParty.Length; i++) {
            if(guestSprites[i] == string.Empty) {
                PlayerParty[i].SetEngkanto("box", false);
                PlayerParty[i].engkantoLevel = 0;
                guestlevels[i] = 0;
                guestIndex[i] = false;
                accessibleIndex[i] = true;
                continue;
            }

            PlayerParty[i].SetEngkanto(guestSprites[i], true);
            PlayerParty[i].engkantoLevel = guestSpriteLevels[i];
            guestlevels[i] = guestSpriteLevels[i];
            guestIndex[i] = true;
            accessibleIndex[i] = false;

            // A guest named "blank" fills its slot but does not count as a fighter, so it does not
            // enable the start button.
            if(guestSprites[i] != "blank") {
                startGameButton.SetActive(true);
                header.text = "Prepare for Battle!";
            }
        }
        
        // Sent after the slots are set, so every child button refreshes its sprite, collection
        // index and tint.
        BroadcastMessage("InitializeBattleSelectBtn", SendMessageOptions.DontRequireReceiver);
    }

    public int[] guestlevels = new int[3];
    public int[] enemylevels = new int[3];

    public bool[] accessibleIndex = new bool[3];
    public bool[] guestIndex = new bool[3];
    public string[] enemyparty = new string[3];
    public string[] playerparty = new string[3];
    public int[] playerId = new int[3];

    public UISprite[] EnemyParty;
    public EngkantoPartyBtn[] PlayerParty;
    public UITweener[] engkantoVersus;
    /// <summary>
    /// Places the button in the first slot that is neither a guest slot nor already taken; if every
    /// slot is taken, nothing happens. For example, with no guests and accessibleIndex {false,
    /// true, true}, the button goes to slot 1.
    /// </summary>
    public void SelectEngkanto(BattleSelectBtnController selectedEngkanto) {
        for(int i = 0; i < accessibleIndex.Length; i++) {
            if(guestIndex[i] == false && accessibleIndex[i] == true) {
                if(engkantoIsSelected != null)
                    engkantoIsSelected(selectedEngkanto, true);
                if(setPartyMember != null)
                    setPartyMember(selectedEngkanto, i);
                accessibleIndex[i] = false;

                // The slot's sprite is read after setPartyMember is raised, so it shows what the
                // subscribers wrote into that slot.
                if(PlayerParty[i].engkantoSprite.spriteName != "blank") {
                    startGameButton.SetActive(true);
                    header.text = "Prepare for Battle!";
                }
                break;
            }
        }
    }

    /// <summary>
    /// Frees the slot only when it holds a player-picked monster. The start button is then hidden
    /// and shown again if any taken slot, guest slots included, holds a sprite other than "blank".
    /// </summary>
    public void UnSelectEngkanto(BattleSelectBtnController selectedEngkanto, int index) {
        if(guestIndex[index] == false && accessibleIndex[index] == false) {
            accessibleIndex[index] = true;

            if(engkantoIsSelected != null)
                engkantoIsSelected(selectedEngkanto, false);
        }

        startGameButton.SetActive(false);
        header.text = "Assemble your Team!";

        for(int i = 0; i < accessibleIndex.Length; i++) {
            if(accessibleIndex[i] == false && PlayerParty[i].engkantoSprite.spriteName != "blank"){
                startGameButton.SetActive(true);
                header.text = "Prepare for Battle!";
            }
        }
    }

    /// <summary>
    /// Builds the name, level and ID arrays from the slot sprites and hands them to
    /// LoadCombatScene; "box" marks an empty enemy slot and becomes an empty string.
    /// </summary>
    public void StartStage() {
        enemyparty = new string[3];
        playerparty = new string[3];
        playerId = new int[3];

        int counter = 0;
        for(int i = 0; i < EnemyParty.Length; i++) {
            if(EnemyParty[i].spriteName == "box") {
                enemyparty[i] = string.Empty;
            }
            else {
                enemyparty[i] = EnemyParty[i].spriteName;
                counter++;
            }
        }

        // When there are at least two enemies, one left-to-right pass swaps neighbours if the left
        // one has the larger model_size, counting a missing size as 0, and levels move with their
        // names. For example, sizes {3, 2, 1} end as {2, 1, 3}.
        if(counter > 1 && Mission.Manager.ignoreModelSize == false) {
            for(int i = 0; i < enemyparty.Length - 1; i++) {
                int currentSize = Monster.Manager.GetMonsterInfo(enemyparty[i], MonsterInfoType.model_size) == null ? 0 : (int)Monster.Manager.GetMonsterInfo(enemyparty[i], MonsterInfoType.model_size);
                int nextSize = Monster.Manager.GetMonsterInfo(enemyparty[i + 1], MonsterInfoType.model_size) == null ? 0 : (int)Monster.Manager.GetMonsterInfo(enemyparty[i + 1], MonsterInfoType.model_size);
                if(currentSize > nextSize) {
                    string tempName1 = enemyparty[i];
                    int tempLevel1 = enemylevels[i];

                    enemyparty[i] = enemyparty[i + 1];
                    enemylevels[i] = enemylevels[i + 1];

                    enemyparty[i + 1] = tempName1;
                    enemylevels[i + 1] = tempLevel1;
                }
            }
        }

        counter = 0;
        for(int i = 0; i < PlayerParty.Length; i++) {
            if(PlayerParty[i].engkantoSprite.spriteName == "box" ||
                PlayerParty[i].engkantoSprite.spriteName == "blank") {
                    playerparty[i] = string.Empty;
            }
            else {
                playerparty[i] = PlayerParty[i].engkantoSprite.spriteName;
            }

            // Player-picked slots take their level and capture ID from the collection. Guest slots
            // get ID -1 and keep the level from InitializeBattleButtons. Free slots keep ID 0 from
            // the new array.
            if(guestIndex[i] == false && accessibleIndex[i] == false) {
                int index = MonsterCollection.Manager.MonsterInfo(playerparty[i]);
                guestlevels[i] = MonsterCollection.Manager.monSheet[index].currentLevel;
                playerId[i] = MonsterCollection.Manager.monSheet[index].captureID;
                counter++;
            }
            else if(guestIndex[i] == true && accessibleIndex[i] == false) {
                playerId[i] = -1;
            }
        }

        // The same single pass as for the enemies, but counter now counts only player-picked
        // slots, and name, level and ID swap together.
        if(counter > 1 && Mission.Manager.ignoreModelSize == false) {
            for(int i = 0; i < playerparty.Length - 1; i++) {
                int currentSize = Monster.Manager.GetMonsterInfo(playerparty[i], MonsterInfoType.model_size) == null ? 0 : (int)Monster.Manager.GetMonsterInfo(playerparty[i], MonsterInfoType.model_size);
                int nextSize = Monster.Manager.GetMonsterInfo(playerparty[i + 1], MonsterInfoType.model_size) == null ? 0 : (int)Monster.Manager.GetMonsterInfo(playerparty[i + 1], MonsterInfoType.model_size);
                if(currentSize > nextSize) {
                    string tempName1 = playerparty[i];
                    int tempLevel1 = guestlevels[i];
                    int tempId1 = playerId[i];

                    playerparty[i] = playerparty[i + 1];
                    guestlevels[i] = guestlevels[i + 1];
                    playerId[i] = playerId[i + 1];

                    playerparty[i + 1] = tempName1;
                    guestlevels[i + 1] = tempLevel1;
                    playerId[i + 1] = tempId1;
                }
            }
        }

        Game.Manager.LoadCombatScene(playerparty, guestlevels, enemyparty, enemylevels, playerId);
    }
    #endregion

}
