/// <summary>
/// StormFury charges SP, plays a sound and starts one LightningEffect per target, collected in gos
/// in target order. Each effect calls MultiLightningEffectDamage back with itself. The callback
/// uses the effect's position in gos to find and damage the matching target, then releases the
/// effect. When the number of callbacks in ctr reaches gos.Count, FinishAttack is sent and the
/// shared state is reset.
/// </summary>
public class StormFury : MultiDamageSkill
{
    public override void DealingDamage()
    {
        // Clearing gos and ctr before each cast keeps effect positions starting at 0, in line with
        // the target list.
        gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
        ctr = 0;
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("StormFury");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public override System.Collections.IEnumerator DealDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            gos.Add(Resource.Manager.RequestObject("LightningEffect", string.Empty, true));
            gos[gos.Count - 1].GetComponent<LightningEffect>().PlayAnimationModule(MyGO, targets[x].gameObject,
                "MultiLightningEffectDamage", 0f);
            ++x;
        }

        yield return null;
    }

    public void MultiLightningEffectDamage(UnityEngine.GameObject go)
    {
        int index = 0;
        ++ctr;

        // An object not found in gos still counts toward ctr but deals no damage.
        if(gos.Contains(go)) {
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);

            // The index found in gos selects the target this effect was started on.
            if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
                CheckStatusAilment(targets[index]);
        }

        // With four targets, the fourth callback makes ctr equal 4, which is gos.Count, so the
        // caster is told the attack is done and the state is cleared.
        if(ctr == gos.Count) {
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}
