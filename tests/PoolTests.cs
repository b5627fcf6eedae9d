using UnityEngine;
using Xunit;

public class PoolTests : GameTest
{
	[Fact]
	public void SpawnAfterRecycleReusesTheObject()
	{
		var prefab = new GameObject("wall").AddComponent<WallMove>();
		prefab.gameObject.SetActive(false);
		prefab.CreatePool();
		var first = prefab.Spawn(new Vector3(1, 2, 0), Quaternion.identity);
		Assert.True(first.gameObject.activeSelf);
		first.Recycle();
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
		var again = prefab.Spawn(new Vector3(5, 6, 0));
		Assert.Same(first, again);
		Assert.Equal(new Vector3(5, 6, 0), again.transform.position);
		Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
		Assert.NotSame(first, prefab.Spawn());
	}
}
