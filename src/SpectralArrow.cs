/// <summary>
/// SpectralArrow plays a sound and starts one GenericHitEffect per target, storing each in gos in
/// target order. Every effect calls MultiSpectralDamage back with itself. The callback finds that
/// effect's position in gos, releases it and damages the target at the same position. A shared
/// counter, ctr, detects the last callback, which sends FinishAttack and resets gos and ctr for the
/// next cast.
/// </summary>
public class SpectralArrow : MultiDamageSkill
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SpectralArrow");
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            Audio.Manager.PlaySound(soundClip);
            // A gos position matches a target position only while gos is empty when the loop
            // begins, as the reset in MultiSpectralDamage leaves it.
            gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
            gos[gos.Count - 1].GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, targets[x].gameObject,
                "MultiSpectralDamage", 0f);
            ++x;
        }

        yield return null;
    }

    public void MultiSpectralDamage(UnityEngine.GameObject go)
    {
        int index = 0;
        // ctr counts every callback, even for an object not found in gos, so completion tracks
        // callbacks rather than hits.
        ++ctr;

        if(gos.Contains(go)) {
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);

            // The same index picks the target, because effects were added one per target in order.
            if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
                CheckStatusAilment(targets[index]);
        }

        // With three targets, the third callback brings ctr to 3, which equals gos.Count, so the
        // attack ends and the list and counter start over.
        if(ctr == gos.Count) {
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}
