/*
 * Lets a prefab component be pooled and spawned with method syntax by forwarding each call to
 * ObjectPool. The shorter Spawn overloads fill in identity rotation and, with no position, the
 * origin. Count takes its prefab as a plain argument, not as an extension.
 */
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : UnityEngine.Component
	{
		ObjectPool.CreatePool<T>(prefab);
	}

	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : UnityEngine.Component
	{
		return ObjectPool.Spawn(prefab, position, rotation);
	}
	
	public static T Spawn<T>(this T prefab, Vector3 position) where T : UnityEngine.Component
	{
		return ObjectPool.Spawn(prefab, position, Quaternion.identity);
	}
	
	public static T Spawn<T>(this T prefab) where T : UnityEngine.Component
	{
		return ObjectPool.Spawn(prefab, Vector3.zero, Quaternion.identity);
	}


	public static void Recycle<T>(this T obj) where T : UnityEngine.Component
	{
		ObjectPool.Recycle<T>(obj);
	}


	public static int Count<T>(T prefab) where T : UnityEngine.Component
	{
		return ObjectPool.Count<T>(prefab);
	}
}
