// The host's part: what Unity's scene and prefab files would hold. It builds the Menu and Gameplay
// scenes and the Resources prefabs as plain objects with their tags, layers, colliders, references
// and inspector values. Art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using Mission = UIcontrol.Missiondata;
using Kind = UIcontrol.Missiondata.Missiontype;

public static class Scenes
{
	/// <summary>
	/// Each call only stores a builder under a name; nothing is built yet. Host.LoadScene runs a
	/// scene builder, and each Instantiate of a Resources.Load prefab calls its builder again, so
	/// every clone is built fresh. All nine Sportbike names share the Bike builder, and each
	/// Vehicle builder differs only in its number.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("Menu", BuildMenu);
		Host.RegisterScene("Gameplay", BuildGameplay);
		for (int i = 1; i <= 9; i++) Host.RegisterPrefab("Sportbike" + i, Bike);
		for (int i = 1; i <= 11; i++)
		{
			// A C# for-loop variable is shared by all iterations, so the lambda needs its own
			// copy. Without it, every Vehicle prefab would see i after the loop ends, which is 12,
			// rather than 1 to 11.
			int number = i;
			Host.RegisterPrefab("Prefabs/Vehicle" + i, () => Vehicle(number));
		}
		Host.RegisterPrefab("Coinset", Coinrow);
		Host.RegisterPrefab("Booster", Booster);
		// Both checkpoint prefabs use one builder and differ only in tag: "Checkpoint" or
		// "Multiplayercheckpoint".
		Host.RegisterPrefab("Checkpoint", () => Checkpoint("Checkpoint"));
		Host.RegisterPrefab("MultiplayerCheckpoint", () => Checkpoint("Multiplayercheckpoint"));
	}

	/// <summary>
	/// Objects made while Host.Build runs a builder are held pending and are not yet live. So
	/// active = false here wakes nothing, and components added afterwards get Awake and OnEnable
	/// only after the whole builder returns, with every field below already assigned. Parenting
	/// keeps the child's world position. Parents made here are still at the origin when children
	/// are attached, so a child's local position starts at zero.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject(name);
		if (parent != null) made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}

	static Text Label(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Text>();

	/// <summary>
	/// Boxes here are axis-aligned. The center is scaled by the object's scale and then added to
	/// its position.
	/// </summary>
	static void Box(GameObject owner, Vector3 center, Vector3 size, bool trigger = false)
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
	}

	/// <summary>
	/// A blank clip has length 0, so a source playing it without loop reports isPlaying false at
	/// once.
	/// </summary>
	static AudioClip[] Clips(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip();
		return clips;
	}

	/// <summary>
	/// The object starts inactive, so its Disableit gets Awake only when something activates it;
	/// Timedelay is set before then.
	/// </summary>
	static GameObject Hiding(string name, GameObject parent, float delay)
	{
		GameObject made = Make(name, parent, false);
		made.AddComponent<Disableit>().Timedelay = delay;
		return made;
	}

	static void BuildMenu()
	{
		GameObject canvas = Make("Canvas");
		// Every menu page hangs under one canvas and has its own Animator in Setanim.
		// Upgradepage.Awake switches its own page off, and Upgradeup turns it back on with the
		// "Setin" trigger.
		Menupage menu = Make("Menupage", canvas).AddComponent<Menupage>();
		menu.Setanim = menu.gameObject.AddComponent<Animator>();
		menu.Bgimage = Make("Background", canvas).AddComponent<Image>();
		menu.Fullimg = new Sprite();
		menu.Blurimg = new Sprite();
		// The background starts on the full sprite. Blurimg is kept alongside for Menupage to swap
		// in.
		menu.Bgimage.sprite = menu.Fullimg;
		menu.Fadeobj = Hiding("Fade", canvas, 1);
		menu.Loadingset = Make("Loading", canvas);
		// This object sits outside the canvas. Its looping AudioSource has no clip, so isPlaying
		// stays false here.
		menu.AudiosourceMenu = Make("Menumusic");
		menu.AudiosourceMenu.AddComponent<AudioSource>().loop = true;

		Modeselectionpage modes = Make("Modeselectionpage", canvas).AddComponent<Modeselectionpage>();
		modes.Setanim = modes.gameObject.AddComponent<Animator>();

		Daynightmodeselection daynight = Make("Daynightmodeselection", canvas).AddComponent<Daynightmodeselection>();
		daynight.Setanim = daynight.gameObject.AddComponent<Animator>();
		daynight.Daymodeoneway = Make("Dayoneway", daynight.gameObject);
		daynight.Daymodetwoway = Make("Daytwoway", daynight.gameObject);
		daynight.Nightmodeoneway = Make("Nightoneway", daynight.gameObject);
		daynight.Nightmodetwoway = Make("Nighttwoway", daynight.gameObject);

		Missionselectionpage challenges = Make("Missionselectionpage", canvas).AddComponent<Missionselectionpage>();
		challenges.Setanim = challenges.gameObject.AddComponent<Animator>();
		challenges.Levelscontainer = Make("Levels", challenges.gameObject);
		challenges.Totallocks = new System.Collections.Generic.List<GameObject>();
		// Fifteen lock objects, one for each of the fifteen entries Gameplay puts in Allmissions.
		for (int i = 1; i <= 15; i++) challenges.Totallocks.Add(Make("Lock" + i, challenges.Levelscontainer));
		challenges.Unlockallchallenges = Make("Unlockallchallenges", challenges.gameObject);
		challenges.Unlockallchallenges.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallchallenges;

		Upgradepage bikes = Make("Upgradepage", canvas).AddComponent<Upgradepage>();
		bikes.Setanim = bikes.gameObject.AddComponent<Animator>();
		// Nine models, matching the nine Bikeprices, the nine characters of the Bikesunlocked
		// string and the nine Sportbike prefabs. Nextbike wraps on Allbikes.Length, so index 8
		// moves to (8 + 1) % 9 = 0.
		bikes.Allbikes = new GameObject[9];
		for (int i = 0; i < 9; i++) bikes.Allbikes[i] = Make("Bike" + (i + 1), bikes.gameObject);
		bikes.Cashtext = Label("Cash", bikes.gameObject);
		bikes.Pricetext = Label("Price", bikes.gameObject);
		bikes.Buybutton = Make("Buybutton", bikes.gameObject);
		bikes.Playbutton = Make("Playbutton", bikes.gameObject);
		// This button is kept in no field. Only its Checkunlockbutton status is set.
		Make("Unlockallbikes", bikes.gameObject).AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallbikes;

		Storepage store = Make("Storepage", canvas).AddComponent<Storepage>();
		store.Setanim = store.gameObject.AddComponent<Animator>();

		Settingspage settings = Make("Settingspage", canvas).AddComponent<Settingspage>();
		settings.Setanim = settings.gameObject.AddComponent<Animator>();
		settings.Soundon = Make("Soundon", settings.gameObject);
		settings.Soundoff = Make("Soundoff", settings.gameObject);

		Profilepage profile = Make("Profilepage", canvas).AddComponent<Profilepage>();
		profile._Inputfieldref = Make("Nameinput", profile.gameObject).AddComponent<InputField>();
		profile.Validationtext = Label("Validationtext", profile.gameObject);
		profile.Validationtext.text = "Name should contain more than 3 letters";

		// AdManager.Awake keeps the first instance across loads. When Menu is built again, the new
		// copy destroys itself.
		Make("AdManager").AddComponent<AdManager>();
	}

	static void BuildGameplay()
	{
		// The two spawners stand 4 units apart across the road at z = 10, on opposite sides of the
		// centre line.
		Make("Createplayer").AddComponent<Createplayer>().transform.position = new Vector3(2, 0.5f, 10);
		Make("CreateAIplayer").AddComponent<CreateAIplayer>().transform.position = new Vector3(-2, 0.5f, 10);

		GameObject camera = Make("Camera");
		Camfollow follow = camera.AddComponent<Camfollow>();
		follow._Camobj = camera.AddComponent<Camera>();
		follow.Cameranim = camera.AddComponent<Animator>();
		follow.Boostereffect = Make("Boostereffect", camera);

		Loopcontrol road = Make("Loopcontrol").AddComponent<Loopcontrol>();
		road.Alltracks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Only Track1 starts active, so the Trackpiece scripts of Track2 and Track3 stay
			// unawoken until something activates those tracks.
			GameObject track = Make("Track" + (i + 1), null, i == 0);
			GameObject ground = Make("Ground", track);
			ground.tag = "Base";
			// Center y -0.5 and height 1 put the top face at y = 0. The box spans x -10 to 10 and
			// z 0 to 2000 from the track's origin.
			Box(ground, new Vector3(0, -0.5f, 1000), new Vector3(20, 1, 2000));
			GameObject marker = Make("Marker", track);
			marker.tag = "Attachtrack";
			// This trigger is 30 wide, 50 tall and 1 deep, centred at z = 1000. It sits halfway
			// along the 2000-unit ground, from z 999.5 to 1000.5.
			Box(marker, new Vector3(0, 0, 1000), new Vector3(30, 50, 1), true);
			for (int side = -1; side <= 1; side += 2)
			{
				GameObject edge = Make(side < 0 ? "Leftedge" : "Rightedge", track);
				edge.layer = 13;
				// For side -1 this gives Leftedge at x -7 to -6, and for side 1 Rightedge at x 6
				// to 7. Each is 2 high from y 0 and runs the full 2000 units.
				Box(edge, new Vector3(6.5f * side, 1, 1000), new Vector3(1, 2, 2000), true);
			}
			track.AddComponent<Trackpiece>().Triggerobj = marker;
			road.Alltracks[i] = track;
		}

		AIvehilcecontrol traffic = Make("AIvehilcecontrol").AddComponent<AIvehilcecontrol>();
		// All six lists start empty. MovingAICar.CheckPlayerDistance later adds vehicles left 50
		// units behind the player back into Poolvehicles.
		traffic.Allvehilces = new System.Collections.Generic.List<GameObject>();
		traffic.Coinsets = new System.Collections.Generic.List<GameObject>();
		traffic.Boosters = new System.Collections.Generic.List<GameObject>();
		traffic.Poolvehicles = new System.Collections.Generic.List<GameObject>();
		traffic.Vehicleindex = new System.Collections.Generic.List<int>();
		traffic.Allvehiclesrigidbodies = new System.Collections.Generic.List<Rigidbody>();

		Light sun = Make("Directionallight").AddComponent<Light>();
		sun.color = new Color(1, 1, 0.9f);
		// The scene's own day lighting, as its scene file holds it; UIcontrol sets the night values.
		RenderSettings.ambientLight = new Color(0.8f, 0.8f, 0.8f);
		RenderSettings.fogColor = new Color(0.7f, 0.8f, 0.9f);
		RenderSettings.skybox = new Material();

		GameObject canvas = Make("Canvas");
		UIcontrol ui = canvas.AddComponent<UIcontrol>();
		ui.Introtext = Label("Introtext", canvas);
		ui.Ingamecontrols = Make("Ingamecontrols", canvas);
		ui.Bikespeedtext = Label("Speed", ui.Ingamecontrols);
		ui.Ingamedistancetravelled = Label("Distance", ui.Ingamecontrols);
		ui.Ingamecollectedcoins = Label("Coins", ui.Ingamecontrols);
		ui.Boosterfillimg = Make("Boosterfill", ui.Ingamecontrols).AddComponent<Image>();
		// Image's fill defaults to 1, so the booster bar is emptied explicitly.
		ui.Boosterfillimg.fillAmount = 0;
		ui.Tiltcontrols = Make("Tiltcontrols", ui.Ingamecontrols, false);
		ui.Arrowkeycontrols = Make("Arrowkeycontrols", ui.Ingamecontrols, false);
		ui.Tiltcontrolbutton = Make("Tiltcontrolbutton", ui.Ingamecontrols, false);
		ui.Arrowcontrolbutton = Make("Arrowcontrolbutton", ui.Ingamecontrols, false);
		ui.Scoretexts = new Text[3];
		// Each of the three score texts sits on its own inactive Hiding object with a 1-second
		// Timedelay. All three objects are named "Score".
		for (int i = 0; i < 3; i++) ui.Scoretexts[i] = Hiding("Score", canvas, 1).AddComponent<Text>();
		ui.Experttextobj = Hiding("Experttext", canvas, 1);
		ui.Experttext = ui.Experttextobj.AddComponent<Text>();
		ui.Missionobj = Make("Mission", canvas, false);
		ui.MissionText = Label("Missiontext", ui.Missionobj);
		ui.Missiontimerobj = Make("Missiontimer", canvas, false);
		// One Text serves both timer fields, so writing either one changes the same label.
		ui.Missiontimershowtext = ui.Missiontimertext = Label("Timer", ui.Missiontimerobj);
		ui.Multiplayerset = Make("Multiplayer", canvas);
		ui.Playericon = Make("Playericon", ui.Multiplayerset);
		ui.AIplayericon = Make("AIplayericon", ui.Multiplayerset);
		ui.Pauseset = Make("Pause", canvas, false);
		ui.Resumpageset = Make("Revive", canvas, false);
		ui.Resumeimage = Make("Revivefill", ui.Resumpageset).AddComponent<Image>();
		ui.Levelcompleteset = Make("Results", canvas, false);
		ui.Collectedcoins = Label("Resultcoins", ui.Levelcompleteset);
		ui.Travelleddistance = Label("Resultdistance", ui.Levelcompleteset);
		ui.Overtakecounttext = Label("Resultovertakes", ui.Levelcompleteset);
		ui.Nextbuttontext = Label("Nextbutton", ui.Levelcompleteset);
		ui.Multiplayertext = Label("Resulttext", canvas, false);
		ui.Glasseffectimage = Make("Glasseffect", canvas, false);
		ui.Camerahelpobj = Make("Camerahelp", canvas, false);
		ui.Loadingset = Make("Loading", canvas);
		// These night colours and skybox are only stored here. The day values were put straight
		// into RenderSettings above.
		ui.Nightcolor = new Color(0.1f, 0.1f, 0.25f);
		ui.Nightfogcolor = new Color(0.05f, 0.05f, 0.15f);
		ui.Directionlightcolor = new Color(0.3f, 0.3f, 0.5f);
		ui.Nightskybox = new Material();
		ui.Directionlightref = sun;
		ui.Playbgaudiosource = Make("Music").AddComponent<AudioSource>();
		ui.Allclips = Clips(2);
		// The five kinds cycle three times, and each round raises the targets, time limits and
		// rewards. For example, the coin challenges ask for 10, 20 and then 30 coins, with rewards
		// of 100, 350 and 600.
		ui.Allmissions = new[]
		{
			Challenge(Kind.Coins, 10, 90, 100), Challenge(Kind.Distance, 300, 60, 150), Challenge(Kind.Overtake, 2, 120, 200),
			Challenge(Kind.Checkpoint, 250, 60, 250), Challenge(Kind.Booster, 1, 120, 300), Challenge(Kind.Coins, 20, 90, 350),
			Challenge(Kind.Distance, 500, 90, 400), Challenge(Kind.Overtake, 3, 150, 450), Challenge(Kind.Checkpoint, 400, 90, 500),
			Challenge(Kind.Booster, 2, 150, 550), Challenge(Kind.Coins, 30, 120, 600), Challenge(Kind.Distance, 800, 120, 700),
			Challenge(Kind.Overtake, 5, 180, 800), Challenge(Kind.Checkpoint, 700, 120, 900), Challenge(Kind.Booster, 3, 180, 1000),
		};
	}

	/// <summary>
	/// The target goes only into the field that matches the kind, and the other target fields keep
	/// their defaults. Challenge(Kind.Checkpoint, 250, 60, 250) sets Checkpointdistance 250,
	/// Missiontime 60 and Missionrewardvalue 250. A kind outside these five gets only type, time
	/// and reward.
	/// </summary>
	static Mission Challenge(Kind kind, int target, float seconds, int reward)
	{
		Mission challenge = new Mission { Currentmissintype = kind, Missiontime = seconds, Missionrewardvalue = reward };
		if (kind == Kind.Coins) challenge.Cointargetvalue = target;
		if (kind == Kind.Distance) challenge.Distancevalue = target;
		if (kind == Kind.Overtake) challenge.Overtakevalue = target;
		if (kind == Kind.Checkpoint) challenge.Checkpointdistance = target;
		if (kind == Kind.Booster) challenge.Boostervalue = target;
		return challenge;
	}

	// Carries both riders' scripts; Createplayer and CreateAIplayer remove the one they don't use.
	static GameObject Bike()
	{
		// Instantiate renames the clone after the prefab path, for example "Sportbike3(Clone)", so
		// this name does not last.
		GameObject bike = Make("Sportbike");
		bike.tag = "Player";
		bike.AddComponent<Rigidbody>();
		// Locally the box spans y -0.5 to 1.0, x -0.5 to 0.5 and z -1 to 1.
		Box(bike, new Vector3(0, 0.25f, 0), new Vector3(1, 1.5f, 2));
		// The finished clone is enabled inside Instantiate itself, so both scripts get Awake and
		// OnEnable before the caller can remove either one.
		Gamecontrol player = bike.AddComponent<Gamecontrol>();
		AIcontrol rider = bike.AddComponent<AIcontrol>();
		GameObject chasis = Make("Chasis", bike);
		GameObject body = Make("Body", chasis);
		body.AddComponent<MeshRenderer>();
		GameObject handle = Make("Handle", body);
		GameObject handlebars = Make("Handlebars", chasis);
		GameObject wheel = Make("Rearwheel", chasis);
		GameObject hands = Make("Hands", body, false);
		Animator riderpose = Make("Rider", body).AddComponent<Animator>();
		GameObject fpsview = Make("Fpsview", bike);
		fpsview.transform.localPosition = new Vector3(0, 1.9f, 0);
		GameObject nitro = Make("Nitro", bike);
		GameObject shield = Make("Shield", bike, false);
		Light headlight = Make("Headlight", bike).AddComponent<Light>();
		GameObject sounds = Make("Sounds", bike);
		// Four sources share the "Sounds" object. Only the first two get clips, and only the
		// engine sound at index 0 loops; the crash and voice sources start with no clip.
		AudioSource[] sources = new AudioSource[4];
		for (int i = 0; i < 4; i++) sources[i] = sounds.AddComponent<AudioSource>();
		sources[0].clip = new AudioClip();
		sources[0].loop = true;
		sources[1].clip = new AudioClip();
		GameObject[] effects = new GameObject[3];
		// Three hidden coin-effect objects, each with a 1-second Timedelay, shared by both scripts
		// through the same array.
		for (int i = 0; i < 3; i++) effects[i] = Hiding("Coineffect", bike, 1);
		Followcam shadow = Make("Shadow", bike).AddComponent<Followcam>();
		shadow.Playeobj = bike;
		shadow.Distance = 1.5f;

		player._Controltype = Gamecontrol.Controltype.Mobile;
		player.Showhandle = true;
		player.Fpsviewpos = new Vector3(0, 0, 0.3f);
		player.Bikebody = body.GetComponent<MeshRenderer>();
		player.Allbikematerials = new[] { new Material() };
		rider._Controltype = AIcontrol.Controltype.Mobile;
		// The three ray origins sit 1.2 ahead at a height of 0.5: one centred, one 1 unit left and
		// one 1 unit right.
		rider.RaycastForward = Make("Rayforward", bike);
		rider.RaycastForward.transform.localPosition = new Vector3(0, 0.5f, 1.2f);
		rider.RaycastLeft = Make("Rayleft", bike);
		rider.RaycastLeft.transform.localPosition = new Vector3(-1, 0.5f, 1.2f);
		rider.RaycastRight = Make("Rayright", bike);
		rider.RaycastRight.transform.localPosition = new Vector3(1, 0.5f, 1.2f);
		// From here both scripts get the same parts, so whichever one survives is fully wired.
		// Bikemainbody and Bikehandleobj go to the player script only, while the ray origins go to
		// the rider only.
		player.Playeranim = rider.Playeranim = riderpose;
		player.Coineffect = rider.Coineffect = effects;
		player.Nitroeffect = rider.Nitroeffect = nitro;
		player.Bikesound = rider.Bikesound = sources[0];
		player.Nitrosound = rider.Nitrosound = sources[1];
		player.Crashsound = rider.Crashsound = sources[2];
		player.Playervoicesource = rider.Playervoicesource = sources[3];
		player.Crashsounds = rider.Crashsounds = Clips(3);
		player.Playervoiceclips = rider.Playervoiceclips = Clips(11);
		player.Fpsviewobj = rider.Fpsviewobj = fpsview;
		player.Playerobj = rider.Playerobj = riderpose.gameObject;
		player.Playerhands = rider.Playerhands = hands;
		player.Chasisobj = rider.Chasisobj = chasis;
		player.Shieldobj = rider.Shieldobj = shield;
		player.Bikemainbody = body;
		player.Bikehandleobj = handlebars;
		player.Rearwheel = rider.Rearwheel = wheel.transform;
		player.Bikebodyobj = rider.Bikebodyobj = body.transform;
		player.Handleobject = rider.Handleobject = handle.transform;
		player.Sportlightobj = rider.Sportlightobj = headlight;
		return bike;
	}

	// Vehicles 9 to 11 are heavy; the overtake trigger's name tells.
	static GameObject Vehicle(int number)
	{
		GameObject vehicle = Make("Vehicle");
		// The car is the first child of the outer object, which matches where MovingAICar expects
		// to sit. The Rigidbody goes on the car, not on the outer object.
		GameObject car = Make("Car", vehicle);
		car.tag = "AI";
		car.AddComponent<Rigidbody>();
		// The box is 4 long, or 8 for vehicles numbered above 8. For example, Vehicle9 gets 8.
		Box(car, new Vector3(0, 0.1f, 0), new Vector3(2, 1.8f, number > 8 ? 8 : 4));
		GameObject body = Make("Body", car);
		// MovingAICar.Awake records this layer, and OnEnable puts it back each time the pool
		// reuses the car.
		body.layer = 8;
		GameObject score = Make(number > 8 ? "Heavy Scoretrigger" : "Scoretrigger", car);
		score.tag = "Scoretrigger";
		// Layer 2 is skipped by Physics.Raycast here, so the rider's rays pass through this wide
		// trigger.
		score.layer = 2;
		// The trigger spans x -15 to 15 and is 1 deep through the car's middle, so a bike passing
		// on either side crosses it. It shares the car's Rigidbody, so it never reports against
		// the car's own box, and its trigger messages also reach MovingAICar.
		Box(score, new Vector3(0, 0.1f, 0), new Vector3(30, 1.8f, 1), true);
		MovingAICar driver = car.AddComponent<MovingAICar>();
		driver.Bodyobj = body;
		driver.Scoretriggerobj = score;
		// Vehicle1 drives at 13 and Vehicle11 at 23, replacing the class default of 20.
		driver.Speed = 12 + number;
		return vehicle;
	}

	static GameObject Coinrow()
	{
		GameObject row = Make("Coinset");
		Coinset coins = row.AddComponent<Coinset>();
		// The coins have no Rigidbody of their own, so their triggers belong to the row's body.
		// Contact messages go to both the coin and the row, and coins of one row never report
		// against each other.
		coins._Coinsetrigidbody = row.AddComponent<Rigidbody>();
		coins.Allcoins = new GameObject[5];
		coins.Allanimators = new Animator[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject coin = Make("Coin", row);
			coin.tag = "Coin";
			// The coins sit at z 0, 5, 10, 15 and 20, so one row spans 20 units.
			coin.transform.localPosition = new Vector3(0, 0.75f, i * 5);
			Box(coin, Vector3.zero, Vector3.one, true);
			coin.AddComponent<RotateScript>();
			coins.Allanimators[i] = coin.AddComponent<Animator>();
			coins.Allcoins[i] = coin;
		}
		return row;
	}

	static GameObject Booster()
	{
		GameObject booster = Make("Booster");
		booster.tag = "Booster";
		Box(booster, Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f), true);
		// Checkbooster gets the booster's own Rigidbody, which is added on this same line.
		booster.AddComponent<Checkbooster>()._Currentboosterrigidbody = booster.AddComponent<Rigidbody>();
		booster.AddComponent<RotateScript>();
		return booster;
	}

	static GameObject Checkpoint(string tag)
	{
		GameObject checkpoint = Make("Checkpoint");
		checkpoint.tag = tag;
		// A gate 30 wide and 2 deep, from y 0 to 2, with no Rigidbody. Contact is reported only
		// against colliders that have one, such as the bike.
		Box(checkpoint, new Vector3(0, 1, 0), new Vector3(30, 2, 2), true);
		return checkpoint;
	}
}
