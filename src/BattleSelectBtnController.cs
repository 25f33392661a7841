/*
 * Shows one monster button in the battle-selection grid. It tints itself with its own color when
 * the monster is not in the collection or while a revive countdown runs, and it shows that
 * countdown as text. When clicked while white and unselected, it asks BattleSelectionController to
 * add it to the party. Its isSelected flag follows that controller's engkantoIsSelected event. It
 * subscribes in OnEnable and unsubscribes in OnDisable, so battleSelectController and
 * DeathMonitorController.Instance must already exist when it is enabled.
 */
using UnityEngine;

public class BattleSelectBtnController : MonoBehaviour {
    public UISprite uiSprite;
    public Color color;
    public string name;
    public UILabel label;
    public int index = -1;
    public BattleSelectionController battleSelectController;
    public bool isSelected;

    public void InitializeBattleSelectBtn() { 
        if(name == string.Empty)
            name = "blank";

        uiSprite.spriteName = name;
        uiSprite.MakePixelPerfect();

        // An index of -1 means the collection lookup found nothing; it picks the tint below and
        // keeps reviveTimer's reset branch from turning the button white.
        index = MonsterCollection.Manager.MonsterInfo(name);

        if(index != -1) {
            uiSprite.color = Color.white;
        }
        else {
            uiSprite.color = color;
        }
    }

    public void OnEnable() {
        label = GetComponentInChildren<UILabel>();
        label.text = string.Empty;

        battleSelectController.engkantoIsSelected += engkantoIsSelected;
        DeathMonitorController.Instance.reviveTimer += reviveTimer;
    }

    public void OnDisable() {
        battleSelectController.engkantoIsSelected -= engkantoIsSelected;
        DeathMonitorController.Instance.reviveTimer -= reviveTimer;

        isSelected = false;
    }

    private void reviveTimer(int id, string str, bool boo) {
        // A running countdown for this monster tints the button and shows the text; an ended
        // countdown (boo false) makes any owned monster white again.
        if(id == index && boo) {
            uiSprite.color = color;
            if(label != null)
                label.text = str;
        }
        else if(index != -1 && boo == false) {
            uiSprite.color = Color.white;
            if(label != null)
                label.text = string.Empty;
        }
    }

    public void engkantoIsSelected(BattleSelectBtnController selectedEngkanto, bool boo) {
        if(selectedEngkanto == this)
            isSelected = boo;
    }

    public void OnClick() {
        // White means available, since missing or reviving monsters are tinted; isSelected blocks
        // a monster already in a slot until UnSelectEngkanto raises the event with false.
        if(uiSprite.color == Color.white && isSelected == false)
            battleSelectController.SelectEngkanto(this);
    }
}
