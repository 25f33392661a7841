/*
 * Drives one map pin. It reads its mission id from its GameObject name, listens for mission status
 * changes and sets its sprite and a bobbing tween for each status. Clicks on it are forwarded as
 * stage selections.
 */
using UnityEngine;

public class StageSelection : Identity
{
	public string missionTitle;
	public int missionID;
	public StageStatus stageStatus;
	public GameObject animatedBit;
	private UISprite animBit;
	
	public void Awake()
	{
		base.Awake();
		// Hides the animated bit and parks it 6 units above the pin.
		animatedBit.SetActive(false);
		animatedBit.transform.localPosition = new Vector3(0, 6, 0);
		animBit = animatedBit.GetComponent<UISprite>();
		// Convert.ToInt32 throws unless the object name is a plain integer.
		missionID = System.Convert.ToInt32(MyGO.name);
		// The tween starts from the pin's resting position, so each bob returns to the same spot.
		MyTpos.from = MyTrans.localPosition;
	}
	
	
	public override void RegisterThis() {
		base.RegisterThis();
		
		Mission.updateMissionButton += updateMissionButton;
	}
	
	public override void UnregisterThis() {
		base.UnregisterThis();
		
		Mission.updateMissionButton -= updateMissionButton;
	}
	
	public void updateMissionButton(int id, StageStatus ss)
	{
		// Only the pin whose id matches reacts. The tween is stopped and the sprite shown first,
		// so each status starts from the same base.
		if(id == missionID)
		{
			stageStatus = ss;
			MyTpos.enabled = false;
			uiSprite.enabled = true;
			
			switch(stageStatus)
			{
			// Completed and locked side missions are hidden entirely.
			case StageStatus.sidecompleted:
				uiSprite.enabled = false;
				break;
			case StageStatus.sidelocked:
				uiSprite.enabled = false;
				break;
			case StageStatus.sideunlocked:
			case StageStatus.sidecurrent:
				
				uiSprite.spriteName = "pin-sidemission";
				MyTpos.to = new Vector3(MyTrans.localPosition.x, MyTrans.localPosition.y+5f, MyTrans.localPosition.z);
				// The random duration of 1.5–2.5 s keeps several side pins from bobbing in step.
				MyTpos.duration = Random.Range(1.5f,2.5f);
				MyTpos.enabled = true;
				MyTpos.Play(true);
				
				break;
			case StageStatus.maincurrent:
			case StageStatus.bosscurrent:
				
				uiSprite.spriteName = "pin-current";
				// Current main and boss pins bob twice as high, 10 units, at a fixed 1 s.
				MyTpos.to = new Vector3(MyTrans.localPosition.x, MyTrans.localPosition.y+10f, MyTrans.localPosition.z);
				MyTpos.duration = 1.0f;
				MyTpos.enabled = true;
				MyTpos.Play(true);
				break;
			case StageStatus.maincompleted:
			case StageStatus.bosscompleted:
				uiSprite.spriteName = "pin-done";
				break;
			case StageStatus.mainlocked:
			case StageStatus.bosslocked:
				uiSprite.spriteName = "pin-locked";
				break;
			case StageStatus.mainunlocked:
			case StageStatus.bossunlocked:
				uiSprite.spriteName = "pin-unlocked";
				break;
			}
			
			// Both sprites are forced to Simple type before they are resized to their textures.
			animBit.type = uiSprite.type = UISprite.Type.Simple;
			uiSprite.MakePixelPerfect();
			animBit.MakePixelPerfect();
		}
	}
	
	public void OnClick()
	{
		// Only locked main and boss stages ignore clicks.
		if(stageStatus == StageStatus.mainlocked ||
			stageStatus == StageStatus.bosslocked)
		{
			return;
		}
		
		// The stage key is the title joined with the id; for example, title "m" and id 3 give
		// "m3".
		Mission.Manager.StageSelected(missionTitle+missionID);
	}
}
