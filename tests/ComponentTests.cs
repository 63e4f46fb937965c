/*
 * Builds objects straight into the running world of GameTest's fresh host and checks three pieces
 * on their own: the viewport camera's rect and size, the drop-down menu's output and SaveData's
 * rules for levels, best scores and stock.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest {
	[Fact]
	public void UIViewportFitsItsCameraBetweenTheCorners() {
		Camera source = new GameObject("Source").AddComponent<Camera>();
		source.transform.position = new Vector3(0, 0, -10);
		GameObject view = new GameObject("Viewport");
		Camera camera = view.AddComponent<Camera>();
		UIViewport viewport = view.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-2, 2, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.fullSize = 2;
		// One frame (0.02 / 0.02 = 1), so the new behaviours get Start and Update before the rect
		// is read.
		Do("wait 0.02");
		Vector3 tl = source.WorldToScreenPoint(new Vector3(-2, 2, 0)), br = source.WorldToScreenPoint(Vector3.zero);
		// The expected rect spans the screen points of the two corners, (-2, 2, 0) and the origin,
		// divided by the 1024 x 768 screen.
		Assert.Equal(new Rect(tl.x / 1024, br.y / 768, (br.x - tl.x) / 1024, (tl.y - br.y) / 768), camera.rect);
		Assert.Equal(2 * camera.rect.height, camera.orthographicSize, 4);
		// The origin lies straight ahead of the source camera, so it projects half way up the
		// screen.
		Assert.Equal(0.5f, camera.rect.y, 4);
	}

	[Fact]
	public void DropDownMenuLogsTheChosenItem() {
		new GameObject("Menu").AddComponent<DropDownMenu>().SendMessage("OnSelectionChange", "Hard");
		Assert.EndsWith("Hard\n", All);
	}

	[Fact]
	public void SaveDataKeepsLevelsOpenTheBestScoreAndNoNegativeStock() {
		// NextLevel(3) opens level 4; NextLevel(0) would give 1, not above 4, so the level stays
		// at 4.
		SaveData.NextLevel(3);
		SaveData.NextLevel(0);
		Assert.Equal(4, SaveData.CheckLevel());
		SaveData.SetScore("UrbanScene1", 900, 30);
		// 800 is not above 900, so neither that score nor its time of 20 replaces the first run.
		SaveData.SetScore("UrbanScene1", 800, 20);
		Assert.Equal(900, PlayerPrefs.GetInt("UrbanScene1 Score"));
		Assert.Equal(30, PlayerPrefs.GetFloat("UrbanScene1 Time"));
		PlayerPrefs.SetInt("_Glow", 1);
		SaveData.RemovePowerUp("_Glow");
		// The first call takes the stock from 1 to 0; the second finds 0 and leaves it, so the
		// stock never goes negative.
		SaveData.RemovePowerUp("_Glow");
		Assert.Equal(0, SaveData.GetPowerUps("_Glow"));
	}
}
