/*
 * Menu tab button that subscribes to the menu selections controller in Awake; OnEnable and
 * OnDisable are emptied. The controller's updateMenuButtons colors the label of the button whose
 * id matches and turns the others white. A click turns on the child button tweens and changes the
 * page or sub-page, except for ids 4 and 5. Those two stay inert, with tweens off, until the saved
 * tutorial value is 2.
 */
using UnityEngine;

public class MenuButtons : Identity {

	public int id;
	public MenuSelectionsController menuSelections;
	public UILabel label;
	public Color color;
	public bool isChangePage = true;

	public void Awake()
	{
		base.Awake();
		RegisterThis();

		label = GetComponentInChildren<UILabel>();
	}
	
	/// <summary>
	/// Replaces the base registration and only subscribes to the controller event.
	/// </summary>
	public override void RegisterThis ()
	{
		menuSelections.updateMenuButtons += updateMenuButtons;
	}
	
	public override void UnregisterThis ()
	{
		base.UnregisterThis();
		menuSelections.updateMenuButtons -= updateMenuButtons;
	}

	/// <summary>
	/// Empty overrides replace the base enable and disable handling, so the subscription made in
	/// Awake is kept.
	/// </summary>
	public override void OnEnable(){}
	public override void OnDisable(){}

	public void updateMenuButtons(int i)
	{
		label.color = (i == id) ? color : Color.white;
	}
	
	public void OnClick()
	{
        UIButtonTween[] buttonTweens = GetComponentsInChildren<UIButtonTween>();

        // Ids 4 and 5 act only once the tutorial value is 2; before that their tweens are turned
        // off so the click has no visible effect.
        if (id == 4 || id == 5)
        {
            if (SaveData.Manager.LoadTutorial() != 2)
            {
                for (int x = 0; x < buttonTweens.Length; x++)
                {
                    buttonTweens[x].enabled = false;
                }
            }
            else
            {
                for (int x = 0; x < buttonTweens.Length; x++)
                {
                    buttonTweens[x].enabled = true;
                }

                // isChangePage picks a full page change or a sub-page change for the same id.
                if (isChangePage)
                {
                    menuSelections.ChangePage(id);
                }

                else
                {
                    menuSelections.ChangeSubPage(id);
                }
            }
        }
        else
        {
            for (int x = 0; x < buttonTweens.Length; x++)
            {
                buttonTweens[x].enabled = true;
            }

            if (isChangePage)
            {
                menuSelections.ChangePage(id);
            }

            else
            {
                menuSelections.ChangeSubPage(id);
            }
        }
	}
}
