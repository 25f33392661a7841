/*
 * Plays a timed intro story. When the page opens, a panel tweens in. Fourteen localized pages then
 * fade in and out one after another, and a button that ends the intro appears after the last one.
 * Control passes through tweener finish callbacks and one coroutine: ClearSelectionLock →
 * DelayedUpdateIntro → UpdateIntro → DisplayIntroText → HideIntroText → UpdateIntro again.
 * pageCounter and tAlpha are shared along that chain, and selectionLock keeps the panel's in and
 * out tweens from overlapping.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using P31RestKit;

public class IntroStoryController : AddMenuController
{
    public UITweener             settingsTweener;
    public TweenAlpha            tAlpha         = null;
    public GameObject            background     = null;
    public GameObject            endIntroButton = null;
    private bool                 selectionLock  = false;
    private int                  pageCounter    = 0;
    public  UILabel              textDisplay    = null;
    
    // Private data
    private float   tweenDuration = 0.4f;
    /// <summary>
    /// Number of story pages, so the text keys run from IntroText1 to IntroText14; a counter value
    /// of pageLimit + 1 ends the chain.
    /// </summary>
    private int     pageLimit     = 14;
    
    #region AddMenuController
    public override void MenuPageNotMatch ()
    {
        background.SetActive(false);
    }
    
    public override void MenuPageMatch ()
    {
        base.MenuPageMatch();
        
        // Resetting the counter restarts the story at page one on every visit. Clearing the text
        // stops the previous visit's last page from showing during the panel tween.
        pageCounter = 0;
        textDisplay.text = string.Empty;
        background.SetActive(true);
        endIntroButton.SetActive(false);
        TweenSettings();
    }
    #endregion

    public void TweenSettings ()
    {
        if (selectionLock)
        {
            return;
        }

        selectionLock = true;
        settingsTweener.eventReceiver = this.gameObject;
        settingsTweener.callWhenFinished = "ClearSelectionLock";
        settingsTweener.duration = tweenDuration;
        settingsTweener.Play(true);
    }

    public void UnTweenSettings ()
    {
        if (selectionLock)
        {
            return;
        }

        selectionLock = true;
        settingsTweener.eventReceiver = this.gameObject;
        settingsTweener.callWhenFinished = "BackToMain";
        settingsTweener.duration = tweenDuration;
        settingsTweener.Play(false);
    }

    public void ClearSelectionLock ()
    {
        selectionLock = false;
        UpdateIntroText();
    }

    private void BackToMain()
    {
        selectionLock = false;
        Menu.Manager.ChangePage(1);
    }
    
    public void UpdateIntroText ()
    {
        // This will cause a delay in the intro story text
        StartCoroutine(DelayedUpdateIntro());
    }

    public IEnumerator DelayedUpdateIntro ()
    {
        yield return new WaitForSeconds(2.0f);
        UpdateIntro();
    }

    public void UpdateIntro ()
    {
        ++pageCounter;

        // Check if we need to display the play game button.
        if (pageCounter == (pageLimit + 1))
        {
            endIntroButton.SetActive(true);
        }

        // Check story intro limit
        if (pageCounter <= pageLimit)
        {
            // Check if text is playing any fade in/fade out effect
            if (textDisplay.gameObject.GetComponent<TweenAlpha>() != null)
            {
                textDisplay.alpha = 0f;
                tAlpha.callWhenFinished = string.Empty;
                textDisplay.text = string.Empty;
            }

            // Change text.
            DisplayIntroText();
        }
    }

    public void DisplayIntroText ()
    {
        textDisplay.text = string.Empty;

        textDisplay.text = Language.Manager.Localize("IntroText" + pageCounter);

        tAlpha = UITweener.Begin<TweenAlpha>(textDisplay.gameObject, 3.0f);
        tAlpha.from = 0f;
        tAlpha.to   = 1f;
        tAlpha.eventReceiver = this.gameObject;
        tAlpha.callWhenFinished = "HideIntroText";
        tAlpha.Play(true);
    }

    public void HideIntroText ()
    {
        // The same tween is played in reverse to fade the page out, and its finish advances
        // straight to the next page; only the first page waits the two seconds.
        tAlpha.callWhenFinished = "UpdateIntro";
        tAlpha.Play(false);
    }
}
