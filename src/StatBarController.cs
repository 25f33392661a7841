/*
 * Sets the HP and SP sliders to current over max; an HP at or below zero releases this bar object.
 */
using UnityEngine;

public class StatBarController : MonoBehaviour {
	
	public UISlider hpBar, spBar;
	
	public void UpdateHealthBar(float min, float max)
	{
		hpBar.sliderValue = min/max;
		
		if(min <= 0)
		{
			Resource.Manager.ReleaseObject(gameObject);
		}
	}
	
	public void UpdateStaminaBar(float min, float max)
	{
		spBar.sliderValue = min/max;
	}
}
