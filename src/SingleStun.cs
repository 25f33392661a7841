/// <summary>
/// SingleStun damages the primary target immediately, with no visual effect object, and may roll an
/// ailment when the hit lands. FinishAttack follows after a fixed half second.
/// </summary>
public class SingleStun : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleStun");
        Audio.Manager.PlaySound(soundClip);

        // The hit is applied at once; only the FinishAttack call waits.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        StartCoroutine(DealDamage());
    }

    public System.Collections.IEnumerator DealDamage()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
