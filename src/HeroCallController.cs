/*
 * Lets the player use a one-time hero call in combat. The first CallHero raises heroCallIsUsed
 * and, on the player's turn, summons a random non-evil monster as a level-20 guest at heroPoint
 * and makes it act at once. RegisterThis ties changedTurn to the combat turn event, which releases
 * the guest when the turn changes.
 */
using UnityEngine;
using System.Collections;

public class HeroCallController : Identity
{
    public delegate void HeroCallIsUsed();
    public event HeroCallIsUsed heroCallIsUsed;

    private bool isUsed;
    private MonsterBase monster;

    public Transform heroPoint;
    public SkillButtons skillButtons;

    public void CallHero()
    {
        if (!isUsed)
        {
            // isUsed is set before the turn check, so a call made on the enemy's turn is spent
            // without summoning.
            isUsed = true;
            if (heroCallIsUsed != null)
                heroCallIsUsed();

            if (Combat.Manager.currentTurn == Affiliation.player)
                StartCoroutine(RandomizeHero());
        }
    }

    public IEnumerator RandomizeHero()
    {
        Combat.Manager.ReselectSkill();

        string monsterName = string.Empty;
        // Draws one random sheet entry per frame until a non-evil one turns up.
        while(monsterName == string.Empty)
        {
            int     rand = Random.Range (0, Monster.Manager.monSheet.Count);
            if (Monster.Manager.monSheet [rand].monsterSide != MonsterSide.evil) {
                monsterName = Monster.Manager.monSheet [rand].name;
            }
            yield return null;
        }

        Debug.Log("Hero Call: Summon - " + monsterName);

        GameObject hero = Resource.Manager.RequestObject(monsterName, heroPoint, string.Empty, true);
        // A failed request leaves monster null, and SelectHero is then skipped.
        monster = hero != null ? hero.GetComponent<MonsterBase>() : null;
        if (monster != null)
        {
            monster.monstername = monsterName;
            monster.transform.parent        = heroPoint;
            monster.transform.localScale    = heroPoint.localScale;

            monster.isGuest = true;
            monster.BaseLVL = 20;
            monster.Affiliation = Affiliation.player;
            monster.InitializeMonsterBase();

            SelectHero();
        }
    }

    public void SelectHero()
    {
        // Clears hasAttacked so the guest can act this turn, clicks it, triggers
        // EnemySkillIsClicked on skillButtons, and clicks the target from CombatSetup if there is
        // one.
        monster.hasAttacked = false;
        monster.MonsterIsClicked ();
        skillButtons.EnemySkillIsClicked();
        MonsterBase target = CombatSetup.Manager.GetTargets();
        if(target != null) target.MonsterIsClicked();
    }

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
    /// On any turn change the summoned guest is stripped and returned to the pool, so it lasts for
    /// one turn. HP 0 takes it out of the player count and releases its stat bar.
    /// </summary>
    public virtual void changedTurn(int i)
    {
        if(monster != null)
        {
            monster.HP = 0;
            monster.RemoveStatusEffects();
            monster.RemoveModules();
            if(Resource.Manager != null)
                Resource.Manager.ReleaseObject(monster.gameObject);
            // Clearing the reference makes later turn changes do nothing until the next summon.
            monster = null;
        }
    }
}
