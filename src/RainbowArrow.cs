/// <summary>
/// RainbowArrow charges the caster's SP and plays the skill's sound. It then moves this skill's
/// object to the caster and requests a GenericHitEffect aimed at the primary target. The hit effect
/// is given the name GenericHitEffectDamage to call back on this object. That callback applies the
/// damage, releases the effect and ends the attack.
/// </summary>
public class RainbowArrow : DamageSkill
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("RainbowArrow");
        MyTrans.position = caster.transform.position;
        Audio.Manager.PlaySound(soundClip);
        UnityEngine.GameObject block = Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true);

        // The string must keep matching the name of GenericHitEffectDamage below, which does the
        // actual damage.
        block.GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "GenericHitEffectDamage", 0);
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        yield return null;
    }

    public virtual void GenericHitEffectDamage(UnityEngine.GameObject go)
    {
        // The status ailment roll happens only when TakeDamage reports true.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        // The effect object is handed back to the resource manager before the caster is told the
        // attack is finished.
        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
