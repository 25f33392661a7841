/// <summary>
/// Skill that hits every target, with a status check on each hit that lands. After paying SP it
/// plays its sound and fires one pooled hit effect per target, each naming MultiStunDmg as its
/// callback. gos and ctr come from MultiDamageSkill.
/// </summary>
public class MultiStun : MultiDamageSkill {
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("MultiStun");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
            gos[gos.Count - 1].GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, targets[x].gameObject,
                "MultiStunDmg", 0);
            ++x;
        }

        yield return null;
    }

    public virtual void MultiStunDmg(UnityEngine.GameObject go)
    {
        int index = 0;
        ++ctr;

        // Damage is dealt only for an effect found in gos, to the target at the same index, and
        // that effect then goes back to the pool.
        if(gos.Contains(go)) {
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);

            if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
                CheckStatusAilment(targets[index]);
        }

        // ctr also counts reports for unknown objects, so the attack ends once as many reports as
        // effects have arrived.
        if(ctr == gos.Count) {
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}
