/*
 * Tests for scene scenery: generators that lay copies along the track, cliffs fitted to ground
 * colliders, hazards that wake near the camera, tunnel lighting, the snake's reset and ramps. Each
 * test loads or rides a scene, or builds objects by hand, then runs timed commands through Do or
 * Ride and checks the resulting objects or the returned log text.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest {
	/// <summary>
	/// Builds a 100 by 10 by 40 box collider whose top face sits at the given height: with top 60
	/// the centre is at y 55, so the box spans 50 to 60, and in x it spans x-50 to x+50.
	/// </summary>
	static GameObject Box(string tag, float x, float top) {
		GameObject box = new GameObject("Box") { tag = tag };
		box.AddComponent<BoxCollider>();
		box.transform.position = new Vector3(x, top - 5, 0);
		box.transform.localScale = new Vector3(100, 10, 40);
		return box;
	}

	[Fact]
	public void GeneratorsLayTheirCopiesAlongTheTrack() {
		Load("UrbanScene1");
		Transform cliffs = Find("Cliffs").transform;
		Assert.Equal(11, cliffs.childCount);
		Assert.Equal(1080, cliffs.GetChild(10).position.x, 1);
		Assert.Equal(8, Find("Foliage").transform.childCount);
		Assert.Equal(5, Find("TrashCans").transform.childCount);
		float[] pylons = Find("Pylons").GetComponentsInChildren<MegaWalkLoft>().Select(p => p.transform.position.x).ToArray();
		Assert.True(pylons.Length > 15);
		// No generated pylon may stand strictly between x 551 and 649.
		Assert.DoesNotContain(pylons, x => x > 551 && x < 649);
		Pylons spread = new GameObject("Spread").AddComponent<Pylons>();
		spread.spacer = 20;
		spread.number = 4;
		// An empty array leaves no area excluded from the spread.
		spread.ignoreAreas = new Vector2[0];
		spread.pylons = Find("Pylons").GetComponent<Pylons>().pylons;
		Foliage varied = new GameObject("Varied").AddComponent<Foliage>();
		varied.numTrees = 8;
		varied.randomScale = varied.randomOffset = 1;
		varied.trees = new[] { Engine.Prefab(new GameObject("Tree")) };
		varied.trees[0].AddComponent<MegaWalkLoft>().offset = 2;
		// The wait lets the new generators run before their children are counted.
		Do("wait 0.02");
		Assert.InRange(spread.transform.childCount, 2, 9);
		foreach (Transform tree in varied.transform) {
			// A non-zero remainder shows each scale was moved off a whole number.
			Assert.NotEqual(0, tree.localScale.x % 1);
			// The prefab offset of 2 must come out changed, so it is no longer a multiple of 2.
			Assert.NotEqual(0, tree.GetComponent<MegaWalkLoft>().offset % 2);
		}
	}

	[Fact]
	public void CliffsSkipIgnoredGroundAndTurnNoMoreThanMaxRot() {
		// The three boxes sit side by side over x 0 to 300, and the middle one is raised to a top
		// of 60.
		Box("Ground", 50, 0);
		Box("Ground", 150, 60);
		Box("Water", 250, 0);
		Cliffs cliffs = new GameObject("Cliffs").AddComponent<Cliffs>();
		cliffs.cliffs = new[] { Engine.Prefab(new GameObject("Cliff")) };
		cliffs.cliffs[0].transform.position = new Vector3(-50, 0, 30);
		cliffs.loft = new GameObject("Loft");
		cliffs.maxRot = 20;
		cliffs.ignoreTags = new[] { "Water" };
		// Layer mask 1 selects the Default layer, which new objects are on.
		cliffs.layermask = 1;
		Do("wait 0.02");
		Transform first = cliffs.transform.GetChild(0), last = cliffs.transform.GetChild(1);
		Assert.Equal(2, cliffs.transform.childCount);
		// The rise to the raised box is steeper than 20 degrees, so the first cliff's tilt is held
		// at maxRot.
		Assert.Equal(20, first.eulerAngles.z, 2);
		Assert.Equal(new Vector3(310, 10, 30), last.position);
	}

	[Fact]
	public void HazardsWakeNearTheCameraAndTheTunnelLightsTheRider() {
		string log = Ride("UrbanScene1");
		Assert.True(Find("Boulder").rigidbody.isKinematic);
		Assert.False(Find("Car").GetComponent<Collider>().enabled);
		Assert.NotNull(Find("TrailPiece"));
		log = Do("ride 200", "wait 1.5", "ride 0", "wait 1.5");
		Assert.False(Find("Boulder").rigidbody.isKinematic);
		Assert.All(Engine.objects.Where(g => g.name == "Boulder"), b => Assert.True(b.rigidbody.velocity.y > -1.5f));
		Assert.True(Find("Car").GetComponent<Collider>().enabled);
		Assert.Contains("[anim] Monkey: Swing", log);
		Do("touch TunnelEntry", "wait 0.5");
		Assert.True(Player().glow);
		Assert.True(Find("Glowy").GetComponent<Light>().enabled);
		Assert.True(Find("TunnelLight").GetComponent<Light>().intensity < 1);
		Do("touch TunnelExit", "wait 0.1");
		Assert.False(Player().glow);
	}

	[Fact]
	public void ASnakeResetFacesAsAtTheStartAndHissesInOneLoop() {
		Ride("UrbanScene1", "ride 200", "wait 2", "ride 0", "wait 1");
		GameObject snake = Find("Snake");
		Vector3 forward = snake.transform.forward;
		// Three resets in a row must not stack extra hiss loops.
		for (int i = 0; i < 3; i++) snake.SendMessage("ResetObject");
		// Counts the snake's sound log lines over six seconds.
		Assert.InRange(Regex.Matches(Do("wait 6"), @"\[sound\] Snake").Count, 2, 7);
		Do("touch Snake", "wait 0.1");
		snake.SendMessage("ResetObject");
		// A reset after the snake was touched must restore the facing it had before the resets.
		Assert.True((snake.transform.forward - forward).magnitude < 0.001f);
	}

	[Fact]
	public void RampsMoveOutWhileTheRiderGlows() {
		Ride("UrbanScene1", "ride 500", "wait 1", "ride 0", "wait 1.5", "down G", "wait 0.5");
		Assert.True(Find("Ramp").GetComponent<MegaWalkLoft>().crossalpha > 0.2f);
		Assert.Equal(50, Find("CakeRamp").rigidbody.velocity.z);
	}
}
