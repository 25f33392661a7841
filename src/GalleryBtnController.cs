using UnityEngine;

/// <summary>
/// Gallery icon button. A name that MonsterCollection can't find (-1) counts as undiscovered.
/// </summary>
public class GalleryBtnController : MonoBehaviour                               //Controller for buttons in the GalleryMainUI
{
    public UISprite uiSprite;                                                   //IconSprite for displaying
    public string   name;                                                       //Name of the sprite
    public Color    color;                                                      //Color tint for not found prompt

    public GalleryMainController galleryMainController;                         //Reference to the main controller

    public void InitializeGalleryBtn()
    {
        // An empty name falls back to the "blank" sprite, which also makes the lookup below return
        // -1.
        if(name == string.Empty) name = "blank";                                //If no Icon Name was set, assign a void Icon

        uiSprite.spriteName = name;                                             //Display found (regular) tinted (gray) Icon
        if(MonsterCollection.Manager.MonsterInfo(name) != -1) uiSprite.color = Color.white;
        else                                                  uiSprite.color = color;
    }

    public void OnClick()                                                       //Delegated from the UI button
    {
        if(MonsterCollection.Manager.MonsterInfo(name) != -1)                   //If the monster was FOUND
            galleryMainController.ShowEngkantosInfo(this);                      //Show its EngkantosInfo
    }
}
