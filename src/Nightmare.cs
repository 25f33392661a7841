/// <summary>
/// Skill that damages every target after a nightmare effect plays on the caster. After paying SP it
/// plays that effect with NightmareCastCurse as the callback, which starts the DealDamage coroutine
/// inherited from MultiCurse. MultiCurseEffectDamage applies each reported hit, and after the last
/// one it returns the nightmare effect to the pool and finishes the attack.
/// </summary>
public class Nightmare : MultiCurse
{
    private UnityEngine.GameObject nightmare;

    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("Nightmare");
        MyTrans.position = caster.transform.position;
        Audio.Manager.PlaySound(soundClip);
        // Kept in a field so that the last hit can release it back to the pool.
        nightmare = Resource.Manager.RequestObject("BatibatNightmareEffect", string.Empty, true);
        nightmare.GetComponent<BatibatNightmareEffect>().PlayAnimationModule(MyGO, caster.gameObject,
            "NightmareCastCurse", 0);
    }

    public void NightmareCastCurse()
    {
        StartCoroutine(DealDamage());
    }

    public void MultiCurseEffectDamage(UnityEngine.GameObject go)
    {
        int index = 0;
        ++ctr;

        if(gos.Contains(go)) {
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);

            if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
                CheckStatusAilment(targets[index]);
        }

        if(ctr == gos.Count) {
            Resource.Manager.ReleaseObject(nightmare);
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }
}
