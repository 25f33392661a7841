/// <summary>
/// RapidDash puts an AgiModifier on the primary target and plays an HpHeal effect with this skill's
/// sound. After a fixed half second it sends FinishAttack to the caster. The modifier gets the
/// skill name, caster and target, so the effect itself lives in that modifier rather than here.
/// </summary>
public class RapidDash : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("RapidDash");

        UnityEngine.GameObject agiMod = Resource.Manager.RequestObject("AgiModifier", primaryTarget.transform,
            string.Empty, true);

        // The modifier is set up before it is reparented under the combat effects panel.
        agiMod.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        // Changing the parent keeps world scale, which alters localScale, so the next line puts it
        // back to 1.
        agiMod.transform.parent = Combat.Manager.effectsPanel;
        agiMod.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        // agiMod is reused here to hold the separate HpHeal object.
        agiMod = Resource.Manager.RequestObject("HpHeal", string.Empty, true);
        agiMod.GetComponent<RecoverEffect>().soundClip = soundClip;
        agiMod.GetComponent<RecoverEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject, string.Empty,
            0);

        StartCoroutine(DealDamage());
    }

    public System.Collections.IEnumerator DealDamage()
    {
        // The half-second wait is fixed and does not track how long either effect really plays.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
