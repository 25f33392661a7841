using UnityEngine;

public class TweenValueTest : MonoBehaviour 
{
	public TweenValue tv;
	public bool isTweening;
	public UILabel label; 

	// Use this for initialization
	public void Start () 
	{
	}
	
	// Update is called once per frame
	public void Update () 
	{

		if(tv.enabled == true)
		{	
			// While the tween runs, the label shows its current value rounded to a whole number,
			// e.g. 12.6 shows as 13.
			label.text = Mathf.RoundToInt(tv.Value) + string.Empty;
		}
	}

	/// <summary>
	/// Meant as a tween finish callback: it stops the updates and resets the label to 0.
	/// </summary>
	public void CallBackMe()
	{
		tv.enabled = false;
		label.text = "0";
	}
}
