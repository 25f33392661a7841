/*
 * Punch effect that parents itself to the combat effects panel, hides all UISprites on itself and
 * its children, and then reveals the first three one at a time at 0.1-second intervals. After a
 * 0.2-second pause it sends the callback to the target, which must have a receiver. It then
 * releases its object through the resource manager.
 */
using UnityEngine;
using System.Collections;

public class PunchSprite : SpriteAnimationModule
{
	public UISprite[] MySprites;
	private float timer;
	private float interval = 0.1f;

	public override IEnumerator PlaySpriteAnimationModule(GameObject targetObj, string callback)
	{
		
		transform.parent = Combat.Manager.effectsPanel;
		
		MySprites = GetComponentsInChildren<UISprite>();
		
		for(int x = 0; x < MySprites.Length; x++)
		{
			MySprites[x].alpha = 0;
		}
		
		for(int x = 0; x < MySprites.Length; x++)
		{
			MySprites[x].alpha = 0;
		}
		
		bool isDone = false;
		int ctr = 0;
		
		timer = 0;
		while(!isDone)
		{
			if(timer >= interval)
			{
				timer = 0;
				MySprites[ctr].alpha = 1;
				ctr++;
			}
			else
			{
				timer+= Time.deltaTime;
			}
			
			// Stops after three reveals, so at least three sprites are needed or the indexing
			// throws.
			if(ctr > 2)
			{
				isDone = true;
			}
			
			yield return null;
		}
		
		yield return new WaitForSeconds(0.2f);
		targetObj.SendMessage(callback, SendMessageOptions.RequireReceiver);
		
		Resource.Manager.ReleaseObject(MyGO);
		
		yield return null;
	}

	public override IEnumerator StopSpriteAnimationModule(string callback)
	{
		yield return null;
	}
}
