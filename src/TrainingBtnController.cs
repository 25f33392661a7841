/*
 * Controls the button for one training stat, cycling through none, ongoing and complete. A click
 * starts training through the engkanto controller, pays gold to finish it early, or collects the
 * result and returns to the suggestion state. Labels show the stat texts, the costs and a
 * countdown slider.
 */
using UnityEngine;

public class TrainingBtnController : MonoBehaviour {
	
	public GameObject introNotifier;
	public GameObject trainingNotifier;
	
	public GameObject speedupText, trainingText;
	
	public UILabel stat1, stat2, trainingcost, speedupcost, timer;
	public int trainCost, speedCost;
	public TrainingStatus trainStatus;
	public TrainingContent trainContent;
	
	public EngkantosInfoController engkantoController;
	public UISlider uiSlider;
	
	public void UpdateStat(string str1, string str2, int tc, int sc)
	{
		stat1.text = str1;
		stat2.text = str2;
		trainCost = tc;
		speedCost = sc;
		
		trainingcost.text = tc + string.Empty;
		speedupcost.text = sc + string.Empty;
	}
	
	public void UpdateTimers(float min, float max, string countdown)
	{
		// Timer updates are skipped while the training notifier is hidden.
		if(!trainingNotifier.activeSelf)
			return;
		
		uiSlider.sliderValue = min/max;
		timer.text = countdown;
	}
	
	public void OnClick()
	{
		switch(trainStatus)
		{
			case TrainingStatus.none:
				BeginTraining();
			break;
			
			case TrainingStatus.ongoing:
				SpeedUpTraining();
			break;
			
			case TrainingStatus.complete:
				CompleteTraining();
			break;
		}

	}
	
	public void SuggestTraining()
	{
		trainStatus = TrainingStatus.none;
		introNotifier.SetActive(true);
		trainingNotifier.SetActive(false);
	}
	
	public void BeginTraining()
	{
		// Switches to ongoing only when the controller accepts the training and its cost.
		if(engkantoController.BeginTraining(trainContent, trainCost))
			ResumeTraining();
	}
	
	public void ResumeTraining()
	{
		trainStatus = TrainingStatus.ongoing;
		introNotifier.SetActive(false);
		trainingNotifier.SetActive(true);
		
		trainingText.SetActive(true);
		speedupText.SetActive(false);
	}
	
	public void SpeedUpTraining()
	{
		// Takes speedCost straight from gold and marks training complete; with too little gold,
		// nothing changes.
		if(Game.Manager.PlayerGold >= speedCost)
		{
			Game.Manager.PlayerGold -= speedCost;
			trainStatus = TrainingStatus.complete;
			
			trainingText.SetActive(false);
			speedupText.SetActive(true);
		}
	}
	
	public void CompleteTraining()
	{
		engkantoController.CompleteTraining(trainContent);
		SuggestTraining();
	}
}
