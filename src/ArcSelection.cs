/*
 * Story arc button. It is tinted white when unlocked and in its own color otherwise, and a click
 * passes its id to the story controller only when the arc is unlocked.
 */
using UnityEngine;

public class ArcSelection : Identity {
	
	public int id;
	public bool isUnlocked;
	public UITexture uiTexture;
	public Color color;
	public StorySelectionsController storySelections;

	public override void OnEnable ()
	{
		base.OnEnable ();
	
		if(isUnlocked)
		{
			uiTexture.color = Color.white;
		}
		else
		{
			uiTexture.color = color;
		}
	}

	public void WasClicked()
	{
		if(isUnlocked)
		{
			storySelections.ArcSelected(id);
		}
	}

}
