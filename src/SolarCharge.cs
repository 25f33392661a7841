/// <summary>
/// Casts a buff. DealingDamage pays the SP cost, and a coroutine spawns the solar charge effect
/// aimed at the primary target. When the effect finishes, it calls SolarChargeEffectBuff, which
/// attaches the charge modifier, releases the effect and ends the turn.
/// </summary>
public class SolarCharge : SkillBase
{
    public override void DealingDamage()
    {
        // The cost is Cost plus Cost times spCostBuffer, rounded; Cost 10 with a buffer of 0.3
        // deducts 13.
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SolarCharge");
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        // Moves this skill's object, passed to the effect as MyGO, to the caster.
        MyTrans.position = caster.transform.position;

        UnityEngine.GameObject solarCharge = Resource.Manager.RequestObject("SolarChargeEffect", string.Empty,
            true);

        // The callback name must match SolarChargeEffectBuff, which receives the effect object to
        // release.
        solarCharge.GetComponent<SolarChargeEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "SolarChargeEffectBuff", 0);
        yield return null;
    }

    /// <summary>
    /// The charge modifier is attached to the primary target and kept under the effects panel. The
    /// visual effect is then released and the turn ends.
    /// </summary>
    public void SolarChargeEffectBuff(UnityEngine.GameObject go)
    {
        UnityEngine.GameObject chargeData = Resource.Manager.RequestObject("Charge", primaryTarget.transform,
            string.Empty, true);

        chargeData.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        chargeData.transform.parent = Combat.Manager.effectsPanel;
        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
