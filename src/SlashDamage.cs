/// <summary>
/// SlashDamage charges SP, plays its sound and places a SlashSprite over the primary target. The
/// sprite is told to call DealSkillDamage back on this skill's object. That callback applies the
/// damage, may roll an ailment and sends FinishAttack. No effect object is released here.
/// </summary>
public class SlashDamage : SkillBase
{
    public override void Initializer(MonsterBase go, MonsterBase primary,
        System.Collections.Generic.List<MonsterBase> target)
    {
        base.Initializer(go, primary, target);
    }

    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SlashDamage");
        UnityEngine.Vector3 pos = primaryTarget.transform.position;
        Audio.Manager.PlaySound(soundClip);

        UnityEngine.GameObject slash = Resource.Manager.RequestObject("SlashSprite", string.Empty, true);

        // The target's world x and y are written as the sprite's local position, with z forced to
        // -1.
        slash.transform.localPosition = new UnityEngine.Vector3(pos.x, pos.y, -1);
        slash.transform.localRotation = UnityEngine.Quaternion.identity;
        // The callback name must match DealSkillDamage below.
        slash.GetComponent<SlashSprite>().PlaySpriteAnim(MyGO, "DealSkillDamage");
    }

    public System.Collections.IEnumerator DealDamage()
    {
        yield return null;
    }

    public void DealSkillDamage()
    {
        // The ailment is rolled only when TakeDamage returns true.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
