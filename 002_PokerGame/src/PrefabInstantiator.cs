using UnityEngine;

/// <summary>
/// Instantiates the loaded prefab named after a component type under a parent.
/// </summary>
public class PrefabInstantiator
{
    private static readonly PrefabInstantiator instance = new PrefabInstantiator();

    public static PrefabInstantiator Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// fromResources loads a prefab that no asset category holds (the asset-loading screen shows
    /// before the categories load).
    /// </summary>
    public T getLoadedPrefab<T>(Transform parent, bool fromResources = false) where T : Component
    {
        string name = typeof(T).Name;
        GameObject prefab = fromResources ? Resources.Load<GameObject>("Prefabs/Common/" + name) : GameLoader.Instance.getLoadedGameObjectByName(name);
        if (prefab == null)
        {
            ParentController.showLog("PrefabInstantiator : no loaded prefab " + name);
            return null;
        }
        GameObject obj = Object.Instantiate(prefab);
        obj.transform.SetParent(parent, false);
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }
}
