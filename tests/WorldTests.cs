/*
 * Checks the world pieces of the test level: the kill zone, the moving platform that parents
 * riders through its parentTrigger strip, PlatformChain's generated tiles and colliders, the
 * parallax and rain backgrounds, and the rock spawner. The tests place objects with Drop, Play.Box
 * or new GameObjects, step frames, and then compare positions, parents, collider sizes and the
 * gizmos recorded in Engine.gizmos. Clones get new names so that GameObject.Find can pick out each
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Kill zone, platforms, backgrounds and rocks.</summary>
public class WorldTests
{

	/// <summary>
	/// Instantiates the prefab at the position and renames the clone so that Find can tell it from
	/// other clones, such as the spawner's rocks.
	/// </summary>
	static GameObject Drop (GameObject prefab, Vector3 position, string name)
	{
		var go = (GameObject)Object.Instantiate (prefab, position, Quaternion.identity);
		go.name = name;
		return go;
	}

	[Fact]
	public void KillZoneRespawnsTheHeroRemovesRocksAndStarsAndCountsAttackTriggers ()
	{
		Hero hero = Play.Level ();
		KillZone zone = Play.Get<KillZone> ("KillZone");
		Vector3 checkpoint = GameObject.Find ("Checkpoint").transform.position;
		// The hero touches the checkpoint first so the kill zone has a place to send it back to.
		hero.transform.position = checkpoint;
		Engine.Frame ();
		hero.transform.position = zone.transform.position;
		// The rock and the star in the zone are removed within two frames, along with the hero's
		// respawn.
		Drop (Play.Get<RockSpawner> ("RockSpawner").rock, zone.transform.position, "fallen rock");
		Drop (hero.GetComponentInChildren<HeroAnimation> ().shuriken, zone.transform.position, "fallen star");
		Play.Frames (2);
		Assert.Equal (checkpoint, hero.transform.position);
		Assert.Equal (1, zone.playerDeaths);
		Assert.Null (GameObject.Find ("fallen rock"));
		Assert.Null (GameObject.Find ("fallen star"));

		// A kinematic AttackTrigger entering the zone earns ah and raises playerDeaths from 1 to
		// 2.
		Play.Box ("AttackTrigger", zone.transform.position, true, true);
		Engine.Frame ();
		Assert.True (zone.ah.earned);
		Assert.Equal (2, zone.playerDeaths);
	}

	[Fact]
	public void MovingPlatformCarriesItsPlatformAndTheHero ()
	{
		Hero hero = Play.Level ();
		MovingPlatform mover = Play.Get<MovingPlatform> ("MovingPlatform");
		Transform platform = mover.platform.transform;
		Transform strip = GameObject.Find ("parentTrigger").transform;
		BoxCollider2D stripBox = strip.GetComponent<BoxCollider2D> ();
		// At start the platform is at target0. The strip is its child, 0.5 narrower than the
		// platform's x scale and 0.02 high, and centred on its top edge.
		Assert.Equal (mover.transform.FindChild ("Targets").FindChild ("target0").position, platform.position);
		Assert.Same (platform, strip.parent);
		Assert.Equal (new Vector2 (platform.localScale.x - .5f, .02f), stripBox.size);
		Assert.Equal (new Vector2 (0, platform.localScale.y / 2), stripBox.center);

		// Placed one unit above the platform's top, the hero is parented to the strip within a
		// frame.
		hero.transform.position = platform.position + new Vector3 (0, platform.localScale.y / 2 + 1);
		Engine.Frame ();
		Assert.Same (strip, hero.transform.parent);
		float x = hero.transform.position.x;
		Play.Frames (10);
		// Riding, the hero moves with the platform: 10 × speed × deltaTime in ten frames, to three
		// decimals.
		Assert.Equal (x + 10 * mover.speed * Time.deltaTime, hero.transform.position.x, 3);
		// From target0 at 18 to target1 at 24 takes 3 s, then it turns back.
		Play.Frames (150);
		Assert.True (platform.position.x < 24);
		Assert.Equal (platform.position.x, hero.transform.position.x, 3);
		// Back at (0, 1.5), off the strip, the hero is unparented.
		hero.transform.position = new Vector3 (0, 1.5f);
		Engine.Frame ();
		Assert.Null (hero.transform.parent);
	}

	[Fact]
	public void PlatformChainLaysTilesCollidersBaseAndGizmo ()
	{
		Play.Level ();
		PlatformChain level = Play.Get<PlatformChain> ("Ground");
		var go = new GameObject ("Chain");
		// The noFriction child is there before the first frame, so the chain can size its
		// collider.
		new GameObject ("noFriction").transform.parent = go.transform;
		go.transform.position = new Vector3 (0, -30);
		PlatformChain chain = go.AddComponent<PlatformChain> ();
		chain.platform = level.platform;
		chain.numberOfPlatforms = 3;
		chain.baseYPosition = 4;
		chain.physicsMaterial = level.physicsMaterial;
		chain.noFrictionMaterial = level.noFrictionMaterial;
		chain.platformBaseMaterial = level.platformBaseMaterial;
		Engine.Frame ();
		// With three platforms from x 0, the tiles sit at 0, 2, 4 and 6. The main box is centred
		// at 3 and is 8 by 1, and the no-friction box is 8.1 by 0.9.
		Assert.Equal (new float[] { 0, 2, 4, 6 }, go.transform.Cast<Transform> ().Where (t => t.name == "platform(Clone)").Select (t => t.position.x));
		BoxCollider2D box = go.GetComponent<BoxCollider2D> ();
		Assert.Equal ((new Vector2 (3, 0), new Vector2 (8, 1), level.physicsMaterial), (box.center, box.size, box.sharedMaterial));
		BoxCollider2D noFriction = go.transform.FindChild ("noFriction").GetComponent<BoxCollider2D> ();
		Assert.Equal ((8.1f, .9f, level.noFrictionMaterial), ((float)System.Math.Round (noFriction.size.x, 4), (float)System.Math.Round (noFriction.size.y, 4), noFriction.sharedMaterial));
		GameObject cube = go.transform.FindChild ("Cube").gameObject;
		// The base cube sits baseYPosition below the chain, at −30 − 4 = −34, with its 3D collider
		// off.
		Assert.Equal ((false, level.platformBaseMaterial, new Vector3 (3, -34)), (cube.collider.enabled, cube.renderer.material, cube.transform.position));
		chain.OnDrawGizmos ();
		// The gizmo is a box 8 by 1 by 1 at the chain's x centre 3 and y −30.
		Assert.Equal ((new Vector3 (3, -30), new Vector3 (8, 1, 1)), (Engine.gizmos.Last ().center, Engine.gizmos.Last ().size));
	}

	[Fact]
	public void ParallaxDriftsWithTheCameraAndRainLeapfrogsUnderIt ()
	{
		Play.Level ();
		Parallax layer = Play.Get<Parallax> ("Background");
		float x = layer.transform.position.x;
		// The camera jumps 25 right; in one frame the layer follows by 25 × damping × smoothing ×
		// deltaTime.
		GameObject.Find ("Main Camera").transform.position += new Vector3 (25, 0);
		Engine.Frame ();
		Assert.Equal (x + 25 * layer.damping * layer.smoothing * Time.deltaTime, layer.transform.position.x, 4);
		// After the jump the two rain pieces are at x 20 and 30.
		Assert.Equal (20, GameObject.Find ("Rain1").transform.position.x);
		Assert.Equal (30, GameObject.Find ("Rain2").transform.position.x);
	}

	[Fact]
	public void RockSpawnerDropsSpinningRocksAtIntervalsWithinItsWidth ()
	{
		// Starting at frame 0 lets the loop catch the first rock.
		Play.Level (0);
		RockSpawner spawner = Play.Get<RockSpawner> ("RockSpawner");
		// Two spawns a second over 80 frames must give four rocks, the first two about 0.5 s
		// apart.
		spawner.spawnsPerSecond = 2;
		spawner.gravityMultiplier = 2;
		var rocks = new List<(float time, GameObject rock)> ();
		for (int i = 0; i < 80; i++) {
			Engine.Frame ();
			GameObject rock = GameObject.Find ("Rock(Clone)");
			if (rock != null) {
				// Renaming each new clone at once means the next Find returns only a newer rock.
				rock.name = "rock " + rocks.Count;
				rocks.Add ((Time.time, rock));
			}
		}
		Assert.Equal (4, rocks.Count);
		Assert.Equal (.5f, rocks [1].time - rocks [0].time, 1);
		foreach (var (time, rock) in rocks) {
			// Rocks spawn within 2 of the spawner's x, the half-width of its 4-wide gizmo.
			Assert.InRange (rock.transform.position.x, spawner.transform.position.x - 2, spawner.transform.position.x + 2);
			Assert.Equal (2, rock.rigidbody2D.gravityScale);
			Assert.True (rock.rigidbody2D.angularVelocity > 0);
		}
		Assert.NotEqual (rocks [0].rock.transform.rotation.eulerAngles.z, rocks [1].rock.transform.rotation.eulerAngles.z);
		// The Die message removes the rock within a frame.
		rocks [0].rock.SendMessage ("Die");
		Engine.Frame ();
		Assert.Null (GameObject.Find ("rock 0"));
		spawner.OnDrawGizmos ();
		// The spawner's gizmo is a half-transparent red box at (−12, 12), 4 wide and 2 high.
		Assert.Equal ((new Vector3 (-12, 12), new Vector3 (4, 2, 0), new Color (1, 0, 0, .5f)), Engine.gizmos.Last ());
	}

	[Fact]
	public void PlatformAndSpawnerRules ()
	{
		// Circular: past the last target the platform goes on to the first.
		Play.Level (0);
		MovingPlatform mover = Play.Get<MovingPlatform> ("MovingPlatform");
		mover.circular = true;
		var third = new GameObject ("target2");
		third.transform.position = new Vector3 (18, 10);
		third.transform.parent = mover.transform.FindChild ("Targets");
		// A "French" rider rides too.
		GameObject rider = Play.Box ("French soldier", new Vector3 (18, 6.75f), false, true);
		Play.Frames (2);
		Assert.Same (GameObject.Find ("parentTrigger").transform, rider.transform.parent);
		// Sent far below, the rider leaves the strip and is unparented.
		rider.transform.position = new Vector3 (0, -50);
		Engine.Frame ();
		Assert.Null (rider.transform.parent);
		// 18 to 24 takes 3 s, on to (18, 10) 3.6 s, then straight down to the first.
		Play.Frames (350);
		// After 352 frames the platform is on the leg down from (18, 10), so x is 18 and y is
		// between 6 and 9.9.
		Assert.Equal (18, mover.platform.transform.position.x, 3);
		Assert.InRange (mover.platform.transform.position.y, 6, 9.9f);

		// A chain without collider, base or gizmo.
		var go = new GameObject ("Chain");
		PlatformChain chain = go.AddComponent<PlatformChain> ();
		chain.platform = Play.Get<PlatformChain> ("Ground").platform;
		chain.noCollider = chain.noBase = chain.noGizmos = true;
		Engine.Frame ();
		Assert.Null (go.GetComponent<BoxCollider2D> ());
		Assert.Null (go.transform.FindChild ("Cube"));
		chain.OnDrawGizmos ();
		Assert.Empty (Engine.gizmos);

		// No spawns per second: only the first rock.
		Play.Level (0);
		Play.Get<RockSpawner> ("RockSpawner").spawnsPerSecond = 0;
		Play.Frames (100);
		GameObject.Find ("Rock(Clone)").name = "first";
		Assert.Null (GameObject.Find ("Rock(Clone)"));
	}
}
