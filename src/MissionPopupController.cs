/*
 * Fills and animates the mission popup. InitializeMissionPopup writes the texts, registers the
 * back button and tweens the popup in. Closing plays the same tween backwards and, on finish,
 * either loads the map or opens battle selection through Mission.Manager. One selectionLock covers
 * all three transitions, so while any of them runs the others are ignored, and each finish
 * callback clears the lock.
 */
using UnityEngine;

public class MissionPopupController : MonoBehaviour
{
    public UILabel      missionHeader       = null;
    public UILabel      missionTitle        = null;
    public UILabel      missionDescription  = null;
    public UILabel      folkstonesReward    = null;
    public UILabel      expReward           = null;
    public Vector3      temp;

    public UITweener         missionPopUpTweener = null;

    public GameObject   backButton          = null;
    private float       tweenDuration       = 0.2f;
    private bool        selectionLock       = false;

    #region MonoBehaviour
    public void Awake ()
    {
        // Keeps the scale the object had at Awake.
        temp = transform.localScale;
    }
    #endregion

    #region MissionPopupController
    public void InitializeMissionPopup (string title, string desc, string folkstones, string exp)
    {
        Language.Manager.Localize(string.Empty, missionHeader, "HighTower");
        Language.Manager.Localize(title, missionTitle, "Ampersand");
        Language.Manager.Localize(desc, missionDescription, "Ampersand");
        // The rewards get a unit suffix, so a folkstones value of 50 shows as "50 folkstones".
        folkstonesReward.text = folkstones + " folkstones";
        expReward.text        = exp + " exp";

        // This popup's back button is registered with the menu only when one is assigned.
        if (backButton != null)
        {
            Menu.Manager.currentBackButton = backButton;
        }
        
        TweenPopup();
    }

    public void TweenPopup ()
    {
        if (selectionLock)
        {
            return;
        }

        selectionLock = true;
        missionPopUpTweener.eventReceiver = this.gameObject;
        missionPopUpTweener.callWhenFinished = "ClearSelectionLock";
        missionPopUpTweener.duration = tweenDuration;
        missionPopUpTweener.Play(true);
    }

    public void UnTweenPopup ()
    {
        if (selectionLock)
        {
            return;
        }

        selectionLock = true;
        missionPopUpTweener.eventReceiver = this.gameObject;
        missionPopUpTweener.callWhenFinished = "CloseMenuPopup";
        missionPopUpTweener.duration = tweenDuration;
        missionPopUpTweener.Play(false);
    }

    public void ClearSelectionLock ()
    {
        selectionLock = false;
    }

    public void OpenBattleSelection ()
    {
        if (selectionLock)
        {
            return;
        }
            
        selectionLock = true;
        missionPopUpTweener.eventReceiver = this.gameObject;
        // This is the same reverse tween as in UnTweenPopup with a different finish callback, so
        // the popup closes before battle selection opens.
        missionPopUpTweener.callWhenFinished = "CommenceBattleSelection";
        missionPopUpTweener.duration = tweenDuration;
        missionPopUpTweener.Play(false);
    }
        
    public void CommenceBattleSelection ()
    {
        selectionLock = false;
        Mission.Manager.OpenBattleSelection();
    }
        
    public void CloseMenuPopup ()
    {
        selectionLock = false;
        Mission.Manager.LoadMap();
    }
    #endregion
}
