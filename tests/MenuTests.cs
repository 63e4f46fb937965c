/*
 * Drives the menus through host commands: the level menu, character select, How to Play with its
 * mobile menu, and Skoo School. Each test checks the scene that loads, the sounds printed and what
 * the saved progress holds.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void MenuOpensSavedLevelsAndTakesATouchToTheCharacterSelect() {
		// The host's constructor loads MenuScene and runs two frames, so its scene line and music
		// are printed before any test command.
		Assert.Contains("[scene] MenuScene\n[music] Menu Music", All);
		SaveData.NextLevel(0);
		// With level 1 open, reloading the menu shows UrbanScene2's number but not UrbanScene3's.
		Load("MenuScene");
		Assert.True(Find("UrbanScene2").transform.Find("Number").gameObject.activeSelf);
		Assert.False(Find("UrbanScene3").transform.Find("Number").gameObject.activeSelf);
		Assert.Null(Find("MobileMenu"));
		// PowerUps asks for a scene that isn't registered, so Engine.Load prints its message and
		// nothing loads.
		Assert.Contains("couldn't be loaded", Do("click PowerUps"));
		string log = Do("click UrbanScene2", "wait 0.6");
		Assert.Contains("[sound] Select Character 02\n[scene] CharSelectScene", log);
		Assert.Equal("UrbanScene2", SaveData.LevelToLoad);
	}

	[Fact]
	public void LockedLevelTakesNoTouch() {
		// A locked level's collider is off, so Touchable finds nothing to touch.
		Assert.Contains("nothing was touched", Do("click UrbanScene2"));
		Assert.False(Find("UrbanScene2").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void CharacterSelectSavesTheRiderAndLoadsTheLevel() {
		SaveData.LevelToLoad = "JungleScene1";
		string log = Load("CharSelectScene", "click _CANDEE", "wait 0.02");
		Assert.Equal("_CANDEE", SaveData.GetCharacter());
		Assert.Contains("[sound] Select Character 02", log);
		Assert.Contains("[anim] Candee: Dance", log);
		Assert.Null(Find("_SKOO"));
		Assert.Equal("Bip001 Head", Camera.main.GetComponent<SmoothLookAt>().target.name);
		// Still on the character select at 2.82 s; the level has loaded by 3.02 s.
		Do("wait 2.8");
		Assert.Equal("CharSelectScene", Application.loadedLevelName);
		Do("wait 0.2");
		Assert.Equal("JungleScene1", Application.loadedLevelName);
	}

	[Fact]
	public void HowToPlayShowsTheMobileMenuOnSmallScreensAndLoadsItsButtons() {
		// A new host at 800 x 600 replaces the default one, and on that screen How to Play shows
		// the mobile menu.
		Start(800, 600);
		Load("HowToPlayScene");
		Assert.NotNull(Find("MobileMenu"));
		Assert.Contains("[scene] MobileMenuScene", Do("click MobileMenu", "wait 0.04"));
		Assert.Contains("[scene] SkooSchoolScene", Do("click SkooSchoolScene", "wait 0.04"));
	}

	[Fact]
	public void MobileMenuButtonsLoadTheirScenes() {
		Load("MobileMenuScene");
		// PowerUpMenu's scene isn't registered either; HowToPlayScene plays its sound at once and
		// loads on the next frames.
		Assert.Contains("couldn't be loaded", Do("click PowerUpMenu"));
		Assert.Contains("[sound] Selection", Do("click HowToPlayScene"));
		Assert.Contains("[scene] HowToPlayScene", Do("wait 0.04"));
	}

	[Fact]
	public void SkooSchoolTakesTheDifficultyAndMovesOn() {
		// Choosing Medium sets SkooSchoolUI's difficulty and moves it from the Difficulty screen
		// to Lessons.
		string log = Load("SkooSchoolScene", "click Difficulty Medium");
		Assert.Contains("[sound] Selection", log);
		Assert.Equal("Medium", Object.FindObjectOfType<SkooSchoolUI>().difficulty);
		Assert.Null(Find("Difficulty"));
		Assert.NotNull(Find("Lessons"));
	}

	[Fact]
	public void SkooSchoolMenuButtonLoadsTheMenu() {
		Assert.Contains("[scene] MenuScene", Load("SkooSchoolScene", "click Menu", "wait 0.04"));
	}
}
