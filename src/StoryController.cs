/*
 * Shows this page object while its menu page is active and hides it otherwise.
 */
using UnityEngine;

public class StoryController : AddMenuController {
	
	public override void MenuPageNotMatch()
	{
		gameObject.SetActive(false);
	}
	
	public override void MenuPageMatch()
	{
		base.MenuPageMatch();
		gameObject.SetActive(true);
	}
}
