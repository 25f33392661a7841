/*
 * Runs the settings page: sound and music sliders with stored volumes, a Facebook login button,
 * and a credits view that scrolls by itself. The settings and credits panels are swapped through
 * tweener finish callbacks, and selectionLock lets only one swap run at a time; each callback
 * clears the lock. isSliding is shared between the credits coroutine and the page callbacks, which
 * set it false to stop the scroll. Game.Manager.isfbprocessing keeps a second login or logout from
 * starting while one is pending.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SettingsController : AddMenuController
{
    public UISlider             soundSlider     = null;
    public UISlider             musicSlider     = null;
    public UITweener             settingsTweener = null;
    public UITweener             creditsTweener  = null;
    public UITweener            speechTweener   = null;
    public UIScrollBar          scrollBar       = null;
    public GameObject           backButton2     = null;
    
    // Private data
    private bool    selectionLock   = false;
    private bool    isSliding       = false;

    // Facebook
    public UISprite             facebookLogin   = null;

    #region Tweener
    private float   tweenDuration = 0.4f;
    #endregion

    #region AddMenuController
    public override void MenuPageNotMatch ()
    {
        isSliding = false;
    }
    
    public override void MenuPageMatch ()
    {
         // The button sprite is set when the session check answers, which may be after the page
         // tween has started.
         Facebook.instance.checkSessionValidityOnServer((isValid) => {
            ChangeFbLogin(isValid, "SettingsPage");
            Debug.Log("LoginFacebook: " + isValid + " IsFbProcessing: " + Game.Manager.isfbprocessing);
        });

        isSliding = true;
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

        // This page's back button becomes the active one when assigned; TweenCredits does the same
        // with backButton2.
        if (backButton != null)
        {
            Menu.Manager.currentBackButton = backButton;
        }

        settingsTweener.eventReceiver = this.gameObject;
        settingsTweener.callWhenFinished = "ClearSelectionLock";
        settingsTweener.duration = tweenDuration;

        settingsTweener.Play(true);
    }

    public void UnTweenSettings (int i)
    {
        if (selectionLock)
        {
            return;
        }

        selectionLock = true;
        settingsTweener.eventReceiver = this.gameObject;
        // 0 returns to the main menu page; any other value goes on to the credits.
        if (i == 0)
        {
            settingsTweener.callWhenFinished = "BackToMain";
        }
        else
        {
            settingsTweener.callWhenFinished = "Credits";
        }
        settingsTweener.duration = tweenDuration;
        // The speech tween plays back as the settings panel closes, and ClearSelectionLock plays
        // it forward again.
        speechTweener.Play(false);
        settingsTweener.Play(false);
    }

    public void TweenCredits ()
    {
        if (selectionLock)
        {
            return;
        }

        selectionLock = true;

        if (backButton2 != null)
        {
            Menu.Manager.currentBackButton = backButton2;
        }

        creditsTweener.eventReceiver = this.gameObject;
        creditsTweener.callWhenFinished = "BeginCreditsSlide";
        creditsTweener.duration = tweenDuration;

        creditsTweener.Play(true);
    }

    public void UnTweenCredits (int i)
    {
        if (selectionLock)
        {
            return;
        }
        
        selectionLock = true;
        creditsTweener.eventReceiver = this.gameObject;
        // Closing the credits always returns to the settings panel through OpenSettings.
        creditsTweener.callWhenFinished = "OpenSettings";
        creditsTweener.duration = tweenDuration;
        creditsTweener.Play(false);
    }

    public void ClearSelectionLock ()
    {
        selectionLock = false;
        // Stops any credits scroll, because the settings panel is back.
        isSliding = false;
        speechTweener.Play(true);
    }

    public void BeginCreditsSlide ()
    {
        selectionLock = false;
        isSliding = true;
        // The scroll starts from the top each time the credits open.
        scrollBar.scrollValue = 0.0f;
        StartCoroutine(BeginSlide());
    }

    public IEnumerator BeginSlide ()
    {
        yield return new WaitForSeconds(.7f);
        while (isSliding)
        {
            // The scroll advances 0.02 per second of frame time, so going from 0 to 1 takes 50
            // seconds after the 0.7-second wait. The loop ends on the first frame after isSliding
            // turns false.
            scrollBar.scrollValue += Time.deltaTime * .02f;
            yield return null;
        }
    }

    void OpenSettings ()
    {
        // The lock is cleared first; otherwise TweenSettings would return without doing anything.
        // Credits clears it before TweenCredits for the same reason.
        selectionLock = false;
        TweenSettings();
    }

    void Credits ()
    {
        selectionLock = false;
        scrollBar.scrollValue = 0.0f;
        TweenCredits();
    }

    void BackToMain ()
    {
        selectionLock = false;
        Menu.Manager.ChangePage(1);
    }

    public void OnSoundChange (float val)
    {
        Audio.Manager.OnSoundChange(val);
        soundSlider.sliderValue = val;
    }

    public void OnMusicChange (float val)
    {
        Audio.Manager.OnMusicChange(val);
        musicSlider.sliderValue = val;
    }

    #region IDENTITY
    public override void OnEnable ()
    {
        ResetGroup();
    }

    public override void OnDisable ()
    {

    }
    
    public override void ResetGroup ()
    {
        // Nothing is applied until Game.Manager reports ready; the next OnEnable tries again.
        if (Game.Manager.isReady)
        {
            // Missing volumes default to 0.5, and the stored values are then pushed to
            // Audio.Manager and to the sliders.
            if (!SecurePrefs.HasKey("SoundVol"))
            {
                SecurePrefs.SetFloat("SoundVol", .5f);
            }
            if (!SecurePrefs.HasKey("MusicVol"))
            {
                SecurePrefs.SetFloat("MusicVol", .5f);
            }

            OnSoundChange(SecurePrefs.GetFloat("SoundVol"));
            OnMusicChange(SecurePrefs.GetFloat("MusicVol"));
        }
    }
    #endregion

    private void LoginFacebook ()
    {
        // With no network, the pending flag is cleared and nothing is sent.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Game.Manager.isfbprocessing = false;
            return;
        }

        if (Game.Manager.isfbprocessing) 
        {
            return;
        }
        Game.Manager.isfbprocessing = true;

        // A valid session makes the button act as logout, otherwise as login. Both report back
        // through ChangeFbLogin, which clears isfbprocessing.
        Facebook.instance.checkSessionValidityOnServer((isValid) => {
            if (!isValid)
            {
                FacebookSocial.Manager.Login(ChangeFbLogin, "LoginFacebook");
            }
            else
            {
                FacebookSocial.Manager.Logout(ChangeFbLogin);
            }
             Debug.Log("LoginFacebook: " + isValid + " IsFbProcessing: " + Game.Manager.isfbprocessing);
        });
    }

    private void ChangeFbLogin (bool isValid, string source)
    {
        if (!isValid)
        {
            // fb_login is shown when there is no valid session, and fb_logout when there is.
            facebookLogin.spriteName = "fb_login";
        }
        else
        {
            facebookLogin.spriteName = "fb_logout";
        }
        Game.Manager.isfbprocessing = false;
    }
}
