using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the recycled objects of each pooled prefab, so that a spawn reuses one before it
/// instantiates a new one.
/// </summary>
public static class ObjectPool
{
	static readonly Dictionary<Component, List<Component>> pooledObjects = new Dictionary<Component, List<Component>>();
	static readonly Dictionary<Component, Component> spawnedObjects = new Dictionary<Component, Component>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!pooledObjects.ContainsKey(prefab))
		{
			pooledObjects[prefab] = new List<Component>();
		}
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		T obj;
		if (pooledObjects.TryGetValue(prefab, out list) && list.Count > 0)
		{
			obj = (T)list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
		}
		else
		{
			obj = Object.Instantiate(prefab);
		}
		// Only an object of a pooled prefab goes back to a pool when it is recycled.
		if (list != null)
		{
			spawnedObjects[obj] = prefab;
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		return obj;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (spawnedObjects.TryGetValue(obj, out prefab))
		{
			spawnedObjects.Remove(obj);
			pooledObjects[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		}
		else
		{
			Object.Destroy(obj.gameObject);
		}
	}

	public static int Count<T>(T prefab) where T : Component
	{
		List<Component> list;
		if (pooledObjects.TryGetValue(prefab, out list))
		{
			return list.Count;
		}
		return 0;
	}
}
