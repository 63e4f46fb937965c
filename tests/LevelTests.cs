using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// The label is parsed with the invariant culture so a decimal point reads the same whatever
	/// the system's locale.
	/// </summary>
	static float Float(string label) => float.Parse(Text(label), System.Globalization.CultureInfo.InvariantCulture);
	static bool Emits(string effect) => Find(effect).GetComponent<ParticleSystem>().enableEmission;

	[Fact]
	public void LevelStartShowsTheSavedRiderPlaysTheWorldMusicAndStartsTheTimer() {
		SaveData.SetCharacter("_SKOO");
		// The saved character picks which rider is present, and the level shows its number.
		string log = Load("JungleScene2");
		Assert.Null(Find("Camzee"));
		Assert.NotNull(Find("Skoo"));
		Assert.Equal("2", Text("LevelNum"));
		Assert.Contains("[music] Jungle Music", log);
		Assert.Contains("[anim] Skoo: StartAnim", Do("wait 0.5"));
		// At 0.54 s the rider is still held still; by 2.04 s it is free and the timer runs.
		Assert.True(Rider().rigidbody.isKinematic);
		Do("wait 1.5");
		Assert.False(Rider().rigidbody.isKinematic);
		Assert.True(Float("Time") > 0);
	}

	[Theory]
	[InlineData("UrbanScene1", true)]
	[InlineData("SweetScene1", false)]
	public void StabilisesInTheAirButNotOnSweetLevels(string level, bool turns) {
		// With the wheels off the ground and the rider tilted 30 degrees, five frames show whether
		// anything turns it back.
		Ride(level, "ground off");
		Rider().transform.localEulerAngles = new Vector3(30, 0, 0);
		Do("wait 0.1");
		Assert.Equal(turns, Rider().rigidbody.angularVelocity.magnitude > 0);
	}

	[Fact]
	public void RidingFollowsTheButtonsAndKeys() {
		// ride 45 makes every frame move the rider 0.9 along x and set its x velocity to 45.
		string log = Ride("UrbanScene1", "ride 45", "press Accelerate", "wait 0.2");
		Assert.Contains("[anim] Camzee: FastScoot", log);
		Assert.Equal(20, Find("FrontWheel").GetComponent<WheelCollider>().motorTorque);
		Assert.True(Emits("Dirt"));
		log = Do("release Accelerate", "press Brake", "wait 0.2");
		Assert.Contains("[anim] Camzee: HardBrake", log);
		Assert.Equal(50, Find("RearWheel").GetComponent<WheelCollider>().brakeTorque);
		Assert.True(Emits("FrontDirt"));
		// The jump is taken from the key held for five frames, not from the button.
		Assert.Contains("[anim] Camzee: Jump", Do("release Brake", "down UpArrow", "wait 0.1", "up UpArrow", "wait 0.02"));
		Assert.Equal(350, Rider().rigidbody.velocity.y);
		log = Do("ground off", "press LeanFore", "wait 0.4");
		Assert.Contains("[anim] Camzee: FlyJump", log);
		Assert.True(Rider().rigidbody.angularVelocity.x > 0);
		float spin = Rider().rigidbody.angularVelocity.x;
		Do("touch RocketPickup", "wait 0.2");
		Assert.True(Rider().rigidbody.angularVelocity.x > spin);
		// An unknown key name fails Enum.Parse and a non-number fails float.Parse; Do reports each
		// as a bad argument and carries on, so the output ends with the second.
		Assert.EndsWith("bad argument: wait a while\n", Do("down Upp", "wait a while"));
	}

	[Fact]
	public void NoJumpWithoutAWheelOnTheGround() {
		// Two frames let the wheels register leaving the ground before the jump is clicked.
		Ride("UrbanScene1", "ground off", "wait 0.04", "click Jump", "wait 0.04");
		Assert.Equal(0, Rider().rigidbody.velocity.y);
	}

	[Fact]
	public void BandsAddTheirScoreOnceAndTheStopwatchShowsIt() {
		// Contact takes the first active band whose collider is on, so three touches take three
		// different bands; the fourth finds none left.
		string log = Ride("UrbanScene1", "touch Band", "touch Band", "touch Band", "wait 0.2");
		Assert.Contains("[sound] Collect-Band1", log);
		Assert.Contains("[sound] Collect-Gold", log);
		Assert.Equal("3500", Text("Score"));
		Assert.Contains("nothing was touched", Do("touch Band"));
		GameObject[] red = Engine.objects.Where(g => g.name == "RedBand").ToArray();
		// The red bands, active or not, are four, the first placed at x 750.
		Assert.Equal(4, red.Length);
		Assert.Equal(750, red[0].transform.position.x, 1);
		Do("touch BlueBand", "touch GoldBand", "wait 0.2");
		// The blue and gold bands add 2700 to the earlier 3500.
		Assert.Equal("6200", Text("Score"));
		Assert.True(Float("Time") > 0.1f);
	}

	[Fact]
	public void PowerUpsShowTheStockAndTakeOneWhenTheyWork() {
		// The stocks are set before loading, so the buttons are built from them; _Life has no
		// stock and gets no button.
		PlayerPrefs.SetInt("_Rocket", 2);
		PlayerPrefs.SetInt("_Glow", 1);
		Ride("UrbanScene1");
		Assert.Equal("2", Find("_Rocket").GetComponentInChildren<UILabel>().text);
		Assert.Null(Find("_Life"));
		string log = Do("click _Rocket", "click _Glow", "wait 0.1");
		Assert.Contains("[sound] Powerup - Rocket", log);
		Assert.Contains("[anim] Camzee: Boosters", log);
		Assert.Equal("1", Find("_Rocket").GetComponentInChildren<UILabel>().text);
		// The glow's stock of 1 falls to 0, and its button goes.
		Assert.Null(Find("_Glow"));
		Assert.True(Emits("FireBoost"));
		Assert.True(Find("Glowy").GetComponent<Light>().enabled);
		// After 4 s the boost has ended, so the pickup shows it can start again.
		Do("wait 4");
		Assert.False(Emits("FireBoost"));
		Do("touch RocketPickup", "wait 0.1");
		Assert.True(Emits("FireBoost"));
		Assert.False(Find("RocketPickup").renderer.enabled);
	}

	[Fact]
	public void PowerUpsThatDoNotWorkKeepTheirStock() {
		PlayerPrefs.SetInt("_Rocket", 1);
		PlayerPrefs.SetInt("_Life", 1);
		// Load waits only 0.04 s, so the rocket is clicked before the level's start, and the life
		// with no wipeout to undo.
		Load("UrbanScene1", "click _Rocket", "wait 1.6", "click _Life");
		Assert.Equal(1, SaveData.GetPowerUps("_Rocket"));
		Assert.Equal(1, SaveData.GetPowerUps("_Life"));
	}

	[Fact]
	public void LifeAfterAWipeoutBringsTheRiderBack() {
		PlayerPrefs.SetInt("_Life", 1);
		// Two ground hits at once make a wipeout for the life to undo.
		Ride("UrbanScene1", "crash", "crash", "wait 0.1");
		string time = Text("Time");
		string log = Do("click _Life", "wait 2");
		Assert.Equal(0, SaveData.GetPowerUps("_Life"));
		Assert.Null(Find("Wipeout"));
		Assert.Contains("[music] Quirksville Music", log);
		Assert.NotEqual(time, Text("Time"));
		Assert.Equal(0.5f, Rider().transform.position.y, 2);
	}

	[Theory]
	[InlineData("crash,crash")]
	[InlineData("touch DeadArea")]
	[InlineData("touch Snake")]
	public void WipeoutEndsTheRun(string hits) {
		Ride("UrbanScene1");
		// The hits are split on commas into separate commands.
		string log = Do(hits.Split(',')) + Do("wait 0.1");
		Assert.Contains("[anim] Camzee: Dead", log);
		Assert.Contains("[sound] Crash2", log);
		Assert.Contains("[analytics] Wipeout 5", log);
		Assert.NotNull(Find("Wipeout"));
		Assert.NotNull(Find("Restart"));
		Assert.Equal(100, Find("SCOOTER_RIGIDBODY").rigidbody.velocity.x);
		string time = Text("Time");
		// The timer stands still after a wipeout: its text is the same 0.3 s later.
		Do("wait 0.3");
		Assert.Equal(time, Text("Time"));
	}

	[Fact]
	public void GroundHitsASecondApartAreNoWipeout() {
		// Hits 1.1 s (55 frames) apart are no wipeout, unlike the two at once above.
		Ride("UrbanScene1", "crash", "wait 1.1", "crash", "wait 0.1");
		Assert.Null(Find("Wipeout"));
	}

	[Fact]
	public void RestartPutsEverythingBack() {
		// ride 50 for 1 s carries the rider 50 along x; ride 0 stops Wait pushing it before the
		// crashes.
		string log = Ride("UrbanScene1", "ride 50", "wait 1", "touch Band", "touch RocketPickup", "ride 0", "crash", "crash", "click Restart", "wait 3.1");
		Assert.Contains("[anim] Camzee: StartAnim", log);
		Assert.Equal(0, Rider().transform.localPosition.x);
		Assert.True(Find("RocketPickup").GetComponent<Collider>().enabled);
		Assert.True(Find("Band").transform.GetChild(0).renderer.enabled);
		Assert.False(Emits("FireBoost"));
		Assert.Null(Find("Wipeout"));
		Assert.Equal("0", Text("Score"));
	}

	[Fact]
	public void ReturnToMenuAndTheAndroidBackKeyLoadTheMenu() {
		Ride("UrbanScene1", "crash", "crash", "click ReturnToMenu", "wait 0.7");
		// The menu loads between 0.7 s and 0.9 s after the click.
		Assert.Equal("UrbanScene1", Application.loadedLevelName);
		Do("wait 0.2");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// With the platform set to Android, the Escape key loads the menu.
		Ride("UrbanScene1", "platform Android", "down Escape", "wait 0.04");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void FinishingFastWithBandsWinsAMedalAndOpensTheNextLevel() {
		string log = Ride("UrbanScene1", "touch Band", "touch Band", "touch Band", "touch Finish", "wait 0.1");
		// Three bands give 3500, shown times 3 for a final 10500, which is also the level's saved
		// best score.
		Assert.Equal("YOU SCORED 3500 x 3 = ", Text("FinalScore1"));
		Assert.Equal("10500", Text("FinalScore2"));
		Assert.NotNull(Find("SilverMedal"));
		Assert.NotNull(Find("FinishLabel"));
		Assert.Contains("[sound] Cheer", log);
		Assert.Contains("[anim] Camzee: Dance", log);
		Assert.Equal(1, SaveData.CheckLevel());
		Assert.Equal(10500, PlayerPrefs.GetInt("UrbanScene1 Score"));
	}

	[Fact]
	public void FinishingWithTooFewPointsMeansTryAgain() {
		// Finishing with no bands gives a try again and opens no level.
		string log = Ride("UrbanScene1", "touch Finish", "wait 0.1");
		Assert.NotNull(Find("TryAgainLabel"));
		Assert.Null(Find("BronzeMedal"));
		Assert.Contains("[sound] Try Again", log);
		Assert.Contains("[anim] Camzee: Lose", log);
		Assert.Equal(0, SaveData.CheckLevel());
	}

	[Theory]
	[InlineData(5000, 0)]
	[InlineData(5001, 36)]
	public void GoldNeedsMoreThanItsThresholdAndSlowRunsScoreDouble(int score, float seconds) {
		Ride("JungleScene1", "wait " + seconds);
		// The score is added straight to the level's GameUI; 5000 at once and 5001 after a further
		// 36 s both end with silver.
		Object.FindObjectOfType<GameUI>().AddToScore(score);
		Do("touch Finish", "wait 0.1");
		Assert.NotNull(Find("SilverMedal"));
	}
}
