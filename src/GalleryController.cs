/*
 * Slides the gallery window in and out with one tweener and opens the EngkantosInfo popup over it.
 * selectionLock stays set from the start of a slide until the tweener calls back
 * ClearSelectionLock or BackToMain by name, so a second slide request made in that time is
 * ignored.
 */
using UnityEngine;

public class GalleryController : AddMenuController
{
	public UITweener        galleryTweener;                                     //Tweener for sliding off the float window
    public EngkantosInfoController engkantosInfo;

    private float   tweenDuration   = .4f;
    private bool    selectionLock;

    public override void MenuPageNotMatch()
    {
    }

    public override void MenuPageMatch()
    {
        base.MenuPageMatch();

        TweenGallery();
    }

    public void TweenGallery()
    {
        if(selectionLock) return;
        selectionLock = true;

        galleryTweener.eventReceiver    = this.gameObject;
        // The tweener invokes this method name on eventReceiver when it finishes, which hides the
        // popup and frees the lock.
        galleryTweener.callWhenFinished = "ClearSelectionLock";
        galleryTweener.duration         = tweenDuration;
        galleryTweener.Play(true);
    }

    public void UnTweenGallery()
    {
        if(selectionLock) return;                                               //Must first verify the previous button has completed before
        selectionLock = true;                                                   //pressing another tween again

        galleryTweener.eventReceiver    = this.gameObject;
        galleryTweener.callWhenFinished = "BackToMain";
        galleryTweener.duration         = tweenDuration;
        galleryTweener.Play(false);
    }

    public void ClearSelectionLock()
    {
        engkantosInfo.gameObject.SetActive(false);                              //Make sure the EngkantosInfo is hidden
        selectionLock = false;
    }

    private void BackToMain()
    {
        selectionLock = false;
        Menu.Manager.ChangePage(1);
    }

    public void ShowEngkantosInfo(int i)
    {
        engkantosInfo.gameObject.SetActive(true);
        // Passing false opens the popup on its skills tab.
        engkantosInfo.Initialize(i, false);

        galleryTweener.eventReceiver    = this.gameObject;
        // An empty callback name means this slide calls nothing back, and ShowEngkantosInfo
        // neither checks nor sets selectionLock.
        galleryTweener.callWhenFinished = string.Empty;
        galleryTweener.duration         = tweenDuration;
        galleryTweener.Play(false);
    }

    public void HideEngkantosInfo()
    {
        TweenGallery();
    }
}
