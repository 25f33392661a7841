/// <summary>
/// SingleSlow hits the primary target at once inside PlayEffectsAnimation, with no effect object.
/// It may roll an ailment when the hit lands. It then sends FinishAttack to the caster after a
/// fixed half second.
/// </summary>
public class SingleSlow : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleSlow");
        Audio.Manager.PlaySound(soundClip);

        // Damage lands at once, before the delay starts.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
