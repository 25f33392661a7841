/// <summary>
/// Skill that damages every target behind a smoke screen. After paying SP it plays the smoke effect
/// at the caster and names SmokescreenEffectDamage as the callback. That coroutine fires one pooled
/// hit effect per target, each naming MultiSlowEffectDamage. That method deals the hit and finishes
/// the attack once every effect has reported.
/// </summary>
public class MultiSlow : SkillBase {
    /// <summary>
    /// Counts the hit effects that have reported back; it is reset together with gos after the last
    /// one.
    /// </summary>
    public int ctr;
    protected System.Collections.Generic.List<UnityEngine.GameObject> gos =
        new System.Collections.Generic.List<UnityEngine.GameObject>();

    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("MultiSlow");
        Audio.Manager.PlaySound(soundClip);
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject smokeScreenEffect = Resource.Manager.RequestObject("SmokeScreenEffect", string.Empty, true);
        smokeScreenEffect.GetComponent<SmokeScreenEffect>().PlayAnimationModule(MyGO, MyGO,
            "SmokescreenEffectDamage", 0);
    }

    public virtual System.Collections.IEnumerator SmokescreenEffectDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
            gos[gos.Count - 1].GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, targets[x].gameObject,
                "MultiSlowEffectDamage", 0f);
            ++x;
        }

        yield return null;
    }

    public void MultiSlowEffectDamage(UnityEngine.GameObject go)
    {
        int index = 0;
        ++ctr;

        if(gos.Contains(go)) {
            // An effect's position in gos picks the target at the same index, since the effects
            // are added in target order.
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);
        }

        if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(targets[index]);

        // Only the last report ends the attack, and gos and ctr are cleared so the next cast
        // starts fresh.
        if(ctr == gos.Count) {
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}
