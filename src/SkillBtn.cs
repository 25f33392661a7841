/*
 * A combat skill slot that follows Combat's loadSkills, changedTurn and buttonSelected events
 * while registered. loadSkills fills the slot's sprite from the caster's skill list and sets
 * clickability and tint by ban, level lock, empty slot and SP cost. A click toggles the selection
 * through Combat.Manager, and a scale tween marks the checked slot. Holding past 0.3 seconds opens
 * the skill popup.
 */
using UnityEngine;

public class SkillBtn : Identity {
	public int boxID;
	public UISprite imageSprite;
	public UITweener uiTween;
	private bool isPressed;
	private float pressedTimer;
	private bool isOpened;
	public Transform downwardPointer;
	private MonsterBase caster;
	public bool isClickable;
	public UISprite lockSprite;
	public bool isChecked;
	
	
	public void Awake(){
		base.Awake();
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
		// Another slot's selection unchecks this one, and the tween is then set to match.
		if(name != imageSprite.spriteName){
			isChecked = false;
		}
		PlayTweener(isChecked);
	}
	
	public void PlayTweener(bool boo){
		if(boo){
			uiTween.enabled = true;
		}else{
			uiTween.enabled = false;
			// Disabling the tween halts it mid-way, so the scale is put back to 1.
			uiTween.transform.localScale = new Vector3(1f, 1f, 1f);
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
		
		// The timer grows each frame while the button is held. Past 0.3 seconds the popup opens
		// once, and it closes on the first frame after release, when the timer is back to 0.
		if (pressedTimer > 0.3f && !isOpened){
			isOpened = true;
			Combat.Manager.ShowSkillPopUp(imageSprite.spriteName, true);
			downwardPointer.localPosition = MyTrans.localPosition;
		}else if (pressedTimer == 0 && isOpened){
			isOpened = false;
			Combat.Manager.ShowSkillPopUp(imageSprite.spriteName, false);
		}
		
	}
	
	public void SkillIsClicked(){
		// Tapping a checked or unclickable slot clears the selection; otherwise this slot becomes
		// the selected skill.
		if(isChecked || !isClickable){
			isChecked = false;
			Combat.Manager.ReselectSkill();
		}else if(!isChecked){
			isChecked = true;
			Combat.Manager.SelectSkill(imageSprite.spriteName);
		}
		PlayTweener(isChecked);
	}
	
	public void EnemySkillIsClicked(){
		if (imageSprite.spriteName != "skillbox" && isClickable){
			Combat.Manager.SelectSkill(imageSprite.spriteName);
		}
	}
	
	public void loadSkills(MonsterBase castr, string[] skillname){
		PlayTweener(false);
		// skillname must have an entry at boxID.
		imageSprite.spriteName = skillname[boxID];
		imageSprite.MakePixelPerfect();
		// A reset (no caster) leaves the slot unclickable, so an empty slot selects nothing.
		isClickable = false;
		if(castr != null){
			caster = castr;
			if (!caster.CheckBanned(imageSprite.spriteName)){
				isClickable = true;
			}else {
				isClickable = false;
				imageSprite.color = Combat.Manager.skillOutColor;
			}
			
			if(caster.LVL < Skills.Manager.CheckLevelUnlock(imageSprite.spriteName)){
				isClickable = false;
				lockSprite.gameObject.SetActive(true);
				imageSprite.color = Combat.Manager.skillLockedColor;
			}else{
				lockSprite.gameObject.SetActive(false);
			}
			
			if(imageSprite.spriteName == "skillbox"){
				isClickable = false;
			}
			
			if(isClickable){
				float currentSP = caster.SP;
				float spBuffer = caster.spCostBuffer;
				int[] sk = Skills.Manager.VerifySkill(imageSprite.spriteName);
				imageSprite.color = Color.white;
				// Entry 2 of the VerifySkill result serves as the base cost here. E.g. cost 20
				// with buffer 0.5 needs 30 SP, and freeCost skips the check.
				if(currentSP < sk[2] +  Mathf.RoundToInt(sk[2] * spBuffer) && !Combat.Manager.freeCost){
					imageSprite.color = Combat.Manager.skillCostColor;
					isClickable = false;	
				}
			}
		}
	}
	
	public void changedTurn(int i){
		isChecked = false;
		PlayTweener(isChecked);
		// The collider stays off in test mode, even on the player's turn.
		if (Combat.Manager.currentTurn == Affiliation.player && !Combat.Manager.testMode){
			MyCol.enabled = true;
		}else{
			MyCol.enabled = false;
		}
	}
}
