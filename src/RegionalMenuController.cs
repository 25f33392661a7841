/*
 * Keeps a submenu's clip area in step with the screen. The object starts inactive, and while it is
 * registered each aspect ratio update writes its value into the fourth component of the panel's
 * clipRange.
 */
using UnityEngine;

public class RegionalMenuController : SubMenu
{
    public BoxCollider          boxCol  = null;
    public UIPanel              uiPanel = null;

    #region MonoBehaviour
    public void Awake ()
    {
        base.Awake ();
        gameObject.SetActive(false);
    }
    #endregion

    #region IDENTITY
    public override void RegisterThis ()
    {
        base.RegisterThis ();
        Game.updateAspectRatio += new Game.UpdateAspectRatio(updateAspectRatio);                
    }

    public virtual void UnregisterThis ()
    {
        base.UnregisterThis ();
        Game.updateAspectRatio -= new Game.UpdateAspectRatio(updateAspectRatio);
    }

    public void updateAspectRatio (int i)
    {
        // Vector4 is a struct, so clipRange is copied, changed and assigned back.
        Vector4 temp = uiPanel.clipRange;
        temp.w = i;
        uiPanel.clipRange = temp;
    }
    #endregion
}
