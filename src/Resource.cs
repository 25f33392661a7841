/*
 * Pools GameObjects by resource name so they can be reused instead of being created and destroyed.
 * In Start, each ResourceData entry in resourceData is prefilled with resourceCount inactive
 * instances. RequestObject hands out the first unassigned instance of a name and grows the pool
 * when every instance is in use. ReleaseObject marks an instance free again and deactivates it.
 * After each scene load, entries whose objects were destroyed are pruned. One instance survives
 * scene loads and is reached through Manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Resource : MonoBehaviour
{

    private static Resource manager;

    /// <summary>
    /// Guards the prefab fallback in Manager so it runs at most once. If that instance is later
    /// gone and none is found in the scene, Manager returns null.
    /// </summary>
    private static bool isInstantiated = false;

    public List<ResourceData> resourceData;
    
    public bool sortByName = true;

    public static Resource Manager
    {
        get
        {
            if (manager == null)
            {
                manager = (Resource)(FindObjectOfType(typeof(Resource)));

                if (manager == null && !isInstantiated)
                {
                    isInstantiated = true;
                    manager = ((GameObject)(Instantiate(Resources.Load("System/ResourceManager", typeof(GameObject))))).GetComponent<Resource>();
                    manager.gameObject.name = "ResourceManager";
                }
            }

            return manager;
        }
    }

    public void Awake()
    {
        DontDestroyOnLoad(this);
        if (manager == null)
            manager = this;
    }

    public void Start()
    {
        CreateCacheList();
    }

    #region Caching Pool Methods

    /// <summary>
    /// Runs once from Start. An entry with resourceCount 0 gets no instances up front and is filled
    /// only on demand by RequestObject. Path plus name must form a loadable Resources path, because
    /// each CacheData loads from it.
    /// </summary>
    public void CreateCacheList()
    {
        for (int resourceDataIndex = 0; resourceDataIndex < resourceData.Count; resourceDataIndex++)
        {
            for (int resourceDataCount = 0; resourceDataCount < resourceData[resourceDataIndex].resourceCount; resourceDataCount++)
            {
                resourceData[resourceDataIndex].cacheData.Add(new CacheData(resourceData[resourceDataIndex].resourcePath,
                                                                            resourceData[resourceDataIndex].resourceName,
                                                                            false));
            }
        }
    }

    #region Request Object Methods
    /// <summary>
    /// No parent and an empty callback name; the object is returned inactive.
    /// </summary>
    public GameObject RequestObject(string objName)
    {
        return RequestObject(objName, (Transform)null, string.Empty, false);
    }

    public GameObject RequestObject(string objName, string callback, bool isActive)
    {
        return RequestObject(objName, (Transform)null, callback, isActive);
    }

    /// <summary>
    /// objParent must not be null here, since its transform is read before delegating.
    /// </summary>
    public GameObject RequestObject(string objName, GameObject objParent, string callback, bool isActive)
    {
        return RequestObject(objName, objParent.transform, callback, isActive);
    }

    /// <summary>
    /// Matches entries by exact resourceName and returns null when no entry has that name. A given
    /// parent receives the object at its local origin with identity rotation, and its scale is left
    /// as is. After SetActive, the callback name is sent to the object with no receiver required.
    /// </summary>
    public GameObject RequestObject(string objName, Transform objParent, string callback, bool isActive)
    {
        GameObject go = null;
        bool isSearched = false;
        for (int resourceDataIndex = 0; resourceDataIndex < resourceData.Count; resourceDataIndex++)
        {
            bool isObjectInstantiated = false;

            if (objName == resourceData[resourceDataIndex].resourceName)
            {
                for (int cacheDataIndex = 0; cacheDataIndex < resourceData[resourceDataIndex].cacheData.Count; cacheDataIndex++)
                {
                    // The first free instance in list order is reused; when objParent is null it
                    // keeps whatever parent it already had.
                    if (!resourceData[resourceDataIndex].cacheData[cacheDataIndex].isAssigned)
                    {
                        isSearched = isObjectInstantiated = true;
                        resourceData[resourceDataIndex].cacheData[cacheDataIndex].isAssigned = true;
                        go = resourceData[resourceDataIndex].cacheData[cacheDataIndex].go;

                        if (objParent != null)
                        {
                            go.transform.parent = objParent;
                            go.transform.localPosition = Vector3.zero;
                            go.transform.localRotation = Quaternion.identity;
                        }

                        go.SetActive(isActive);
                        go.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
                        return go;
                    }
                }

                // Reached only when every instance of this name is assigned, so the pool grows by
                // one.
                if (!isObjectInstantiated)
                {
                    isSearched = isObjectInstantiated = true;

                    // New instances are created with isAssigned equal to isActive; this one is
                    // handed out, so it is marked assigned also when it stays inactive.
                    resourceData[resourceDataIndex].cacheData.Add(new CacheData(resourceData[resourceDataIndex].resourcePath,
                                                                                    resourceData[resourceDataIndex].resourceName,
                                                                                    isActive));
                    resourceData[resourceDataIndex].cacheData[resourceData[resourceDataIndex].cacheData.Count - 1].isAssigned = true;
                    go = resourceData[resourceDataIndex].cacheData[resourceData[resourceDataIndex].cacheData.Count - 1].go;

                    if (objParent != null)
                    {
                        go.transform.parent = objParent;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;
                    }

                    go.SetActive(isActive);
                    go.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
                    return go;
                }
            }
        }

        return null;
    }

    #endregion

    #region Release Object Method
    /// <summary>
    /// Finds the pool through go.name, so an object renamed after CacheData named it is never
    /// freed. Unknown or null objects are ignored, and a freed object stays under its current
    /// parent.
    /// </summary>
    public void ReleaseObject(GameObject go)
    {
        if (go != null)
        {
            for (int resourceDataIndex = 0; resourceDataIndex < resourceData.Count; resourceDataIndex++)
            {
                if (go.name == resourceData[resourceDataIndex].resourceName)
                {
                    for (int cacheDataIndex = 0; cacheDataIndex < resourceData[resourceDataIndex].cacheData.Count; cacheDataIndex++)
                    {
                        if (go == resourceData[resourceDataIndex].cacheData[cacheDataIndex].go)
                        {
                            resourceData[resourceDataIndex].cacheData[cacheDataIndex].isAssigned = false;
                            resourceData[resourceDataIndex].cacheData[cacheDataIndex].go.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region Cleaner Method

    /// <summary>
    /// Walks each cache backwards so removals do not shift items not yet visited. Unity's
    /// overloaded == makes destroyed GameObjects equal null, so instances destroyed with the
    /// previous scene are dropped and later recreated on demand.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        Debug.Log("ON LEVEL WAS LOADED - RESOURCE MANAGER");
        for (int resourceDataIndex = 0; resourceDataIndex < resourceData.Count; resourceDataIndex++)
        {
            for (int cacheDataIndex = resourceData[resourceDataIndex].cacheData.Count - 1; cacheDataIndex >= 0; cacheDataIndex--)
            {
                if (resourceData[resourceDataIndex].cacheData[cacheDataIndex].go == null)
                {
                    resourceData[resourceDataIndex].cacheData.Remove(resourceData[resourceDataIndex].cacheData[cacheDataIndex]);
                }

            }
        }
    }

    /// <summary>
    /// Reuses the scene-load cleanup; the level argument is never read.
    /// </summary>
    public void OnApplicationQuit()
    {
        OnLevelWasLoaded(0);
    }
    #endregion

    #endregion

    #region Editor Methods

    /// <summary>
    /// sortByName must be set before Sort, because ResourceData.CompareTo reads it through
    /// Resource.Manager.
    /// </summary>
    [ContextMenu("SortByName")]
    public void SortByName()
    {
        sortByName = true;
        resourceData.Sort();
    }

    [ContextMenu("SortByPath")]
    public void SortByPath()
    {
        sortByName = false;
        resourceData.Sort();
    }

    /// <summary>
    /// Walks backwards so removal does not skip entries; only names equal to string.Empty are
    /// removed, so a null name is kept.
    /// </summary>
    [ContextMenu("RemoveNamelessEntry")]
    public void RemoveNamelessEntry()
    {
        for (int resourceDataIndex = resourceData.Count - 1; resourceDataIndex >= 0; resourceDataIndex--)
        {
            if (resourceData[resourceDataIndex].resourceName == string.Empty)
                resourceData.Remove(resourceData[resourceDataIndex]);
        }
    }

    [ContextMenu("CleanCache")]
    public void CleanCache()
    {
        OnLevelWasLoaded(0);
    }
    #endregion
}
