/*
 * Plays the enemy side's turn. When Combat raises enemyTurn, it waits 0.3 seconds, clicks an
 * attacker, picks a clickable skill at random with weights that favour earlier buttons, and clicks
 * a target, using the same click methods a player would. A stage script can fix the attacker or
 * target through the Rig methods. If no skill is usable or no target is found while player
 * monsters remain, it passes the turn with ChangeTurn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyAIController : Identity {
    public MonsterBase rig_attacker;
    public MonsterBase rig_defender;

    private MonsterBase attacker;
    private MonsterBase defender;

    public SkillBtn[] skillButtons;

    public override void RegisterThis() {
        base.RegisterThis();
        Combat.enemyTurn += enemyTurn;
    }

    public override void UnregisterThis() {
        base.UnregisterThis();
        Combat.enemyTurn -= enemyTurn;
    }

    public void enemyTurn() {
        StartCoroutine(PrepareEnemyTurn());
    }

    public IEnumerator PrepareEnemyTurn() {
        yield return new WaitForSeconds(.3f);
        StartEnemyTurn();
    }

    #region Special Function to Rig the Targets of the Enemy from Stage Script
    public void RigEnemyAttacker(MonsterBase mb) {
        rig_attacker = mb;
    }

    public void RigDefender(MonsterBase mb) {
        rig_defender = mb;
    }
    #endregion

    public void StartEnemyTurn() {
        if(rig_attacker == null) {
            attacker = CombatSetup.Manager.GetEnemyAttacker();
        }
        else {
            attacker = rig_attacker;
        }

        if(attacker != null) {
            attacker.MonsterIsClicked();
        }

        List<SkillBtn> usableSkills = new List<SkillBtn>();
        List<int> prob = new List<int>();
        int total = 0, weight = 0;
        for(int i = 0; i < skillButtons.Length; i++) {
            if(skillButtons[i].isClickable == true) {
                usableSkills.Add(skillButtons[i]);
                // Weights depend on button position, not on how many buttons are usable. With 4
                // buttons, the weights are 40, 30, 20 and 10; if only buttons 0 and 2 are usable,
                // prob holds {40, 60} and total is 60.
                weight = 10 * skillButtons.Length - 10 * i;
                total += weight;
                prob.Add(total);
            }
        }

        if(usableSkills.Count > 0) {
            // The roll falls in [0, total). In that example, 0 to 39 picks button 0 (two times in
            // three) and 40 to 59 picks button 2.
            int roll = UnityEngine.Random.Range(0, total);
            int choice = 0;
            for(int i = 0; i < prob.Count; i++) {
                if(roll < prob[i]) {
                    choice = i;
                    break;
                }
            }

            usableSkills[choice].EnemySkillIsClicked();

            // A rigged target stays in effect on later turns, because nothing here clears it.
            if(rig_defender == null) {
                defender = CombatSetup.Manager.GetTargets();
            }
            else {
                defender = rig_defender;
            }

            if(defender != null) {
                defender.MonsterIsClicked();
            }
        }

        if(usableSkills.Count == 0 || defender == null) {
            // The turn is passed back only while the player side still has monsters.
            if(CombatSetup.Manager.GetNoOfPlayers(Affiliation.player) != 0) {
                if(defender != null)
                    Debug.Log("Start Enemy Turn - Changed Turn " + usableSkills.Count + " " + defender.name + " " + CombatSetup.Manager.GetNoOfPlayers(Affiliation.player));
                else
                    Debug.Log("Start Enemy Turn - Changed Turn " + usableSkills.Count + " " + CombatSetup.Manager.GetNoOfPlayers(Affiliation.player));
                Combat.Manager.ChangeTurn();
            }
        }
    }
}
