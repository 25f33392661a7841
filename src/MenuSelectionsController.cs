/*
 * Relays menu button presses. A page or sub-page change first raises updateMenuButtons with the
 * target id, waits a tenth of a second, and for pages then changes the page through Menu.Manager;
 * sub-page changes only raise the event. A main menu restart raises the event with id 2.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MenuSelectionsController : SubMenu
{
    public delegate void UpdateMenuButtons(int id);
    public event UpdateMenuButtons updateMenuButtons;

    #region MonoBehaviour
    public void Awake ()
    {
        base.Awake ();
    }
    #endregion

    #region IDENTITY
    public override void RegisterThis ()
    {
        base.RegisterThis ();
        // UnregisterThis can remove a newly built delegate because delegates compare equal by
        // target and method.
        Menu.restartOnMainMenu += new Menu.RestartOnMainMenu(restartOnMainMenu);                
    }

    public override void UnregisterThis ()
    {
        base.UnregisterThis ();
        Menu.restartOnMainMenu -= new Menu.RestartOnMainMenu(restartOnMainMenu);
    }
    #endregion

    public void restartOnMainMenu ()
    {
        if (updateMenuButtons != null)
        {
            updateMenuButtons(2);
        }
    }

    public void ChangePage (int i)
    {
        StartCoroutine(ChangePageCoroutine (i));
    }

    public IEnumerator ChangePageCoroutine (int i)
    {
        if (updateMenuButtons != null)
        {
            updateMenuButtons(i);
        }
        yield return new WaitForSeconds(.1f);
        Menu.Manager.ChangePage(i);
    }

    public void ChangeSubPage (int i)
    {
        StartCoroutine(ChangeSubPageCoroutine (i));
    }

    public IEnumerator ChangeSubPageCoroutine (int i)
    {
        if (updateMenuButtons != null)
        {
            updateMenuButtons(i);
        }
        yield return new WaitForSeconds(.1f);
    }
}
