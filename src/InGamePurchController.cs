using UnityEngine;

/// <summary>
/// Opens and closes the in-game shop panel. The lock rules are the same as in the gallery.
/// </summary>
public class InGamePurchController : MonoBehaviour
{
    public UITweener shopTweener; //tween for the shop menu
    public UILabel playerGold;
    private bool selectionLock;
    private float tweenDuration = .4f;
    
    public void TweenShop()
    {
        if(selectionLock) return;
        selectionLock = true;

		//Update the Player Gold Values before Showing the In-Game Shop
		UpdatePlayerGold();
        BroadcastMessage("InitializeShopBtn", SendMessageOptions.DontRequireReceiver);//Initialize buttons in a ONE - GO fashion
        BroadcastMessage("InitializeFolkstoneBtn", SendMessageOptions.DontRequireReceiver);

        shopTweener.eventReceiver    = this.gameObject;
        shopTweener.callWhenFinished = "ClearSelectionLock";
        shopTweener.duration         = tweenDuration;
        shopTweener.Play(true);
    }

    public void UnTweenShop()
    {
        if(selectionLock) return;                                               //Must first verify the previous button has completed before
        selectionLock = true;                                                   //pressing another tween again

        shopTweener.eventReceiver    = this.gameObject;
        // Closing only clears the lock, so the page doesn't change here.
        shopTweener.callWhenFinished = "ClearSelectionLock";
        shopTweener.duration         = tweenDuration;
        shopTweener.Play(false);
    }

    public void ClearSelectionLock()
    {
        selectionLock = false;
    }

    private void BackToMain()
    {
        selectionLock = false;
        Menu.Manager.ChangePage(1);
    }

	public void UpdatePlayerGold()
	{
		playerGold.text = "" + Game.Manager.PlayerGold;
	}
}
