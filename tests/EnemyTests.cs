using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	[Fact]
	public void CreatorSpawnsFromItsCurrentBandInALane()
	{
		Level();
		GameObject[] spawned;
		while ((spawned = GameObject.FindGameObjectsWithTag("enemy_car1")).Length == 0) Host.Frame();
		Assert.NotEmpty(spawned);
		Assert.All(spawned, e => Assert.Contains(e.name, new[] { "enemy_car(Clone)", "police(Clone)" }));
		Assert.All(spawned, e => Assert.Contains(new[] { -8f, -4f, 0f, 4f, 8f }, x => Mathf.Abs(x - e.transform.position.x) < 0.5f));
	}
}
