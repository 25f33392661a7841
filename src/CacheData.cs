/*
 * Wraps one pooled GameObject. The constructors load a prefab from Resources at path plus name and
 * instantiate it, or clone the given duplicate when the load yields nothing. The clone is then
 * renamed to resourceName, and setActive sets both its active state and isAssigned.
 */
using UnityEngine;

[System.Serializable]
public class CacheData
{
    public string name;
    public bool isAssigned;
    public GameObject go;

    #region Constructor
    public CacheData(string resourcePath, string resourceName, bool setActive)
    {
        CreateCacheData(resourcePath, resourceName, setActive, null);
    }

    public CacheData(string resourcePath, string resourceName, bool setActive, GameObject duplicate)
    {
        CreateCacheData(resourcePath, resourceName, setActive, duplicate);
    }
    #endregion

    #region Creation Methods
    public void CreateCacheData(string resourcePath, string resourceName, bool setActive, GameObject duplicate)
    {
        name = resourceName;
        Object prefab = Resources.Load(resourcePath + resourceName);
        if (prefab)
            go = Object.Instantiate(prefab) as GameObject;

        if (!go && duplicate)
            go = Object.Instantiate(duplicate) as GameObject;

        isAssigned = setActive;
        go.name = resourceName;
        go.SetActive(setActive);
    }
    #endregion
}
