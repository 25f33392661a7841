/*
 * Fills a slider from 0 to 1 at 0.7 per second, about 1.43 seconds, and then changes the menu to
 * page 0.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public UISlider uiSlider;

	public void OnEnable()
	{
		if(uiSlider == null)
		{
			uiSlider = GetComponentInChildren<UISlider>();
		}

		// If no slider is found, the fill never runs and the page never changes.
		if(uiSlider != null)
		{
			StartCoroutine(LoadProgress());
		}
	}

	public IEnumerator LoadProgress()
	{
		uiSlider.sliderValue = 0;
		while(uiSlider.sliderValue < 1)
		{
			uiSlider.sliderValue+= Time.deltaTime *0.7f;
			yield return null;
		}

		Menu.Manager.ChangePage(0);
	}
}
