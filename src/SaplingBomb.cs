/// <summary>
/// SaplingBomb charges SP and plays its sound. The DealDamage coroutine then moves this skill's
/// object to the caster and requests a SaplingBombEffect aimed at the primary target. That effect
/// is told to call BombEffectDamage back. The callback applies the damage, may roll a status
/// ailment, releases the effect and sends FinishAttack.
/// </summary>
public class SaplingBomb : SkillBase
{
    /// <summary>
    /// Adds nothing beyond the base setup of caster, primary target and target list.
    /// </summary>
    public override void Initializer(MonsterBase go, MonsterBase primary,
        System.Collections.Generic.List<MonsterBase> target)
    {
        base.Initializer(go, primary, target);
    }

    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SaplingBomb");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        // The skill object is placed on the caster before the effect starts from it.
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject bombEffect = Resource.Manager.RequestObject("SaplingBombEffect", string.Empty, true);

        // The requested object is driven through its BurnEffect component; the callback name must
        // match BombEffectDamage below.
        bombEffect.GetComponent<BurnEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "BombEffectDamage", 0);
        yield return null;
    }

    public virtual void BombEffectDamage(UnityEngine.GameObject go)
    {
        // The ailment is rolled only when TakeDamage returns true.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        // The effect is released first, then the caster is told the attack is done.
        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
