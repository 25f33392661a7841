/// <summary>
/// Skill that heals every target. After paying SP it recovers each target's health by
/// ComputedFinalDamage and plays a pooled heal effect on that target, then tells the caster the
/// attack is finished. The whole loop runs before the coroutine's only yield.
/// </summary>
public class MultiHeal : SkillBase
{
    public override void DealingDamage()
    {
        // The SP cost grows with the caster's spCostBuffer; Cost 20 with a buffer of 0.25 takes 20
        // + 5 = 25 SP.
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("MultiHeal");
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            float finalDamage = ComputedFinalDamage;

            targets[x].RecoverHealth(finalDamage);

            UnityEngine.GameObject go = Resource.Manager.RequestObject("HpHeal", string.Empty, true);

            go.GetComponent<RecoverEffect>().soundClip = soundClip;
            go.GetComponent<RecoverEffect>().PlayAnimationModule(MyGO, targets[x].gameObject, string.Empty, 0f);
            ++x;
        }

        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
        yield return null;
    }
}
