/*
 * Sets up the party selection view: enemy slot sprites for a mission, a reset of the player's
 * three slots, and a scrollable grid of pooled monster icons. PopulateRoster builds the grid and
 * fills icons in order from the player's monster collection. ReleaseRoster hands the icons in the
 * current list back to the pool.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Linq;
using P31RestKit;

public class PartySelectionController : AdditionalLevelSelectPages
{
    public CharacterDisplay     playertop            = null;
    public CharacterDisplay     playermiddle         = null;
    public CharacterDisplay     playerbottom         = null;
    
    public UISprite             enemytop             = null;
    public UISprite             enemymiddle          = null;
    public UISprite             enemybottom          = null;

    private MissionSheet        gms                  = null;

    public Transform                rosterParent     = null;
    public Transform                upArrow          = null;
    public Transform                downArrow        = null;
    private List<GameObject>        roster           = new List<GameObject>();

    #region PartySelectionController
    public void InitializePartySelection (MissionSheet ms)
    {
        gms = null;
        // gms holds the last sheet given. Enemy sprites are box- followed by the monster name, and
        // an empty slot shows box-n.
        gms = ms;
        
        // ADD ENEMY SPRITES
        if(ms.enemyParty.top == string.Empty){
            enemytop.spriteName = "box-n";
        }else{
            enemytop.spriteName = "box-"+Monster.Manager.GetMonsterInfo(ms.enemyParty.top,MonsterInfoType.name);
        }
        if(ms.enemyParty.middle == string.Empty){
            enemymiddle.spriteName = "box-n";
        }else{
            enemymiddle.spriteName = "box-"+Monster.Manager.GetMonsterInfo(ms.enemyParty.middle,MonsterInfoType.name);
        }
        if(ms.enemyParty.bottom == string.Empty){
            enemybottom.spriteName = "box-n";
        }else{
            enemybottom.spriteName = "box-"+Monster.Manager.GetMonsterInfo(ms.enemyParty.bottom,MonsterInfoType.name);
        }
    }

    public void ClearPlayerParty ()
    {
        // Each slot is reset to the empty sprite and has its guest flag cleared.
        playertop.imageSprite.spriteName = "box-n";
        playertop.guestEngkanto = false;
        playermiddle.imageSprite.spriteName = "box-n";
        playermiddle.guestEngkanto = false;
        playerbottom.imageSprite.spriteName = "box-n";
        playerbottom.guestEngkanto = false;
    }

    public void PopulateRoster ()
    {
        float vpos       = 210;
        // 32 rows of 3 give 96 icons, whatever the size of the collection.
        int   maxBatches = 32;

        // The earlier list is replaced rather than released, so ReleaseRoster returns only the
        // icons in the list that is current when it is called.
        roster = new List<GameObject> ();
        for (int j = 0; j < maxBatches; ++j)
        {
            for (int i = 0; i < 3; ++i)
            {
                roster.Add(Resource.Manager.RequestObject ("monster_icon", rosterParent, string.Empty, true));

                // Columns sit at x = -140, 0 and 140. Rows start at y = 210 and step down 90, so
                // the last of the 32 rows is at 210 - 31 * 90 = -2580.
                switch (i) 
                {
                    case 0:
                    {
                        roster[roster.Count - 1].transform.localPosition = new Vector3 (-140f, vpos, -1f);
                        break;
                    }

                    case 1:
                    {
                        roster[roster.Count - 1].transform.localPosition = new Vector3 (0, vpos, -1f);
                        break;
                    }

                    case 2:
                    {
                        roster[roster.Count - 1].transform.localPosition = new Vector3 (140f, vpos, -1f);
                        break;
                    }
                }

                roster[roster.Count - 1].transform.localRotation = Quaternion.identity;
                roster[roster.Count - 1].transform.localScale = new Vector3 (1f, 1f, 1f);

                // roster.Count - 1 is both the new icon's index and its index into the monster
                // collection.
                CharacterSelection cs = (CharacterSelection) roster[roster.Count - 1].GetComponent ("CharacterSelection");
            
                // Icons are filled while the collection has entries. With 5 monsters, icons 0 to 4
                // get IDs, names and the drag panel, and icons 5 to 95 get only an empty
                // monsterName.
                if (roster.Count <= MonsterCollection.Manager.monSheet.Count)
                {
                    cs.monsterID = roster.Count - 1;
                    cs.monsterName = (string)Monster.Manager.GetMonsterInfo(MonsterCollection.Manager.monSheet[roster.Count - 1].name, MonsterInfoType.name);
                    cs.playerGivenName = MonsterCollection.Manager.monSheet[roster.Count - 1].playerGivenName;
                    cs.name = "monster_icon";
                    cs.GetComponent<UIDragPanelContentsEdited>().draggablePanel = MyGO.GetComponent<UIDraggablePanelEdited>();
                }
                else
                {
                    cs.monsterName = string.Empty;
                }
                // Called after the fields are set so that the icon updates with them.
                cs.OnEnable();
            }
            vpos -= 90;
        }
    }

    public void ReleaseRoster ()
    {
        if (roster.Count > 0)
        {
            for (int i = 0; i < roster.Count; ++i)
            {
                // The pool check is made for each icon, so nothing is released while
                // Resource.Manager is absent.
                if (Resource.Manager != null)
                {
                    Resource.Manager.ReleaseObject(roster[i]);
                }
            }
        }
    }
    #endregion
}
