/// <summary>
/// SingleBurn charges SP and plays its sound. The DealDamage coroutine moves this skill's object to
/// the caster and requests a BurnEffect aimed at the primary target, with BurnEffectDamage as the
/// method to call back. The callback applies the damage, may roll an ailment, releases the effect
/// and sends FinishAttack, so the attack ends only when the effect reports in.
/// </summary>
public class SingleBurn : SkillBase
{
    public override void Initializer(MonsterBase go, MonsterBase primary,
        System.Collections.Generic.List<MonsterBase> target)
    {
        // Only forwards to the base setup.
        base.Initializer(go, primary, target);
    }

    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleBurn");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        // The skill object is moved to the caster before the effect is started from it.
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject burnEffect = Resource.Manager.RequestObject("BurnEffect", string.Empty, true);

        // The callback name must keep matching BurnEffectDamage below.
        burnEffect.GetComponent<BurnEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "BurnEffectDamage", 0);
        yield return null;
    }

    public virtual void BurnEffectDamage(UnityEngine.GameObject go)
    {
        // The ailment roll is made only when TakeDamage returns true.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        // The effect goes back to the resource manager before FinishAttack is sent.
        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
