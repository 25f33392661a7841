/// <summary>
/// Ointment removes every burn ailment from its primary target and then shows a heal effect on it.
/// DealingDamage charges the SP cost and starts the particle effect. The DealDamage coroutine first
/// waits for those particles to end, stopping a looping system after about one second. It then
/// clears the burns, requests an HpHeal effect aimed from this skill's object at the target, and
/// sends FinishAttack to the caster.
/// </summary>
public class Ointment : SkillBase
{
    public override void DealingDamage()
    {
        // The cost is Cost plus Cost times spCostBuffer, rounded to a whole number; Cost 10 with a
        // buffer of 0.3 takes 10 + 3 = 13 SP.
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("Ointment");

        if(particleSystem != null)
            particleSystem.Play(true);

        StartCoroutine(DealDamage());
    }

    public System.Collections.IEnumerator DealDamage()
    {

        if(particleSystem != null) {
            float time = 0;

            // A looping system never stops by itself, so it is stopped once about one second of
            // frame time has passed; a non-looping system is simply waited out. Without particles
            // the burns are cleared at once.
            while(particleSystem.isPlaying) {
                if(particleSystem.loop == true) {
                    time += UnityEngine.Time.deltaTime;

                    if(time >= 1)
                        particleSystem.Stop(true);
                }

                yield return null;
            }
        }

        // Only ailments of type burn are removed. Every other status effect is left on the target.
        // Backwards, as RemoveStatusEffect takes the entry out of this list.
        System.Collections.Generic.List<StatusEffectBase> seb = primaryTarget.GetStatusEffects;
        int x = seb.Count - 1;

        while(x >= 0) {
            if(seb[x].statusAilment == StatusAilment.burn)
                seb[x].RemoveStatusEffect();

            --x;
        }

        // The heal effect only plays once the particles are gone and the burns are removed.
        UnityEngine.GameObject go = Resource.Manager.RequestObject("HpHeal", string.Empty, true);

        go.GetComponent<RecoverEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject, string.Empty, 0f);

        // FinishAttack is sent last, so the caster learns that the skill is done only after the
        // heal effect has been started; DontRequireReceiver keeps a caster with no such method
        // from raising an error.
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
