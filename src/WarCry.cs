/// <summary>
/// Spends the caster's SP and gives the primary target a strength and an agility modifier by way of
/// a charge effect. DealingDamage takes Cost plus Cost times caster.spCostBuffer, rounded to an int
/// (Cost 10, buffer 0.3: 10 + 3 = 13 SP), then starts DealDamage. DealDamage moves this object to
/// the caster and plays a SolarChargeEffect towards the target, passing this object and the name
/// SolarChargeEffectBuff. That method puts both modifiers under the effects panel, releases the
/// effect object and sends FinishAttack to the caster.
/// </summary>
public class WarCry : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("WarCry");
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;

        UnityEngine.GameObject solarCharge = Resource.Manager.RequestObject("SolarChargeEffect", string.Empty,
            true);

        solarCharge.GetComponent<SolarChargeEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "SolarChargeEffectBuff", 0);
        yield return null;
    }

    public void SolarChargeEffectBuff(UnityEngine.GameObject go)
    {
        UnityEngine.GameObject str = Resource.Manager.RequestObject("StrModifier", primaryTarget.transform,
            string.Empty, true);

        str.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        str.transform.parent = Combat.Manager.effectsPanel;
        UnityEngine.GameObject agi = Resource.Manager.RequestObject("AgiModifier", primaryTarget.transform,
            string.Empty, true);

        agi.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        agi.transform.parent = Combat.Manager.effectsPanel;

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
