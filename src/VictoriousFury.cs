/// <summary>
/// VictoriousFury charges SP and makes three strikes, each on a randomly chosen target. Each strike
/// plays the sound, shows a SlashSprite there and deals damage at once. FinishAttack is sent to the
/// caster after a fixed half second.
/// </summary>
public class VictoriousFury : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("VictoriousFury");
        int x = 0;

        // Each of the three passes draws any target index, so one target can be hit more than
        // once. A drawn target that is inactive is skipped without a redraw, so fewer than three
        // hits may land.
        while(x < 3) {
            int rand = UnityEngine.Random.Range(0, targets.Count);

            if(targets[rand].gameObject.activeSelf) {
                Audio.Manager.PlaySound(soundClip);
                UnityEngine.Vector3 pos = targets[rand].transform.position;

                UnityEngine.GameObject slash = Resource.Manager.RequestObject("SlashSprite", string.Empty, true);

                slash.transform.localPosition = new UnityEngine.Vector3(pos.x, pos.y, -1);
                slash.transform.localRotation = UnityEngine.Quaternion.identity;
                // No callback name is given, because the damage is applied directly below.
                slash.GetComponent<SlashSprite>().PlaySpriteAnim(MyGO, string.Empty);

                if(targets[rand].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
                    CheckStatusAilment(targets[rand]);
            }

            ++x;
        }

        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        // The caster is released after half a second, whether or not the slash animations have
        // ended.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
