/*
 * A checkbox-based combat skill slot that follows Combat's loadSkills, changedTurn and
 * buttonSelected events while registered. Its UICheckbox holds the selection: a click reads it and
 * selects or clears the skill through Combat.Manager, and another slot's selection unchecks it.
 * loadSkills sets the sprite and clickability from bans, level lock, the empty 'box-skill' sprite
 * and SP cost. A hold past 0.3 seconds shows the skill popup.
 */
using UnityEngine;

public class SkillButtons : Identity {
	public int boxID;
	private UICheckbox checkbox;
	private bool isPressed;
	private float pressedTimer;
	private bool isOpened;
	public Transform downwardPointer;
	private MonsterBase caster;
	public bool isClickable;
	public UISprite lockSprite;
	
	public void Awake(){
		base.Awake();
		// This is cached once, and every handler below expects a UICheckbox on this object.
		checkbox = GetComponent<UICheckbox>();
	}
	
	public override void RegisterThis (){
		base.RegisterThis ();
		Combat.loadSkills += loadSkills;
		Combat.changedTurn += changedTurn;
		Combat.buttonSelected += buttonSelected;
	}
	
	public override void UnregisterThis (){
		base.UnregisterThis ();
		Combat.loadSkills -= loadSkills;
		Combat.changedTurn -= changedTurn;
		Combat.buttonSelected -= buttonSelected;
	}
	
	public void buttonSelected(string name){	
		if(name != MySprite.spriteName){
			checkbox.isChecked = false;
		}
	}
	
	public void OnClick(){
		if(Combat.Manager.currentTurn == Affiliation.player){
			SkillIsClicked();
		}else if(Combat.Manager.testMode){
			SkillIsClicked();
		}
	}
	
	public void OnPress(bool boo){
		isPressed = boo;
	}
	
	public void Update(){
		if (isPressed){
			pressedTimer += Time.deltaTime;
		}else {
			pressedTimer = 0;
		}
		
		if (pressedTimer > 0.3f && !isOpened){
			isOpened = true;
			
			Combat.Manager.ShowSkillPopUp(MySprite.spriteName, true);
			downwardPointer.localPosition = MyTrans.localPosition;
		}else if (pressedTimer == 0 && isOpened){
			isOpened = false;
			Combat.Manager.ShowSkillPopUp(MySprite.spriteName, false);
		}
		
	}
	
	public void SkillIsClicked(){
		if (MySprite.spriteName != "box-skill" && isClickable){
			// The checkbox state decides the outcome: checked selects this skill, and unchecked
			// clears the selection.
			if (checkbox.isChecked){
				Combat.Manager.SelectSkill(MySprite.spriteName);
			}else if(!checkbox.isChecked){
				Combat.Manager.ReselectSkill();
			}
		}else{
			// An empty 'box-skill' slot or an unclickable one clears the selection and is forced
			// unchecked.
			Combat.Manager.ReselectSkill();
			checkbox.isChecked = false;
		}
	}
	
	public void EnemySkillIsClicked(){
		if (MySprite.spriteName != "box-skill" && isClickable){
			Combat.Manager.SelectSkill(MySprite.spriteName);
		}
	}
	
	public void loadSkills(MonsterBase castr, string[] skillname){
		// skillname must have an entry at boxID. With no caster, only the sprite changes and the
		// earlier clickability stays.
		MySprite.spriteName = skillname[boxID];
		MySprite.MakePixelPerfect();
		if(castr != null){
			caster = castr;
			if (!caster.CheckBanned(MySprite.spriteName)){
				isClickable = true;
			}else {
				isClickable = false;
				MySprite.color = Combat.Manager.skillOutColor;
			}
			
			if(caster.LVL < Skills.Manager.CheckLevelUnlock(MySprite.spriteName)){
				isClickable = false;
				// A level lock shows through the frame sprite rather than through a tint.
				lockSprite.spriteName = "box-sqr-locked-transparent";
			}else{
				lockSprite.spriteName = "box-sqr";
			}
			
			if(MySprite.spriteName == "box-skill"){
				isClickable = false;
			}
			
			if(isClickable){
				float currentSP = caster.SP;
				float spBuffer = caster.spCostBuffer;
				int[] sk = Skills.Manager.VerifySkill(MySprite.spriteName);
				// E.g. cost 10 with spCostBuffer 0.2 needs 12 SP unless freeCost is on.
				if(currentSP < sk[2] +  Mathf.RoundToInt(sk[2] * spBuffer) && !Combat.Manager.freeCost){
					MySprite.color = Combat.Manager.skillCostColor;
					isClickable = false;	
				}
			}
		}
	}
	
	public void changedTurn(int i){
		// Each turn change clears the selection, and only the player's turn outside test mode gets a
		// live collider.
		checkbox.isChecked = false;
		if (Combat.Manager.currentTurn == Affiliation.player && !Combat.Manager.testMode){
			MyCol.enabled = true;
		}else{
			MyCol.enabled = false;
		}
	}
}
