/*
 * Drives the main menu's enter and exit animations and turns a menu choice into a page change.
 * Entering chains the menu tween into the avatar tweens, and the left avatar tween's finish clears
 * selectionlock. Choosing runs the chain backwards, from avatars to menu, and ends in
 * AccessSelection. selectionlock stays set from the moment a choice is made until the page is
 * entered again, so only one choice is taken per visit.
 */
using UnityEngine;

public class MainPageController : AddMenuController
{
	public GalleryMainController galleryMain   = null;
    public UITweener    	     menuTweener   = null;
    public UITweener             avatarsLeft   = null;
    public UITweener             avatarsRight  = null;
    public int                   selectionIndex= 0;    

    // Private data
    private bool    selectionlock     = false;
    private float   avatarDuration    = 0.5f;
    private float   tweenDuration     = 0.4f;

    #region AddMenuController
    public override void MenuPageNotMatch ()
    {}
    
    public override void MenuPageMatch ()
    {
        base.MenuPageMatch();
        PushDownMenuOptions();
    }
    #endregion

    #region MainPageController
    public void MenuSelected (int index)
    {
        if (selectionlock)
        {
            return;
        }

        // Maps a button index to a page number. Indexes 1 and 2 both lead to page 2, 3 and 4 both
        // lead to page 5 and differ only in the gallery's isTraining flag, and 5 to 7 lead to
        // pages 6 to 8. Any other index leaves selectionIndex as it was but still runs the exit
        // animation.
        switch (index)
        {
            case 1:
            {
                selectionIndex = 2;
                break;
            }

            case 2:
            {
                selectionIndex = 2;
                break;
            }

            case 3:
            {            	
            	galleryMain.isTraining = true;
                selectionIndex = 5;
                break;
            }

            case 4:
            {
            	galleryMain.isTraining = false;
                selectionIndex = 5;
                break;
            }

            case 5:
            {
                selectionIndex = 6;
                break;
            }

            case 6:
            {
                selectionIndex = 7;
                break;
            }

            case 7:
            {
                selectionIndex = 8;
                break;
            }
        }
        UnTweenAvatars();
    }
    #endregion

    public void PushDownMenuOptions ()
    {
        selectionlock = true;
        menuTweener.eventReceiver = this.gameObject;
        menuTweener.callWhenFinished = "TweenAvatars";
        menuTweener.duration = tweenDuration;
        menuTweener.Play(true);
    }

    public void PullUpMenuOptions ()
    {
        menuTweener.eventReceiver = this.gameObject;
        menuTweener.callWhenFinished = "AccessSelection";
        menuTweener.duration = tweenDuration;
        menuTweener.Play(false);
    }

    public void TweenAvatars ()
    {
        // Only the left tween gets a finish callback; the right one is given the same duration so
        // that both end together.
        avatarsLeft.eventReceiver = this.gameObject;
        avatarsLeft.callWhenFinished = "ClearSelectionLock";
        avatarsLeft.duration = avatarDuration;

        avatarsRight.duration = avatarDuration;

        avatarsLeft.Play(true);
        avatarsRight.Play(true);
    }

    public void UnTweenAvatars ()
    {
        selectionlock = true;
        avatarsLeft.eventReceiver = this.gameObject;
        avatarsLeft.callWhenFinished = "PullUpMenuOptions";
        avatarsLeft.duration = avatarDuration;

        avatarsRight.duration = avatarDuration;

        avatarsLeft.Play(false);
        avatarsRight.Play(false);
    }

    public void ClearSelectionLock ()
    {
        selectionlock = false;
    }

    public void AccessSelection ()
    {
        Menu.Manager.ChangePage(selectionIndex);
        // Reset to 0 after each page change, so a chosen page is carried only from one choice to
        // its own exit.
        selectionIndex = 0;
    }
}
