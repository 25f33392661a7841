/*
 * Editor context-menu commands that gather every UISprite under this object and act on those using
 * the BattleUI atlas. ChangeAtlas moves two named sprites to the assigned atlas, GetAtlas records
 * sprite names, and ChangeDepth raises one named sprite. Each command refills obj itself, so they
 * can run in any order.
 */
using UnityEngine;

public class AtlasChanger : MonoBehaviour {
    public UIAtlas atlas;

    public UISprite[] obj;
    public string[] spritename;

    public void Start()
    {
        Debug.Log(gameObject.name);
    }

    [ContextMenu("ChangeAtlas")]
    public void ChangeAtlas()
    {
        obj = gameObject.GetComponentsInChildren<UISprite>();
        spritename = new string[obj.Length];

        foreach(UISprite o in obj) {
            // A null atlas moves nothing, but every sprite's atlas is still logged.
            if(atlas != null && o.atlas.ToString() == "BattleUI Atlas (UIAtlas)")
                if(o.gameObject.name == "SelectedEngkantoEffect" || o.gameObject.name == "Shadow")
                    o.atlas = atlas;

            Debug.Log(o.atlas.ToString());
        }
    }

    [ContextMenu("GetAtlas")]
    public void GetAtlas()
    {
        obj = gameObject.GetComponentsInChildren<UISprite>();
        spritename = new string[obj.Length];

        for(int i = 0; i < obj.Length; ++i)
            if(obj[i].atlas.ToString() != "BattleUI Atlas (UIAtlas)") {
                // Non-matching entries are blanked rather than removed, so obj and spritename stay
                // index-aligned with the child sprite list.
                obj[i] = null;
                spritename[i] = string.Empty;
            } else
                spritename[i] = obj[i].spriteName;
    }

    [ContextMenu("ChangeDepth")]
    public void ChangeDepth()
    {
        obj = gameObject.GetComponentsInChildren<UISprite>();

        for(int i = 0; i < obj.Length; ++i)
            if(obj[i].gameObject.name == "SelectedEngkantoEffect")
                obj[i].depth = 1;
    }
}
