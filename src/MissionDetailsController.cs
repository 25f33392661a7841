/*
 * Shows the details of one mission: title, reward, description, the localized names of its three
 * enemies and a sprite for each enemy slot. It then passes the same sheet on to the party
 * selection view. Every StageInfo call starts from ClearStageInfo, so the labels and slot sprites
 * reflect only the current mission.
 */
using UnityEngine;

public class MissionDetailsController : AdditionalLevelSelectPages
{
    public UILabel             title               = null;
    public UILabel             battleInfo          = null; 
    public UILabel             battleInfoContent   = null; 
    public UILabel             description         = null;
    public UILabel             rewards             = null;

    public UISprite            top                 = null;
    public UISprite            middle              = null;
    public UISprite            bottom              = null;

    public PartySelectionController psc            = null;
    
    private float   tweenSpeed   = 0.2f;
    private int     storedInt    = 0;
    private bool    hasAnimated  = false;

    #region MonoBehaviour
    public void Awake ()
    {
        base.Awake ();
    }
    #endregion

    public void StageInfo (MissionSheet ms)
    {
        // An empty slot sets its sprite's alpha to 0, so without this reset a filled slot in the
        // next mission would stay invisible.
        ClearStageInfo();
        if (ms != null)
        {
            title.text = ms.missionTitle;
            // Names are listed middle, top, bottom, one per line; the newlines are added whether
            // or not a slot is filled.
            battleInfoContent.text = Language.Manager.Localize(string.Empty + Monster.Manager.GetMonsterInfo(ms.enemyParty.middle,MonsterInfoType.name))+"\n"+
                                     Language.Manager.Localize(string.Empty + Monster.Manager.GetMonsterInfo(ms.enemyParty.top,MonsterInfoType.name))+"\n"+
                                     Language.Manager.Localize(string.Empty + Monster.Manager.GetMonsterInfo(ms.enemyParty.bottom,MonsterInfoType.name));
            rewards.text = ms.goldReward + string.Empty;
            description.text = ms.description;
            
            // TOP                
            if(ms.enemyParty.top == string.Empty){
                top.alpha = 0;
            }else{
                // Top and bottom slots append the monster name to box-sqr-, while the middle slot
                // uses box-3-.
                top.spriteName = "box-sqr-"+Monster.Manager.GetMonsterInfo(ms.enemyParty.top,MonsterInfoType.name);
            }
            
            // MIDDLE       
            if(ms.enemyParty.middle == string.Empty){
                middle.alpha = 0;
            }else{
                middle.spriteName = "box-3-"+Monster.Manager.GetMonsterInfo(ms.enemyParty.middle,MonsterInfoType.name);
            }
            
            // BOTTOM
            if(ms.enemyParty.bottom == string.Empty){
                bottom.alpha = 0;
            }else{
                bottom.spriteName = "box-sqr-"+Monster.Manager.GetMonsterInfo(ms.enemyParty.bottom,MonsterInfoType.name);
            }
        }
        // The reload runs whether or not a sheet was given, after all labels are set.
        Language.Manager.ReloadLanguage();
        psc.InitializePartySelection(ms);
    }

    public void ClearPlayerParty ()
    {
        psc.ClearPlayerParty();
    }

    public void ClearStageInfo ()
    {
        title.text = string.Empty;
        battleInfoContent.text = string.Empty;
        rewards.text = string.Empty;
        description.text = string.Empty;
        top.spriteName = "box-sqr";
        top.alpha = 1;
        
        middle.spriteName = "box-m";
        middle.alpha = 1;
        
        bottom.spriteName = "box-sqr";
        bottom.alpha = 1;
    }

    public void ChangeLevelMenu (int i)
    {
    }

    public void OpenThis ()
    {
        hasAnimated = true;
    }

    public void CloseThis ()
    {
        // Hides the page by deactivating its root object.
        MyGO.SetActive(false);
    }
}
