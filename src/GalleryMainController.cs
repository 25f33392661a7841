/*
 * Runs the gallery page. It initializes every gallery button, slides the gallery window in and
 * out, and opens the EngkantosInfo popup for a clicked monster. It also pages the popup left or
 * right through the buttons whose monsters have been found. selectionLock guards the slides until
 * the tweener calls back ClearSelectionLock or BackToMain by name. galleryBtnIndex records the
 * popup's position in galleryBtnController, and the paging coroutines step through it from there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GalleryMainController : AddMenuController                          //Controller for the GalleryMainUI
{
    public UITweener        galleryTweener;                                     //Tweener for sliding off the float window
    public EngkantosInfoController engkantosInfo;
    public InactiveFade inactive_fade;
    public bool isTraining;

    private float   tweenDuration   = .4f;
    /// <summary>
    /// isFound also acts as the paging guard: it is false while a search coroutine runs, so further
    /// arrow presses are ignored until the search ends.
    /// </summary>
    private bool    selectionLock, isFound = true;

    private int     galleryBtnIndex = 0;
    public  List<GalleryBtnController> galleryBtnController = new List<GalleryBtnController>();

    public override void MenuPageNotMatch()
    {
    }

    public override void MenuPageMatch()
    {
        isFound = true;
        // Each child that has InitializeGalleryBtn refreshes its icon and tint before the slide
        // starts.
        BroadcastMessage("InitializeGalleryBtn", SendMessageOptions.DontRequireReceiver);//Initialize buttons in a ONE - GO fashion
        galleryBtnIndex = 0;

        TweenGallery();
    }

    public void TweenGallery()
    {
        if(selectionLock) return;
        selectionLock = true;

        if(backButton != null)                                                  //Store backButton to be remembered later,
            Menu.Manager.currentBackButton = backButton;                        //useful for searching back through

        galleryTweener.eventReceiver    = this.gameObject;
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
        // Stops the popup's Update from pushing timers to its buttons once the gallery is left.
        engkantosInfo.isDisplayTimer = false;
        Menu.Manager.ChangePage(1);
    }

    public void LeftEngkantoInfo()
    {
        inactive_fade.SetHover ();


        if(!isFound) return;

        isFound = false;
        StartCoroutine(CheckLeftSeries());
    }

    public void RightEngkantoInfo()
    {
        inactive_fade.SetHover ();

        if(!isFound) return;

        isFound = false;
        StartCoroutine(CheckRightSeries());
    }

    /// <summary>
    /// Steps one button left per frame, wrapping from index 0 to the last, until it reaches a
    /// button whose name MonsterInfo finds (not -1). If the current monster is the only one found,
    /// the search wraps all the way round and reopens it.
    /// </summary>
    public IEnumerator CheckLeftSeries()
    {
        while(!isFound)
        {
            galleryBtnIndex--;

            if(galleryBtnIndex <= -1)                                           //Loop
                galleryBtnIndex = galleryBtnController.Count-1;

            if(MonsterCollection.Manager.MonsterInfo(galleryBtnController[galleryBtnIndex].name) != -1)
                isFound = true;

            yield return null;
        }
        // The popup's own isTraining is passed back, so the popup reopens on whichever tab it was
        // showing.
        engkantosInfo.Initialize(MonsterCollection.Manager.MonsterInfo(galleryBtnController[galleryBtnIndex].name), engkantosInfo.isTraining);
    }

    public IEnumerator CheckRightSeries()
    {
        while(!isFound)
        {
            galleryBtnIndex++;

            if(galleryBtnIndex >= galleryBtnController.Count)                   //Loop
                galleryBtnIndex = 0;

            if(MonsterCollection.Manager.MonsterInfo(galleryBtnController[galleryBtnIndex].name) != -1)
                isFound = true;

            yield return null;
        }
        
		engkantosInfo.Initialize(MonsterCollection.Manager.MonsterInfo(galleryBtnController[galleryBtnIndex].name), engkantosInfo.isTraining);
    }
    
    public void ShowEngkantosInfo(GalleryBtnController gbc)
    {
        if(selectionLock) return;                                               //A click during the slide-in would drop its ClearSelectionLock
        engkantosInfo.gameObject.SetActive(true);
        engkantosInfo.Initialize(MonsterCollection.Manager.MonsterInfo(gbc.name), isTraining);
        // Paging starts from the clicked button. IndexOf gives -1 for a button not in the list,
        // and both searches then wrap to a valid index on their first step.
        galleryBtnIndex = galleryBtnController.IndexOf(gbc);

        galleryTweener.eventReceiver    = this.gameObject;
        galleryTweener.callWhenFinished = string.Empty;
        galleryTweener.duration         = tweenDuration;
        galleryTweener.Play(false);
    }

    public void HideEngkantosInfo()
    {
        TweenGallery();
    }
}
