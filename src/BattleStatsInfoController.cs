/*
 * Shows an info panel for a monster tapped in combat: avatar, name, level, element, HP and SP
 * bars, and one row per active status ailment. It is driven by Combat.monsterStatsInfo. Tapping
 * the shown monster again, or sending null, closes the panel; tapping another monster opens or
 * refreshes it; taps are dropped while the slide tween is running. Ailment rows are pooled objects
 * from Resource.Manager, kept in statGameobjects so the next update or close can release them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleStatsInfoController : Identity {
    public UISlider hpSlider;
    public UILabel hpLabel;
    public UISlider spSlider;
    public UILabel spLabel;

    public UISprite monsterAvatar;
    public UISprite monsterElement;
    public UILabel monsterName;
    public UILabel monsterLevel;
    private bool infoIsOpen;
    private MonsterBase shownMonster = null;
    public TweenPosition tweenPos;
    public Transform parentObj;
    public Transform avatarParent;
    public UIGrid grid;

    /// <summary>
    /// Start positions for the panel: leftArea for player monsters, rightArea for enemies;
    /// tweenPos.to then moves it 360 units on x toward the centre.
    /// </summary>
    private Vector3 leftArea = new Vector3(-675F, 0.0F, 0.0F);
    private Vector3 rightArea = new Vector3(655.0F, 0.0F, 0.0F);
    private Vector3 basePos = new Vector3(-145.0F, 120.0F, -1.0F);

    /// <summary>
    /// Local position given to each new ailment row before grid.Reposition lays the rows out; it is
    /// reset to basePos on every display.
    /// </summary>
    private Vector3 pos = new Vector3(0.0F, 0.0F, 0.0F);

    private List<GameObject> statGameobjects = new List<GameObject>();

    public override void RegisterThis() {
        Combat.monsterStatsInfo += monsterStatsInfo;
    }

    public override void UnregisterThis() {
        Combat.monsterStatsInfo -= monsterStatsInfo;
    }

    private void monsterStatsInfo(MonsterBase mb, bool boo) {
        tweenPos.duration = 0.2F;
        // A tap that arrives while the slide is running is dropped, not queued.
        if(tweenPos.enabled == false) {
            if(mb == null) {
                shownMonster = null;
                infoIsOpen = false;
            }
            else {
                ClearMonsterInfo();

                if(shownMonster != mb) {
                    // When switching to a monster on the other side, the tween first plays back so
                    // the panel leaves. DisplayMonsterStats waits for that tween to stop before
                    // bringing the panel in on the new side.
                    if(shownMonster != null && shownMonster.Affiliation != mb.Affiliation) {
                        tweenPos.from = new Vector3(0.0F, 0.0F, 0.0F);
                        tweenPos.Play(false);
                        shownMonster = mb;
                        infoIsOpen = true;
                    }
                    else {
                        shownMonster = mb;
                        infoIsOpen = true;
                    }   
                }
                else {
                    // Tapping the same monster twice closes the panel.
                    shownMonster = null;
                    infoIsOpen = false;
                }
            }

            if(infoIsOpen) {
                StartCoroutine(DisplayMonsterStats(mb));
            }
            else {
                CloseStatInfo();
            }
        }
    }

    public void CloseStatInfo() {
        // NGUI calls HideParent by name when the closing tween ends, and it deactivates the panel.
        tweenPos.callWhenFinished = "HideParent";
        tweenPos.from = new Vector3(0.0F, 0.0F, 0.0F);
        tweenPos.Play(false);
        ClearMonsterInfo();
    }

    public void HideParent() {
        tweenPos.callWhenFinished = string.Empty;
        parentObj.gameObject.SetActive(false);
    }

    private void ClearMonsterInfo() {
        // Each pooled row goes back to Resource.Manager, and then the list is replaced with a new
        // one.
        for(int i = statGameobjects.Count - 1; i >= 0; i--) {
            Resource.Manager.ReleaseObject(statGameobjects[i]);
        }
        statGameobjects = new List<GameObject>();
    }

    public IEnumerator DisplayMonsterStats(MonsterBase mb) {
        // Waits out any running tween, such as the side-switch exit, before placing the panel, so
        // the two moves do not fight over its position.
        while(tweenPos.enabled) {
            yield return null;
        }

        parentObj.gameObject.SetActive(true);

        monsterAvatar.spriteName = mb.name;
        monsterAvatar.MakePixelPerfect();

        monsterName.text = mb.monstername;
        monsterLevel.text = "LV. " + mb.LVL;
        monsterElement.spriteName = EngkantoUtil.GetElementSpriteName(mb.Element);

        // Each bar shows the ratio of current to base value; each label rounds both values to
        // whole numbers.
        hpSlider.sliderValue = mb.HP / mb.BaseHP;
        hpLabel.text = Mathf.RoundToInt(mb.HP) + "/" + Mathf.RoundToInt(mb.BaseHP);

        spSlider.sliderValue = mb.SP / mb.BaseSP;
        spLabel.text = Mathf.RoundToInt(mb.SP) + "/" + Mathf.RoundToInt(mb.BaseSP);

        pos = basePos;
        if(mb.Affiliation == Affiliation.player) {
            tweenPos.to = new Vector3(360.0F, 0.0F, 0.0F);
            parentObj.localPosition = leftArea;
            // Enemies get a negative x scale, which mirrors the avatar so it faces the other way.
            avatarParent.localScale = new Vector3(0.8F, 0.8F, 1F);
        }
        else {
            tweenPos.to = new Vector3(-360.0F, 0.0F, 0.0F);
            parentObj.localPosition = rightArea;
            avatarParent.localScale = new Vector3(-0.8F, 0.8F, 1F);
        } 
        tweenPos.callWhenFinished = string.Empty;
        // The slide starts from wherever the panel was just placed.
        tweenPos.from = tweenPos.transform.localPosition;
        tweenPos.Play(true);

        // Every active ailment adds its own row, so several rows can appear together, in this
        // order.
        if(mb.CheckStatusEffect(StatusAilment.stun)){
            RequestStatusAilmentInfo(mb.Affiliation, "stun_icon", "Incapable of action", new Color(0.54F, 0.53F, 0.79F));
        }

        if(mb.CheckStatusEffect(StatusAilment.poison)){
            RequestStatusAilmentInfo(mb.Affiliation, "poison_icon", "This unit takes damage for every turn", Color.magenta);
        }

        if(mb.CheckStatusEffect(StatusAilment.bleed)){
            RequestStatusAilmentInfo(mb.Affiliation, "bleed_icon", "This unit is losing HP every turn", Color.red);
        }

        if(mb.CheckStatusEffect(StatusAilment.burn)){
            RequestStatusAilmentInfo(mb.Affiliation, "burn_icon", "This unit is losing HP every turn", Color.yellow);
        }

        if(mb.CheckStatusEffect(StatusAilment.taunt)){
            RequestStatusAilmentInfo(mb.Affiliation, "taunt_icon", "Skill Cost Increased", Color.blue);
        }

        if(mb.CheckStatusEffect(StatusAilment.curse)){
            RequestStatusAilmentInfo(mb.Affiliation, "curse_icon", "STR Reduced", Color.black);
        }

        if(mb.CheckStatusEffect(StatusAilment.slow)){
            RequestStatusAilmentInfo(mb.Affiliation, "slow_icon", "AGI reduced", Color.green);
        }
    }

    /// <summary>
    /// Takes a pooled row, parents it under the grid, records it for ClearMonsterInfo, and lets the
    /// grid lay it out before setting its icon and text.
    /// </summary>
    public void RequestStatusAilmentInfo(Affiliation affiliation, string spriteName, string description) {
        GameObject obj = Resource.Manager.RequestObject("StatusAilmentInfo", string.Empty, true);
        statGameobjects.Add(obj);

        obj.transform.parent = grid.transform;
        obj.transform.localPosition = pos;
        obj.transform.localScale = new Vector3(0.8F, 0.8F, 1);
        grid.Reposition();

        obj.GetComponent<StatusAilmentInfo>().DesignateStatusAilment(spriteName, description);
    }

    /// <summary>
    /// Works like the overload above, but also passes a tint color to the row.
    /// </summary>
    public void RequestStatusAilmentInfo(Affiliation affiliation, string spriteName, string description, Color color) {
        GameObject obj = Resource.Manager.RequestObject("StatusAilmentInfo", string.Empty, true);
        statGameobjects.Add(obj);

        obj.transform.parent = grid.transform;
        obj.transform.localPosition = pos;
        obj.transform.localScale = new Vector3(0.8F, 0.8F, 1);
        grid.Reposition();

        obj.GetComponent<StatusAilmentInfo>().DesignateStatusAilment(spriteName, description, color);
    }
}
