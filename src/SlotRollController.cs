/*
 * Drives one slot reel. It fills the reel's sprites and loops its animation until stopped, then
 * asks the slot machine which index and time to snap to. It can then report whether the landed
 * sprite is the yes button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotRollController : MonoBehaviour {
	
	public Animation slotRoll;
	public List<UISprite> slot_item = new List<UISprite>();
	private float speed = 1f;
	
	public int setIndex;
	public float setTime;
	
	public bool isPlaying;
	public SlotMachineMinigame slotMachine;

	public void AssignSlotItems(string[] str)
	{
		// The last three sprites mirror the first three strings. With 10 sprites, str[0..2] also
		// fill slots 7, 8 and 9; strings past index 2 get no mirror.
		int wrapStart = slot_item.Count - 3;
		for(int i = 0; i<str.Length; i++)
		{
			slot_item[i].spriteName = str[i];
			slot_item[i].MakePixelPerfect();
			
			if(wrapStart + i < slot_item.Count)
			{
				slot_item[wrapStart + i].spriteName = str[i];
				slot_item[wrapStart + i].MakePixelPerfect();
			}
		}
	}
	
	public void Play(string animationName)
	{
		slotRoll = GetComponent<Animation>();
		
		StartCoroutine(PlayAnimation(animationName));
	}
	
	public IEnumerator PlayAnimation(string animationName)
	{
		setTime = slotRoll[animationName].time;
		slotRoll.Play(animationName);
		isPlaying = true;
		
		// Each frame while isPlaying, the speed stays 1 and the clip restarts if it ended. Once
		// Stop clears the flag, the clip freezes, takes its index and time from GetTimeReference,
		// snaps to that time, and the loop ends.
		while(true)
		{
			if(isPlaying)
			{
				slotRoll[animationName].speed = speed;
			}
			else
			{
				slotRoll[animationName].speed = 0f;
				float[] val = slotMachine.GetTimeReference(slotRoll[animationName].time);
				setIndex = (int) val[0];
				setTime = val[1];
				slotRoll[animationName].time = setTime;
				break;
			}
			
			if(!slotRoll.isPlaying)
			{
				slotRoll.Play(animationName);
			}

			yield return null;
		}
	}
	
	public void RandomizeAnimationStart(float time)
	{
		slotRoll = GetComponent<Animation>();
		
		gameObject.SampleAnimation(slotRoll.clip, time);
	}
	
	public void Stop()
	{
		isPlaying = false;
	}
	
	/// <summary>
	/// Reads the sprite at setIndex from the last stop.
	/// </summary>
	public bool GetSlotResult()
	{
		Debug.Log("Get Slot Result: " + slot_item[setIndex].spriteName + " :: " + setIndex);
		if(slot_item[setIndex].spriteName == "button-YES")
			return true;
			
		return false;
	}
	
}
