/*
 * Checks the specials fired through SkelSpecialProj, plus SpawnInfo parsing and pool reuse. Tests
 * step the stub clock with Time.Advance so the specials' coroutines get past their waits. They
 * read results through Made, which lists the active instances of a path in creation order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialAttackTests : SceneTest
{
	/// <summary>
	/// Measures in the xy plane only.
	/// </summary>
	static float Distance(Vector3 a, Vector3 b)
	{
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	[Fact]
	public void RainThrowsProjectilesApartInsideTheEllipse()
	{
		Play();
		Special("FX/special_rain");
		Assert.Single(Made("FX/special_rain"));
		Time.Advance(0.5f);
		// With 0.5 s between throws, the second one lands at 0.5 s; the third and fourth come at
		// 1.0 s and 1.5 s.
		Assert.Equal(2, Made("FX/special_rain").Length);
		Time.Advance(1);
		Assert.Equal(4, Made("FX/special_rain").Length);
		// This is about 8.89 with the stub camera's 17.78 width.
		float half_width = CameraAdaptable.cam_size.x / 2;
		foreach(GameObject go in PoolManager.pools["FX/special_rain"])
		{
			Vector3 p = go.transform.position;
			Assert.Same(hero, go.GetComponent<Projectile>().thrower);
			// Each position, scaled by semi-axes half_width and 1.15, must give (x/a)² + (y/b)² ≤
			// 0.82.
			Assert.InRange(p.x / half_width * (p.x / half_width) + p.y / 1.15f * (p.y / 1.15f), 0, 0.82f);
		}
	}

	[Fact]
	public void ItemsFallWhereTheMarkShowsOnlyOfEnabledKinds()
	{
		// Sixty items make it very likely that both listed weapons come out.
		model.SetFloat("special_breads_num_items", 60);
		Play();
		Special("FX/items");
		Func<string[]> items = () => PoolManager.pools.Keys.Where(k => k.StartsWith("Items/")).ToArray();
		Assert.Empty(items());
		// Nothing falls at once; the first item comes by 0.15 s.
		Time.Advance(0.15f);
		Assert.Equal(Made("FX/itemfeedback_yellow"), Made(Assert.Single(items())));
		Time.Advance(0.2f);
		// By 0.35 s a second mark is up, 0.2 s after the first.
		Assert.Equal(2, Made("FX/itemfeedback_yellow").Length);
		// Sixty items at 0.2 s apart need about 12 s, so 20 s covers them all.
		Time.Advance(20);
		// Count includes instances already gone inactive.
		Assert.Equal(60, items().Sum(k => PoolManager.pools[k].Count));
		Assert.Subset(new HashSet<string> { "Items/coin_small", "Items/coin_med", "Items/weapon_sword", "Items/weapon_axe" }, items().ToHashSet());
		Assert.Contains("Items/weapon_sword", items());
		Assert.Contains("Items/weapon_axe", items());
		// Weapons weigh 1 against 19 for coins, so about 3 of 60 items are weapons.
		model.SetFloat("special_breads_prob_coin", 19);
		PoolManager.pools.Clear();
		Special("FX/items");
		Time.Advance(20);
		// The bound of 12 leaves room for chance.
		Assert.InRange(items().Where(k => k.StartsWith("Items/weapon")).Sum(k => PoolManager.pools[k].Count), 0, 12);
	}

	[Fact]
	public void ExplosionRingsTheCharacterBelowTheZoneTop()
	{
		Play();
		Special("FX/special_explosion");
		Vector3[] ring = Made("FX/special_explosion");
		// Ring 0 holds 6 effects at distance 2.
		Assert.Equal(6, ring.Length);
		Assert.All(ring, p => Assert.Equal(2, Distance(p, hero.transform.position), 3));
		PoolManager.pools.Clear();
		Special("FX/special_explosion", 1);
		ring = Made("FX/special_explosion");
		// Ring 1 is set to 8 at distance 5, yet 7 are expected, all below the zone top at 3. A
		// point 5 above the hero at y -1 would reach 4.
		Assert.Equal(7, ring.Length);
		Assert.All(ring, p => Assert.Equal(5, Distance(p, hero.transform.position), 3));
		Assert.All(ring, p => Assert.True(p.y < 3));
	}

	[Fact]
	public void FireColumnGrowsPastBothLimitsAndGoesBackToThePool()
	{
		Play();
		Special("FX/special_fire");
		// The set merges repeated places, so each position counts once.
		HashSet<Vector3> fires = new HashSet<Vector3>(Made("FX/special_fire"));
		for(int step = 0; step < 5; step++)
		{
			Time.Advance(0.25f);
			fires.UnionWith(Made("FX/special_fire"));
		}
		// Seven fires in one column at x 3, two right of the hero, spaced 1 apart from y -3 to 3.
		Assert.Equal(new[] { -3f, -2, -1, 0, 1, 2, 3 }.Select(y => new Vector3(3, y, 0)), fires.OrderBy(p => p.y));
		// Each fire carries special_fire_duration, 0.6 s.
		Assert.All(PoolManager.pools["FX/special_fire"], go => Assert.Equal(0.6f, go.GetComponent<ActionAttack>().attackDurations["special_fire"]));
		Time.Advance(0.6f);
		// 0.6 s later every fire has gone inactive.
		Assert.Empty(Made("FX/special_fire"));
	}

	[Fact]
	public void FireFollowsFacingOnlyForOneColumn()
	{
		Play();
		setup.GetSkeletal().isMirror = true;
		Special("FX/special_fire", 2);
		// Type 2 puts fires 3 to the right and 3 to the left of the hero's x of 1, each 0.5 above
		// its y of -1.
		Assert.Equal(new[] { new Vector3(4, -0.5f, 0), new Vector3(-2, -0.5f, 0) }, Made("FX/special_fire"));
		Special("FX/special_fire");
		// Index 2, because the two type-2 fires are still active and come first in creation order;
		// this fire lands 2 left of the hero.
		Assert.Equal(new Vector3(-1, -1, 0), Made("FX/special_fire")[2]);
	}

	[Fact]
	public void SpawnInfoReadsAPathAndAnOptionalPosition()
	{
		Assert.False(new SpawnInfo("FX/special_fire").hasPosition);
		// Joining calls ToString, which gives "(1.5, -2.25, 0.1)".
		SpawnInfo placed = new SpawnInfo("FX/special_fire||" + new Vector3(1.5f, -2.25f, 0.1f));
		Assert.Equal("FX/special_fire", placed.spawnPath);
		Assert.True(placed.hasPosition);
		Assert.Equal(new Vector3(1.5f, -2.25f, 0.1f), placed.spawnPos);
	}

	[Fact]
	public void PoolHandsBackAnInstanceThatWentInactive()
	{
		GameObject first = PoolManager.GetPoolFX(new SpawnInfo("FX/special_explosion"));
		// The first instance is still active, so a second one is made.
		Assert.NotSame(first, PoolManager.GetPoolFX(new SpawnInfo("FX/special_explosion")));
		first.SetActive(false);
		GameObject again = PoolManager.GetPoolFX(new SpawnInfo("FX/special_explosion||(2, 3, 0)"));
		// Once inactive, the first instance is handed back and moved to the given position.
		Assert.Same(first, again);
		Assert.True(again.activeSelf);
		Assert.Equal(new Vector3(2, 3, 0), again.transform.position);
	}
}
