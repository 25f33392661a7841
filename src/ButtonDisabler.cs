/*
 * On enable it turns off the child collider and plays the child scale tween, and EnableButton
 * turns the collider back on.
 */
using UnityEngine;

public class ButtonDisabler : MonoBehaviour {

	public BoxCollider boxCol;

	void OnEnable()
	{
		if(boxCol == null)
		{
			boxCol = GetComponentInChildren<BoxCollider>();
		}

		boxCol.enabled = false;
		GetComponentInChildren<TweenScale>().Play(true);
	}

	void EnableButton()
	{
		boxCol.enabled = true;
	}
}
