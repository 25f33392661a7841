/// <summary>
/// ReflectSpellShield plays its sound and attaches a ReflectShield modifier to the primary target.
/// The modifier is set up with this skill's name, caster and target, and keeps the sound clip.
/// FinishAttack is sent to the caster after a fixed half second.
/// </summary>
public class ReflectSpellShield : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("ReflectSpellShield");
        Audio.Manager.PlaySound(soundClip);

        UnityEngine.GameObject spData = Resource.Manager.RequestObject("ReflectShield", primaryTarget.transform,
            string.Empty, true);

        // The sound clip is handed over before Initializer runs.
        spData.GetComponent<SkillModifierBase>().soundClip = soundClip;
        spData.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        // After reparenting under the effects panel, the scale is reset to 1 because the parent
        // change alters localScale.
        spData.transform.parent = Combat.Manager.effectsPanel;
        spData.transform.localScale = new UnityEngine.Vector3(1, 1, 1);

        StartCoroutine(DealDamage());
    }

    public System.Collections.IEnumerator DealDamage()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
