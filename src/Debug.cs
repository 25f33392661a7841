public class MultiHeal : SkillBase
{
    public override void DealingDamage()
    {
        // SP cost is the base Cost plus Cost scaled by the caster's spCostBuffer, rounded. For
        // example, Cost 10 and spCostBuffer 0.2 give 10 + 2 = 12 SP. Mathf.RoundToInt rounds an
        // exact .5 to the even integer, so Cost 5 and buffer 0.5 give 5 + 2 = 7.
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("MultiHeal");
        StartCoroutine(DealDamage());
    }

    /// <summary>
    /// Heals every target in one pass, with no wait between them. FinishAttack is sent as soon as
    /// the loop ends, without waiting for the heal animations to finish.
    /// </summary>
    public virtual System.Collections.IEnumerator DealDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            // The heal amount is read again for each target, so whatever ComputedFinalDamage
            // returns at that moment is what that target gets.
            float finalDamage = ComputedFinalDamage;

            targets[x].RecoverHealth(finalDamage);

            UnityEngine.GameObject go = Resource.Manager.RequestObject("HpHeal", string.Empty, true);

            go.GetComponent<RecoverEffect>().soundClip = soundClip;
            go.GetComponent<RecoverEffect>().PlayAnimationModule(MyGO, targets[x].gameObject, string.Empty, 0f);
            ++x;
        }

        // DontRequireReceiver keeps a caster that has no FinishAttack handler from raising an
        // error.
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
        yield return null;
    }
}

/// <summary>
/// Hits every target through one hit effect per target. The effects call back into
/// MultiSlowEffectDamage, and the attack ends when all of those callbacks have arrived.
/// </summary>
public class MultiSlow : SkillBase {
    /// <summary>
    /// Counts the effect callbacks received during the current cast. It is compared against
    /// gos.Count.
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
        // The skill object is moved onto the caster first so the smoke effect plays from the
        // caster's position.
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject smokeScreenEffect = Resource.Manager.RequestObject("SmokeScreenEffect", string.Empty, true);
        // SmokescreenEffectDamage is passed by name. The smoke effect calls it back when it
        // finishes, and that starts the per-target hits.
        smokeScreenEffect.GetComponent<SmokeScreenEffect>().PlayAnimationModule(MyGO, MyGO,
            "SmokescreenEffectDamage", 0);
    }

    public virtual System.Collections.IEnumerator SmokescreenEffectDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            // Effects are appended in target order, so an effect's index in gos is the index of
            // its target in targets.
            gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
            gos[gos.Count - 1].GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, targets[x].gameObject,
                "MultiSlowEffectDamage", 0f);
            ++x;
        }

        yield return null;
    }

    /// <summary>
    /// Called once by each hit effect. The effect's position in gos selects which target takes the
    /// damage.
    /// </summary>
    public void MultiSlowEffectDamage(UnityEngine.GameObject go)
    {
        int index = 0;
        ++ctr;

        if(gos.Contains(go)) {
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);
        }

        if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(targets[index]);

        // Once every effect has reported, the attack ends. The list and counter are reset so the
        // next cast starts from empty.
        if(ctr == gos.Count) {
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}

/// <summary>
/// Same flow as MultiSlow, but damage is applied only for effects found in gos.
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

    /// <summary>
    /// Spawns one hit effect per target. Each effect later calls MultiStunDmg by name.
    /// </summary>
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

    /// <summary>
    /// The index of the effect in gos matches the index of its target, because both lists are
    /// filled in the same order.
    /// </summary>
    public virtual void MultiStunDmg(UnityEngine.GameObject go)
    {
        int index = 0;
        ++ctr;

        if(gos.Contains(go)) {
            index = gos.IndexOf(go);
            Resource.Manager.ReleaseObject(go);

            if(targets[index].TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
                CheckStatusAilment(targets[index]);
        }

        // When the callback count reaches the number of spawned effects, the attack ends and the
        // state is reset for the next cast.
        if(ctr == gos.Count) {
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}

/// <summary>
/// A cast effect plays on the caster first. Its callback, NightmareCastCurse, then starts the
/// inherited per-target damage.
/// </summary>
public class Nightmare : MultiCurse
{
    /// <summary>
    /// Held so the cast effect can be released after the last target has been hit.
    /// </summary>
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
        nightmare = Resource.Manager.RequestObject("BatibatNightmareEffect", string.Empty, true);
        nightmare.GetComponent<BatibatNightmareEffect>().PlayAnimationModule(MyGO, caster.gameObject,
            "NightmareCastCurse", 0);
    }

    public void NightmareCastCurse()
    {
        StartCoroutine(DealDamage());
    }

    /// <summary>
    /// The cast effect is released and the turn is ended only when the callback count equals the
    /// number of spawned effects. gos and ctr are not reset here.
    /// </summary>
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

/// <summary>
/// Removes burn ailments from the primary target after the particle effect finishes.
/// </summary>
public class Ointment : SkillBase
{
    public override void DealingDamage()
    {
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

            // A looping system never stops on its own, so it is stopped after about one second. A
            // non-looping system is waited out until it finishes.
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

        UnityEngine.GameObject go = Resource.Manager.RequestObject("HpHeal", string.Empty, true);

        go.GetComponent<RecoverEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject, string.Empty, 0f);

        // FinishAttack is sent immediately after the heal effect starts, not after it ends.
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class RainbowArrow : DamageSkill
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("RainbowArrow");
        MyTrans.position = caster.transform.position;
        Audio.Manager.PlaySound(soundClip);
        UnityEngine.GameObject block = Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true);

        block.GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "GenericHitEffectDamage", 0);
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        yield return null;
    }

    /// <summary>
    /// Called by name from the hit effect. Damage lands on impact, then the effect is released back
    /// to the pool and the turn ends.
    /// </summary>
    public virtual void GenericHitEffectDamage(UnityEngine.GameObject go)
    {
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class RapidDash : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("RapidDash");

        // Spawns the agility modifier under the target, then parents it to the effects panel. The
        // scale is reset to 1 so the new parent does not distort it.
        UnityEngine.GameObject agiMod = Resource.Manager.RequestObject("AgiModifier", primaryTarget.transform,
            string.Empty, true);

        agiMod.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        agiMod.transform.parent = Combat.Manager.effectsPanel;
        agiMod.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        // The variable is reused for the heal effect. The modifier is kept alive through the
        // effects panel, not through this variable.
        agiMod = Resource.Manager.RequestObject("HpHeal", string.Empty, true);
        agiMod.GetComponent<RecoverEffect>().soundClip = soundClip;
        agiMod.GetComponent<RecoverEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject, string.Empty,
            0);

        StartCoroutine(DealDamage());
    }

    public System.Collections.IEnumerator DealDamage()
    {
        // The 0.5 s wait gives the visuals time before the turn ends.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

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

        // soundClip is set before Initializer so the modifier already has its clip when it starts.
        spData.GetComponent<SkillModifierBase>().soundClip = soundClip;
        spData.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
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

public class SaplingBomb : SkillBase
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
        UnityEngine.Debug.Log("SaplingBomb");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject bombEffect = Resource.Manager.RequestObject("SaplingBombEffect", string.Empty, true);

        bombEffect.GetComponent<BurnEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "BombEffectDamage", 0);
        yield return null;
    }

    /// <summary>
    /// Damage is applied only once the bomb animation reports impact. The effect is then released
    /// and the turn ends.
    /// </summary>
    public virtual void BombEffectDamage(UnityEngine.GameObject go)
    {
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class SingleBurn : SkillBase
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
        UnityEngine.Debug.Log("SingleBurn");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject burnEffect = Resource.Manager.RequestObject("BurnEffect", string.Empty, true);

        burnEffect.GetComponent<BurnEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "BurnEffectDamage", 0);
        yield return null;
    }

    /// <summary>
    /// Called back by the burn effect when it arrives. Damage lands, then the effect is pooled
    /// again and the turn ends.
    /// </summary>
    public virtual void BurnEffectDamage(UnityEngine.GameObject go)
    {
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class SingleCurse : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleCurse");
        Audio.Manager.PlaySound(soundClip);
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;
        UnityEngine.GameObject curseEffect = Resource.Manager.RequestObject("CurseEffect", string.Empty, true);

        curseEffect.GetComponent<CurseEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "CurseEffectDamage", 0);
        yield return null;
    }

    /// <summary>
    /// Called back by the curse effect. The same order is kept: damage first, then the effect is
    /// released, then the turn ends.
    /// </summary>
    public void CurseEffectDamage(UnityEngine.GameObject go)
    {
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class SingleSlow : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleSlow");
        Audio.Manager.PlaySound(soundClip);

        // Damage here is applied at once, without waiting for any animation. The coroutine only
        // delays FinishAttack by 0.5 s.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class SingleStun : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SingleStun");
        Audio.Manager.PlaySound(soundClip);

        // Damage is instant, as in SingleSlow. The delayed FinishAttack is what paces the turn.
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        StartCoroutine(DealDamage());
    }

    public System.Collections.IEnumerator DealDamage()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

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

        // z is fixed at -1 so the slash sprite is drawn in front of the target.
        slash.transform.localPosition = new UnityEngine.Vector3(pos.x, pos.y, -1);
        slash.transform.localRotation = UnityEngine.Quaternion.identity;
        // DealSkillDamage is called when the slash animation ends, so damage is tied to the end of
        // the animation.
        slash.GetComponent<SlashSprite>().PlaySpriteAnim(MyGO, "DealSkillDamage");
    }

    public System.Collections.IEnumerator DealDamage()
    {
        yield return null;
    }

    public void DealSkillDamage()
    {
        if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
            CheckStatusAilment(primaryTarget);

        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class SolarCharge : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("SolarCharge");
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;

        UnityEngine.GameObject solarCharge = Resource.Manager.RequestObject("SolarChargeEffect", string.Empty,
            true);

        solarCharge.GetComponent<SolarChargeEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "SolarChargeEffectBuff", 0);
        yield return null;
    }

    /// <summary>
    /// The charge modifier is attached to the primary target and kept under the effects panel. The
    /// visual effect is then released and the turn ends.
    /// </summary>
    public void SolarChargeEffectBuff(UnityEngine.GameObject go)
    {
        UnityEngine.GameObject chargeData = Resource.Manager.RequestObject("Charge", primaryTarget.transform,
            string.Empty, true);

        chargeData.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        chargeData.transform.parent = Combat.Manager.effectsPanel;
        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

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

    /// <summary>
    /// One sound and one hit effect are spawned per target. A party of 3 therefore plays the clip
    /// three times in the same frame.
    /// </summary>
    public virtual System.Collections.IEnumerator DealDamage()
    {
        int x = 0;

        while(x < targets.Count) {
            Audio.Manager.PlaySound(soundClip);
            gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
            gos[gos.Count - 1].GetComponent<GenericHitEffect>().PlayAnimationModule(MyGO, targets[x].gameObject,
                "MultiSpectralDamage", 0f);
            ++x;
        }

        yield return null;
    }

    /// <summary>
    /// Each effect maps back to its target by position in gos. The attack ends when ctr reaches
    /// gos.Count.
    /// </summary>
    public void MultiSpectralDamage(UnityEngine.GameObject go)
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
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}

public class StormFury : MultiDamageSkill
{
    public override void DealingDamage()
    {
        // gos and ctr are cleared before the cast so leftovers from an earlier cast cannot shift
        // the effect-to-target indexes.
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

    /// <summary>
    /// Lightning callback. It follows the same rule as the other multi-target skills: index in gos
    /// is the index in targets.
    /// </summary>
    public void MultiLightningEffectDamage(UnityEngine.GameObject go)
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
            caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
            gos = new System.Collections.Generic.List<UnityEngine.GameObject>();
            ctr = 0;
        }
    }
}

public class VictoriousFury : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    /// <summary>
    /// Makes three random picks, and the same target can be hit more than once. Picks that land on
    /// an inactive target do nothing, so fewer than three hits can land.
    /// </summary>
    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("VictoriousFury");
        int x = 0;

        while(x < 3) {
            // The integer Random.Range excludes its maximum, so rand always lies in
            // 0..targets.Count-1.
            int rand = UnityEngine.Random.Range(0, targets.Count);

            if(targets[rand].gameObject.activeSelf) {
                Audio.Manager.PlaySound(soundClip);
                UnityEngine.Vector3 pos = targets[rand].transform.position;

                UnityEngine.GameObject slash = Resource.Manager.RequestObject("SlashSprite", string.Empty, true);

                slash.transform.localPosition = new UnityEngine.Vector3(pos.x, pos.y, -1);
                slash.transform.localRotation = UnityEngine.Quaternion.identity;
                // Passing an empty callback name means the slash animation triggers nothing.
                // Damage is applied directly below it.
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
        yield return new UnityEngine.WaitForSeconds(0.5f);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}

public class WarCry : SkillBase
{
    public override void DealingDamage()
    {
        caster.SP -= Cost + UnityEngine.Mathf.RoundToInt(Cost * caster.spCostBuffer);
        PlayEffectsAnimation();
    }

    public virtual void PlayEffectsAnimation()
    {
        UnityEngine.Debug.Log("WarCry");
        StartCoroutine(DealDamage());
    }

    public virtual System.Collections.IEnumerator DealDamage()
    {
        MyTrans.position = caster.transform.position;

        UnityEngine.GameObject solarCharge = Resource.Manager.RequestObject("SolarChargeEffect", string.Empty,
            true);

        solarCharge.GetComponent<SolarChargeEffect>().PlayAnimationModule(MyGO, primaryTarget.gameObject,
            "SolarChargeEffectBuff", 0);
        yield return null;
    }

    /// <summary>
    /// Applies both a strength modifier and an agility modifier to the primary target, then
    /// releases the effect and ends the turn.
    /// </summary>
    public void SolarChargeEffectBuff(UnityEngine.GameObject go)
    {
        UnityEngine.GameObject str = Resource.Manager.RequestObject("StrModifier", primaryTarget.transform,
            string.Empty, true);

        str.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        str.transform.parent = Combat.Manager.effectsPanel;
        UnityEngine.GameObject agi = Resource.Manager.RequestObject("AgiModifier", primaryTarget.transform,
            string.Empty, true);

        agi.GetComponent<SkillModifierBase>().Initializer(skillname, caster, primaryTarget);
        agi.transform.parent = Combat.Manager.effectsPanel;

        Resource.Manager.ReleaseObject(go);
        caster.SendMessage("FinishAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
