// Stand-in for the PoolBoss object-pool plugin (not available here): the pool's items are the prefabs given to
// AddPoolItem (what PoolBoss's inspector list holds in the real scene); spawning reuses a despawned instance of the
// item or instantiates the prefab, and despawning deactivates the instance and keeps it for the next spawn.
using System.Collections.Generic;
using UnityEngine;

public static class PoolBoss
{
    static readonly Dictionary<string, Transform> items = new Dictionary<string, Transform>();
    static readonly Dictionary<Transform, string> itemOfInstance = new Dictionary<Transform, string>();

    public static void AddPoolItem(Transform prefab)
    {
        items[prefab.name] = prefab;
    }

    public static Transform SpawnInPool(string itemName, Vector3 position, Quaternion rotation)
    {
        Transform prefab;
        if (!items.TryGetValue(itemName, out prefab) || prefab == null)
        {
            Debug.LogError("PoolBoss: no pool item named '" + itemName + "'");
            return null;
        }
        Transform instance = null;
        foreach (KeyValuePair<Transform, string> pooled in new List<KeyValuePair<Transform, string>>(itemOfInstance))
        {
            if (pooled.Key == null)
            {
                itemOfInstance.Remove(pooled.Key);
            }
            else if (pooled.Value == itemName && !pooled.Key.gameObject.activeSelf)
            {
                instance = pooled.Key;
                break;
            }
        }
        if (instance == null)
        {
            instance = Object.Instantiate(prefab);
            instance.name = itemName;
            itemOfInstance[instance] = itemName;
        }
        instance.position = position;
        instance.rotation = rotation;
        instance.gameObject.SetActive(true);
        return instance;
    }

    public static void Despawn(Transform instance)
    {
        if (instance == null)
        {
            return;
        }
        if (itemOfInstance.ContainsKey(instance))
        {
            instance.gameObject.SetActive(false);
        }
        else
        {
            Object.Destroy(instance.gameObject);
        }
    }

    // Despawns every spawned instance of the item that the given prefab or instance belongs to.
    public static void DespawnAllOfPrefab(Transform prefabOrInstance)
    {
        if (prefabOrInstance == null)
        {
            return;
        }
        string itemName;
        if (!itemOfInstance.TryGetValue(prefabOrInstance, out itemName))
        {
            itemName = prefabOrInstance.name;
        }
        foreach (KeyValuePair<Transform, string> pooled in new List<KeyValuePair<Transform, string>>(itemOfInstance))
        {
            if (pooled.Key != null && pooled.Value == itemName)
            {
                pooled.Key.gameObject.SetActive(false);
            }
        }
    }
}
