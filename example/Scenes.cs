// The game's scenes, built in code as their scene files would hold them, with the inspector fields set.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Menu hands these out by index, so their order ties each name to a menu slot. Menu also reads
	/// the single last character of each name as the button's number.
	/// </summary>
	public static readonly string[] Levels = {
		"UrbanScene1", "UrbanScene2", "UrbanScene3", "JungleScene1", "JungleScene2", "JungleScene3", "SweetScene1", "SweetScene2", "SweetScene3"
	};

	/** The scenes in build order */
	public static void Register() {
		// Engine numbers scenes in the order they are added. That makes MenuScene 0 and
		// CharSelectScene 1, up to MobileMenuScene 4, and the nine levels 5 to 13. Inserting a
		// scene here shifts every index after it.
		Engine.AddScene("MenuScene", Menu);
		Engine.AddScene("CharSelectScene", CharSelect);
		Engine.AddScene("HowToPlayScene", HowToPlay);
		Engine.AddScene("SkooSchoolScene", SkooSchool);
		Engine.AddScene("MobileMenuScene", MobileMenu);
		// All nine levels share the one Level builder, so they differ only in the name they are
		// registered under.
		foreach (string level in Levels) Engine.AddScene(level, Level);
	}

	/// <summary>
	/// The parent is set before localPosition, so the offset is taken from the new parent. With no
	/// parent, it is the world position.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// The new object takes the given name and sits at the parent's origin. The component is
	/// returned, so callers reach the object through .gameObject or .transform.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

	static UILabel Label(string name, Transform parent, string text) {
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/** A touchable button with its Down highlight */
	static GameObject MenuButton(string name, Transform parent) {
		// The Down child starts at alpha 0, fully transparent, rather than disabled as in
		// HoldButton.
		GameObject button = Make(name, parent);
		button.AddComponent<UISprite>();
		button.AddComponent<BoxCollider>();
		button.AddComponent<UIMenuButtonEvents>();
		Add<UISprite>("Down", button.transform).alpha = 0;
		return button;
	}

	/** An on-screen button that is held, its highlight shown while pressed */
	static UIWidget HoldButton(string name, Transform parent) {
		// The button object carries no sprite of its own. The UIWidget is added last and returned,
		// so it is the handle GameUI keeps.
		GameObject button = Make(name, parent);
		button.AddComponent<BoxCollider>();
		button.AddComponent<UIButtonEvents>();
		Add<UISprite>("Down", button.transform).enabled = false;
		return button.AddComponent<UIWidget>();
	}

	static GameObject Curtain(Transform parent) => Add<UISprite>("Curtain", parent).gameObject;

	static void Menu() {
		// Each level button gets a Number label and a Lock sprite. The buttons added after the
		// loop get neither.
		Transform root = Make("UI Root").transform;
		MenuUI ui = root.gameObject.AddComponent<MenuUI>();
		GameObject[] levels = Levels.Select(level => MenuButton(level, root)).ToArray();
		foreach (GameObject level in levels) {
			// For example, "UrbanScene2" gives "2". This relies on each level name ending in
			// exactly one digit.
			Label("Number", level.transform, level.name.Substring(level.name.Length - 1));
			Add<UISprite>("Lock", level.transform);
		}
		// For example, levels[3] is "JungleScene1", so it becomes mazona1.
		ui.quirksville1 = levels[0];
		ui.quirksville2 = levels[1];
		ui.quirksville3 = levels[2];
		ui.mazona1 = levels[3];
		ui.mazona2 = levels[4];
		ui.mazona3 = levels[5];
		ui.sweetMetropolis1 = levels[6];
		ui.sweetMetropolis2 = levels[7];
		ui.sweetMetropolis3 = levels[8];
		ui.skooSchool = MenuButton("SkooSchoolScene", root);
		ui.profile = MenuButton("ProfileScene", root);
		ui.howToPlay = MenuButton("HowToPlayScene", root);
		ui.iap = MenuButton("PowerUps", root);
		ui.mobileMenu = MenuButton("MobileMenu", root);
		ui.curtain = Curtain(root);
	}

	/** A rider's model: its animations, head bone and scooter with two wheels */
	static GameObject Rider(string name, Transform parent, float x) {
		// Bip001 sits one unit above the rider and the head one unit above that, so the head is at
		// local y 2.
		GameObject rider = Make(name, parent, x);
		rider.AddComponent<Animation>();
		Make("Bip001 Head", Make("Bip001", rider.transform, 0, 1).transform, 0, 1);
		Transform scooter = Make("SCOOTER_BASE", rider.transform).transform;
		// The texture name joins the rider name to " Skin", so "Camzee" gives "Camzee Skin".
		scooter.gameObject.AddComponent<Renderer>().material.mainTexture = new Texture { name = name + " Skin" };
		// CharSelect finds these two wheels by their SCOOTER_WHEEL prefix. SCOOTER_BASE has a
		// renderer too, but that prefix filters it out.
		Add<Renderer>("SCOOTER_WHEEL_001", scooter);
		Add<Renderer>("SCOOTER_WHEEL_002", scooter);
		return rider;
	}

	static void CharSelect() {
		// SmoothLookAt gets no target here.
		GameObject camera = Make("Main Camera", null, 0, 5, -30);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothLookAt>();
		Transform root = Make("UI Root").transform;
		CharacterSelectUI ui = root.gameObject.AddComponent<CharacterSelectUI>();
		// The riders sit 10 apart at x -10, 0 and 10. They have no parent, so they are world roots
		// outside the UI Root.
		ui.camzee = Rider("Camzee", null, -10);
		ui.candee = Rider("Candee", null, 0);
		ui.skoo = Rider("Skoo", null, 10);
		// Each rider gives its two wheel renderers' objects, which makes six in all, ordered
		// Camzee, Candee, Skoo.
		ui.wheels = new[] { ui.camzee, ui.candee, ui.skoo }
			.SelectMany(r => r.GetComponentsInChildren<Renderer>().Where(w => w.name.StartsWith("SCOOTER_WHEEL")).Select(w => w.gameObject)).ToArray();
		// The names have the same form as the "_CAMZEE" default that SaveData.GetCharacter
		// returns.
		ui.selectCamzee = MenuButton("_CAMZEE", root).GetComponent<UIWidget>();
		ui.selectCandee = MenuButton("_CANDEE", root).GetComponent<UIWidget>();
		ui.selectSkoo = MenuButton("_SKOO", root).GetComponent<UIWidget>();
		ui.labels = new[] { Label("Title", root, "CHOOSE YOUR RIDER").gameObject, Label("Names", root, "CAMZEE  CANDEE  SKOO").gameObject };
		ui.curtain = Curtain(root);
	}

	static void HowToPlay() {
		Transform root = Make("UI Root").transform;
		HowToPlayUI ui = root.gameObject.AddComponent<HowToPlayUI>();
		// The help label is not kept in any field.
		Label("Help", root, "Hold Accelerate to scoot, Jump from the ground, lean in the air, collect bands and reach the finish.");
		ui.skooSchool = MenuButton("SkooSchoolScene", root);
		ui.mainMenu = MenuButton("MenuScene", root);
		ui.profile = MenuButton("ProfileScene", root);
		ui.iap = MenuButton("PowerUps", root);
		ui.mobileMenu = MenuButton("MobileMenu", root);
	}

	static void SkooSchool() {
		Transform root = Make("Skoo School").transform;
		// SkooSchoolUI.Start finds the DifficultyUI with GetComponentInChildren and then calls
		// NextScreen(0). The Difficulty object must therefore stay below this root.
		SkooSchoolUI school = root.gameObject.AddComponent<SkooSchoolUI>();
		GameObject choose = Make("Difficulty", root);
		DifficultyUI difficulty = choose.AddComponent<DifficultyUI>();
		difficulty.easyBtn = MenuButton("Difficulty Easy", choose.transform);
		difficulty.mediumBtn = MenuButton("Difficulty Medium", choose.transform);
		difficulty.hardBtn = MenuButton("Difficulty Hard", choose.transform);
		difficulty.menuBtn = MenuButton("Menu", choose.transform);
		// Index 0, the difficulty chooser, is shown first and Lessons is hidden. NextScreen(-1)
		// then moves on to Lessons.
		school.screens = new[] { choose, Label("Lessons", root, "SKOO SCHOOL").gameObject };
	}

	static void MobileMenu() {
		Transform root = Make("Mobile Menu").transform;
		MobileMenuUI ui = root.gameObject.AddComponent<MobileMenuUI>();
		ui.buttons = new[] { "MenuScene", "SkooSchoolScene", "ProfileScene", "HowToPlayScene", "PowerUpMenu" }.Select(b => MenuButton(b, root)).ToArray();
	}

	static void Level() {
		Transform track = Make("Level").transform;
		// The track object must exist before Rig, which stores it as the player's levelObjects.
		Player player = Rig(track);
		GameObject camera = Make("Main Camera", null, 0, 8, -40);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>();
		// Ui runs before Track because Track gives this GameUI to the BandController.
		GameUI ui = Ui();
		Track(track, ui);
	}

	/** The Player: three riders, four wheels, the effects, the ragdoll scooter and the trail */
	static Player Rig(Transform track) {
		Transform root = Make("Player", null, 0, 1).transform;
		Player player = root.gameObject.AddComponent<Player>();
		player.levelObjects = track.gameObject;
		// All three riders sit at local x 0 under Player, sharing one spot.
		player.camzee = LevelRider("Camzee", root);
		player.candee = LevelRider("Candee", root);
		player.skoo = LevelRider("Skoo", root);
		foreach (string name in new[] { "FrontWheel", "FrontWheel2", "RearWheel", "RearWheel2" }) {
			// Names starting with "Front" get x 1 and the rest get x -1. Names ending in "2" get z
			// 0.5 and the rest get z -0.5. So "RearWheel2" lands at (-1, -0.5, 0.5), and the front
			// faces +x, the direction the track runs.
			GameObject wheel = Make(name, root, name.StartsWith("Front") ? 1 : -1, -0.5f, name.EndsWith("2") ? 0.5f : -0.5f);
			// The wheels, the riders from LevelRider and BottomBlock all share layer 11.
			wheel.layer = 11;
			wheel.AddComponent<WheelCollider>();
			wheel.AddComponent<Rigidbody>();
			// Wheel reads its WheelCollider in Start, so the collider must be on the same object.
			// Its events pass this object's name, such as "FrontWheel2".
			wheel.AddComponent<Wheel>();
		}
		player.dirt = Effect("Dirt", root);
		player.frontDirt = Effect("FrontDirt", root);
		player.fireBoost = Effect("FireBoost", root);
		player.glowy = Effect("Glowy", root);
		player.glowy.AddComponent<Light>();
		player.scooterRag = Make("ScooterRagdoll", root);
		Add<Renderer>("SCOOTER_DECK", player.scooterRag.transform);
		Add<Renderer>("SCOOTER_ROCKETS", player.scooterRag.transform);
		player.scooterRigidbody = Make("SCOOTER_RIGIDBODY", root, 0, 0, -5);
		player.scooterRigidbody.AddComponent<Rigidbody>();
		player.trail = Add<Trail>("Trail", root);
		player.trail.enableTrail = true;
		// TrailPiece is made with no parent, then taken out of the running scene by Engine.Prefab
		// so that it serves as a template only. The ParticleSystem added on the next line still
		// belongs to that template.
		player.trail.trail = Engine.Prefab(Make("TrailPiece"));
		player.trail.trail.AddComponent<ParticleSystem>();
		player.bottomBlock = Make("BottomBlock", root, 0, -1);
		player.bottomBlock.layer = 11;
		player.bottomBlock.AddComponent<BoxCollider>();
		return player;
	}

	static GameObject LevelRider(string name, Transform root) {
		// LevelRider adds the "Player" tag, layer 11, physics and CollisionDetect to the shared
		// Rider model.
		GameObject rider = Rider(name, root, 0);
		rider.tag = "Player";
		rider.layer = 11;
		rider.AddComponent<Rigidbody>();
		rider.AddComponent<BoxCollider>();
		rider.AddComponent<CollisionDetect>();
		return rider;
	}

	static GameObject Effect(string name, Transform parent) => Add<ParticleSystem>(name, parent).gameObject;

	static GameUI Ui() {
		Transform root = Make("UI Root").transform;
		GameUI ui = root.gameObject.AddComponent<GameUI>();
		// The readouts start as "0", "0.0" and an empty string.
		ui.scoreReadout = Label("Score", root, "0");
		ui.timeReadout = Label("Time", root, "0.0");
		ui.levelNum = Label("LevelNum", root, "");
		ui.accelerate = HoldButton("Accelerate", root);
		ui.brake = HoldButton("Brake", root);
		ui.leanFore = HoldButton("LeanFore", root);
		ui.leanBack = HoldButton("LeanBack", root);
		ui.jump = HoldButton("Jump", root);
		ui.powerUps = new List<GameObject>();
		// The list keeps the order Rocket, Glow, Life, and each entry has a Count label starting
		// at "0".
		foreach (string name in new[] { "_Rocket", "_Glow", "_Life" }) {
			GameObject powerUp = MenuButton(name, root);
			Label("Count", powerUp.transform, "0");
			ui.powerUps.Add(powerUp);
		}
		ui.curtain = Curtain(root);
		ui.wipeout = Label("Wipeout", root, "WIPEOUT!").gameObject;
		// Restart and ReturnToMenu are children of Buttons, so setting Buttons active or inactive
		// shows or hides both.
		ui.buttons = Make("Buttons", root);
		ui.restart = HoldButton("Restart", ui.buttons.transform);
		ui.returnToMenu = HoldButton("ReturnToMenu", ui.buttons.transform);
		// The assignment stores the LevelFinished object in ui.levelFinished and keeps its
		// transform as the parent for the result widgets below.
		Transform finished = (ui.levelFinished = Make("LevelFinished", root)).transform;
		ui.finalScore1 = Label("FinalScore1", finished, "");
		ui.finalScore2 = Label("FinalScore2", finished, "");
		ui.bronzeMedal = Add<UISprite>("BronzeMedal", finished).gameObject;
		ui.silverMedal = Add<UISprite>("SilverMedal", finished).gameObject;
		ui.goldMedal = Add<UISprite>("GoldMedal", finished).gameObject;
		ui.finishLabel = Label("FinishLabel", finished, "LEVEL COMPLETE!").gameObject;
		ui.tryAgainLabel = Label("TryAgainLabel", finished, "TRY AGAIN").gameObject;
		return ui;
	}

	/** An object the rider runs into: a trigger on layer 2, so that downward rays find the ground */
	static GameObject Pickup(string name, Transform parent, float x, string tag) {
		// The pickup sits 1 unit up, at x along its parent. Being a trigger, it reports contact
		// without blocking the rider.
		GameObject pickup = Make(name, parent, x, 1);
		pickup.tag = tag;
		pickup.layer = 2;
		pickup.AddComponent<BoxCollider>().isTrigger = true;
		return pickup;
	}

	static GameObject Band(string name, Transform parent, float x, int score) {
		GameObject band = Pickup(name, parent, x, "SkooBand");
		// The score is stored on the Band component. For example, RedBand carries 50.
		band.AddComponent<Band>().scoreAmount = score;
		Add<Renderer>("BandMesh", band.transform);
		return band;
	}

	/** An object that MegaWalkLoft places on the track's loft */
	static GameObject Lofted(string name, Transform parent, float alpha, float crossalpha) {
		GameObject g = Make(name, parent);
		MegaWalkLoft mega = g.AddComponent<MegaWalkLoft>();
		mega.alpha = alpha;
		mega.crossalpha = crossalpha;
		return g;
	}

	static GameObject BandPrefab(string name, int score) {
		// The band is built unparented at x 0 and taken out of the scene before its MegaWalkLoft
		// is added, so that loft setup lives only on the template.
		GameObject band = Engine.Prefab(Band(name, null, 0, score));
		band.AddComponent<MegaWalkLoft>().offset = 1;
		return band;
	}

	static void Ground(Transform track, float from, float to, float top) {
		// The box is 10 high and centred 5 below top, so its upper face is at y = top.
		// Ground(track, 250, 500, 5) centres at (375, 0) with scale x 250, spanning y -5 to 5.
		GameObject ground = Make("Ground", track, (from + to) / 2, top - 5);
		ground.transform.localScale = new Vector3(to - from, 10, 40);
		ground.tag = "Ground";
		ground.AddComponent<BoxCollider>();
	}

	/** The track along +x from 0 to 1000, with its pickups, hazards, scenery and finish */
	static void Track(Transform track, GameUI ui) {
		// These three segments make a raised step 5 units high from x 250 to 500, with level
		// ground on either side.
		Ground(track, 0, 250, 0);
		Ground(track, 250, 500, 5);
		Ground(track, 500, 1000, 0);
		// All three fixed bands are named "Band". They sit at x 40 and 80 worth 500 each, and at x
		// 120 worth 2500.
		Band("Band", track, 40, 500);
		Band("Band", track, 80, 500);
		Band("Band", track, 120, 2500);
		BandController bands = Add<BandController>("BandController", track);
		bands.gameUI = ui;
		bands.redBand = BandPrefab("RedBand", 50);
		bands.blueBand = BandPrefab("BlueBand", 200);
		bands.goldBand = BandPrefab("GoldBand", 2500);
		bands.redAreas = new[] { new Vector3(0.75f, 0.875f, 0) };
		bands.blueAreas = new[] { new Vector3(0.875f, 0.9375f, 0) };
		bands.goldPositions = new[] { new Vector2(0.95f, 2) };
		// 0.03125 is 1/32.
		bands.spaceBetweenBands = 0.03125f;
		GameObject rocket = Pickup("RocketBoost", track, 150, "RocketBoost");
		rocket.AddComponent<RocketBoost>();
		Add<Renderer>("Rocket", rocket.transform);
		// The pickup at 160 shares the "RocketBoost" tag with the boost at 150.
		GameObject pickup = Pickup("RocketPickup", track, 160, "RocketBoost");
		pickup.AddComponent<ColliderTrigger>();
		pickup.AddComponent<Renderer>();
		pickup.AddComponent<Animation>()["Spin"].length = 2;
		GameObject boulders = Make("Boulders", track, 250, 20, 10);
		boulders.tag = "Boulders";
		boulders.AddComponent<Boulders>().delay = 0.5f;
		// The chain goes from the Boulder's Rigidbody to its object, then its new BoxCollider,
		// then the same Boulder transform. For i = 0, 1, 2 this places the boulders at (0,0,0),
		// (3,2,0) and (6,4,0) relative to Boulders.
		for (int i = 0; i < 3; i++) Add<Rigidbody>("Boulder", boulders.transform).gameObject.AddComponent<BoxCollider>().transform.localPosition = new Vector3(i * 3, i * 2, 0);
		GameObject car = Lofted("Car", track, 0.3f, 0.1f);
		car.AddComponent<Car>();
		car.AddComponent<BoxCollider>();
		GameObject monkey = Make("Monkey", track, 350, 5, 10);
		monkey.AddComponent<Animation>()["Swing"].length = 2;
		monkey.AddComponent<Monkey>();
		Add<BoxCollider>("MonkeyBody", monkey.transform);
		Parrot parrot = Add<Parrot>("Parrot", track);
		// Add leaves the parrot at the track's origin, so it is moved afterwards to (380, 15, 0).
		parrot.transform.localPosition = new Vector3(380, 15, 0);
		parrot.gameObject.AddComponent<Animation>()["Fly"].length = 0.5f;
		// The chained assignment sets b first and then a, both to 10.
		parrot.a = parrot.b = 10;
		parrot.speed = 2;
		// The snake is a layer 2 trigger like the other pickups, but it is left "Untagged".
		GameObject snake = Pickup("Snake", track, 420, "Untagged");
		snake.AddComponent<MegaWalkLoft>().alpha = 0.42f;
		snake.AddComponent<Animation>()["Default"].length = 2;
		snake.AddComponent<Snake>();
		Lofted("Rotate", track, 0.45f, 0).AddComponent<Rotate>();
		Lofted("Ramp", track, 0.5f, 0.2f).AddComponent<Ramp>();
		Lofted("CakeRamp", track, 0.5f, 0.3f).AddComponent<CakeRamp>();
		Tunnel(track);
		Scenery(track);
		// DeadArea at x 700 and Finish at x 1000 use tags that match their names.
		Pickup("DeadArea", track, 700, "DeadArea").AddComponent<ColliderTrigger>();
		Pickup("Finish", track, 1000, "Finish").AddComponent<ColliderTrigger>();
	}

	static void Tunnel(Transform track) {
		Tunnel tunnel = Add<Tunnel>("Tunnel", track);
		// The triggers below are local to the tunnel. OpenUp, Entry and Exit therefore fall at
		// world x 580, 600 and 650, with the gates at 600 and 650, 5 up.
		tunnel.transform.localPosition = new Vector3(600, 0, 0);
		tunnel.OpenUp = Pickup("TunnelOpenUp", tunnel.transform, -20, "Untagged").AddComponent<TunnelTrigger>();
		tunnel.Entry = Pickup("TunnelEntry", tunnel.transform, 0, "Untagged").AddComponent<TunnelTrigger>();
		tunnel.Exit = Pickup("TunnelExit", tunnel.transform, 50, "Untagged").AddComponent<TunnelTrigger>();
		tunnel.GateEntry = Make("GateEntry", tunnel.transform, 0, 5);
		tunnel.GateExit = Make("GateExit", tunnel.transform, 50, 5);
		tunnel.mainLight = Add<Light>("TunnelLight", tunnel.transform);
	}

	/** The generators of cliffs, trees, pylons and trash cans, with their prefabs */
	static void Scenery(Transform track) {
		Cliffs cliffs = Add<Cliffs>("Cliffs", track);
		// Both cliff templates are built unparented, at z 30 and z 35.
		cliffs.cliffs = new[] { Engine.Prefab(Make("Cliff1", null, 0, 0, 30)), Engine.Prefab(Make("Cliff2", null, 0, 0, 35)) };
		cliffs.loft = Make("Loft", track);
		cliffs.maxRot = 20;
		cliffs.ignoreTags = new[] { "Water" };
		// A mask of 1 selects only layer 0.
		cliffs.layermask = 1;
		Foliage foliage = Add<Foliage>("Foliage", track);
		foliage.numTrees = 8;
		foliage.randomZ = true;
		foliage.randomRotate = 30;
		foliage.trees = new[] { Engine.Prefab(Lofted("Tree", null, 0, 0.3f)), Engine.Prefab(Lofted("Palm", null, 0, 0.3f)) };
		Pylons pylons = Add<Pylons>("Pylons", track);
		pylons.spacer = 20;
		// Pylons skip the span from 0.55 to 0.65, and the spacer is 20.
		pylons.ignoreAreas = new[] { new Vector2(0.55f, 0.65f) };
		pylons.pylons = new[] { Engine.Prefab(Lofted("Pylon", null, 0, 0.25f)) };
		Add<TrashCans>("TrashCans", track).trashcan = Engine.Prefab(Lofted("TrashCan", null, 0, 0.15f));
	}
}
