/*
 * Describes one pooled resource. Name plus path is what CacheData loads from Resources,
 * resourceCount sets how many instances Resource prefills, and cacheData holds the live instances.
 * CompareTo orders entries by name or by path, following Resource.Manager.sortByName, and a null
 * entry sorts first.
 */
using UnityEngine;

[System.Serializable]
public class ResourceData : System.IComparable<ResourceData>
{
    public string resourceName;
    public string resourcePath;
    public int resourceCount;
    public GameObject resourceDuplicate;

    public System.Collections.Generic.List<CacheData> cacheData = new System.Collections.Generic.List<CacheData>();

    #region Constructor
    public ResourceData(string objName)
    {
        CreateResourceData(objName, null);
    }

    public ResourceData(string objName, GameObject go)
    {
        CreateResourceData(objName, go);
    }
    #endregion

    #region Creation Methods
    public void CreateResourceData(string objName, GameObject go)
    {
        resourceName = objName;
        if (go)
            resourceDuplicate = go;
    }
    #endregion

    #region IComparable Methods
    public int CompareTo(ResourceData rd)
    {
        if (rd == null) return 1;

        if (Resource.Manager.sortByName)
            return this.resourceName.CompareTo(rd.resourceName);
        else
            return this.resourcePath.CompareTo(rd.resourcePath);
    }
    #endregion
}
