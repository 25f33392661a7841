/*
 * Starter-monster picker page. When its menu page becomes active, it clears the description panel
 * and slides in. Picking one of three fixed choices fills the panel from Monster.Manager's sheet;
 * accepting adds that monster to the collection and slides out to menu page 1. selectionLock
 * blocks a second slide while one runs, and the tween's named callback, ClearSelectionLock or
 * BackToMain, releases it.
 */
using UnityEngine;

public class BeginnerEngkanto : AddMenuController {
    public UITweener settingsTweener;
    private bool selectionLock;
    public UILabel engkantoName;
    public UILabel engkantoHp;
    public UILabel engkantoSp;
    public UILabel engkantoStr;
    public UILabel engkantoAgi;
    public UILabel engkantoDesc;
    public GameObject acceptBtn;

    private float tweenDuration = 0.4f;

    /// <summary>
    /// Holds the last previewed sheet, which BeginnerChosen captures. The accept button is only
    /// shown by BeginnerSelected, so a pick normally comes first.
    /// </summary>
    private MonsterSheet monSheet = new MonsterSheet();

    public override void MenuPageNotMatch() {
    }

    public override void MenuPageMatch() {
        base.MenuPageMatch();
        SetEngkantoDescription(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        TweenSettings();
    }

    public void TweenSettings() {
        if(selectionLock) return;

        selectionLock = true;
        settingsTweener.eventReceiver = gameObject;
        settingsTweener.callWhenFinished = "ClearSelectionLock";
        settingsTweener.duration = tweenDuration;
        settingsTweener.Play(true);
    }

    public void UnTweenSettings() {
        if(selectionLock) return;

        selectionLock = true;
        settingsTweener.eventReceiver = gameObject;
        settingsTweener.callWhenFinished = "BackToMain";
        settingsTweener.duration = tweenDuration;
        settingsTweener.Play(false);
    }

    public void ClearSelectionLock() {
        selectionLock = false;
    }

    private void BackToMain() {
        selectionLock = false;
        Menu.Manager.ChangePage(1);
    }

    public void SetEngkantoDescription(string name, 
                                        string hp, 
                                        string sp, 
                                        string str, 
                                        string agi, 
                                        string desc) {
        // Name and description are passed to the localizer as keys, with the description key being
        // the name plus "_desc"; the stat strings are shown as given.
        Language.Manager.Localize(name, engkantoName, "Ampersand");
        engkantoHp.text = hp;
        engkantoSp.text = sp;
        engkantoStr.text = str;
        engkantoAgi.text = agi;
        Language.Manager.Localize(desc, engkantoDesc, "HighTower");
    }

    public void BeginnerSelected(int i) {
        acceptBtn.SetActive(true);
        int info = 0;
        // Any value outside 0 to 2 leaves info at 0, which shows the first sheet entry.
        switch(i) {
            case 0:
            info = Monster.Manager.MonsterInfo("kapre");
            break;

            case 1:
            info = Monster.Manager.MonsterInfo("tikbalang");
            break;

            case 2:
            info = Monster.Manager.MonsterInfo("sirena");
            break;
        }

        monSheet = Monster.Manager.monSheet[info];

        SetEngkantoDescription(monSheet.name, 
                               "Health:  " + monSheet.baseHealth, 
                               "Stamina:  " + monSheet.baseStamina, 
                               "Str:  " + monSheet.baseStr,
                               "Agi:  " + monSheet.baseAgi,
                               monSheet.name + "_desc");
    }

    public void BeginnerChosen() {
        MonsterCollection.Manager.CaptureToCollection(monSheet.name);

        // The monster is captured even when UnTweenSettings returns early because a tween still
        // holds the lock.
        UnTweenSettings();
    }
}
