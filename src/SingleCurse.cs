/// <summary>
/// SingleCurse charges SP and plays its sound. DealDamage moves this skill's object to the caster
/// and starts a CurseEffect on the primary target, naming CurseEffectDamage as its callback. That
/// callback deals the damage, may roll an ailment, releases the effect and ends the attack.
/// </summary>
public class SingleCurse : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleCurse");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject curseEffect = Resource.Manager.RequestObject("CurseEffect", string.Empty, true);

        // The callback name must stay equal to CurseEffectDamage below.
        curseEffect.GetComponent<CurseEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "CurseEffectDamage", 0);
        yield return null;
    }

    public void CurseEffectDamage(UnityEngine.GameObject go)
    {
        // The ailment is rolled only when TakeDamage returns true.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
