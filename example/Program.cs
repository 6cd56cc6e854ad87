// Plays the engine's part for one level: builds in code the scene that the scripts look up or are
// wired to (the scene file is not written), then runs frames and turns commands read from standard
// input into taps, drags on the steering wheel and trigger events, printing what a player would see.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static VehicleUI ui;
	public static VehicleController car;
	public static rotateSteer steer;
	public static AdmobMIRETRA ad;
	public static GameObject backCam;
	public static GameObject frontCam;

	static void Main(string[] args) {
		Console.WriteLine(Load(args.Length > 0 ? int.Parse(args[0]) : 1));
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>
	/// Loads the level's scene on a cleared world, as the engine would, and runs its first frame.
	/// </summary>
	public static string Load(int level) {
		GameConstant.levelNo = level;
		Engine.Clear();
		GameObject vehicle = Make("vehicle");
		vehicle.AddComponent<Rigidbody>();
		car = vehicle.AddComponent<VehicleController>();
		car.wheels = new[] { "wl1", "wl2", "wl3", "wl4" }.Select(name => Add<WheelCollider>(name, vehicle)).ToArray();
		backCam = Make("backCam", vehicle);
		frontCam = Make("frontCam", vehicle);

		ui = Add<VehicleUI>("hud");
		ui.currentvehicle = vehicle;
		ui.playBtn = Make("playBtn", null, false);
		ui.pauseBtn = Make("pauseBtn");
		ui.pauseCollider = Make("pauseCollider", null, false);
		ui.camChangeBtn = Make("cameraBtn");
		ui.gearBtn = Make("garebase");
		ui.front = Make("front", ui.gearBtn);
		ui.backBtn = Make("backBtn", ui.gearBtn, false);
		ui.leftPivat = Make("leftPivot").transform;
		ui.leftPivat.localPosition = new Vector3(-600, -350, 0);
		ui.rightPivat = Make("rightPivot").transform;
		ui.rightPivat.localPosition = new Vector3(500, -350, 0);
		ui.timerTxt = Add<UILabel>("timer").gameObject;
		ui.lvlTxt = Add<UILabel>("levelLabel");
		ui.topmoreGameBtn = Make("moregame");
		ui.sndOnBtn = Make("sndOn");
		ui.sndOffBtn = Make("sndOff");
		ui.music = Add<AudioSource>("music").gameObject;
		ui.soundAcc = Add<AudioSource>("soundAcc").gameObject;
		ui.breaksnd = Add<AudioSource>("breaksnd").gameObject;
		ui.engineSnd = Add<AudioSource>("engineSnd").gameObject;
		ui.crashSnd = Add<AudioSource>("crashSnd").gameObject;
		ui.timeOutSnd = Add<AudioSource>("timeOutSnd").gameObject;
		ui.levelUpSnd = Add<AudioSource>("levelUpSnd").gameObject;
		ui.gameFinishSnd = Add<AudioSource>("gameFinishSnd").gameObject;

		// The end-of-level panel holds the screens and their buttons.
		ui.scrPanel = Make("panel", null, false);
		ui.winnerScr = Make("winnerScr", ui.scrPanel, false);
		ui.timeOutScr = Make("timeOutScr", ui.scrPanel, false);
		ui.crashScr = Make("crashScr", ui.scrPanel, false);
		ui.popUpLvlTxt = Add<UILabel>("popUpLevelLabel", ui.winnerScr);
		ui.NextLvlBtn = Make("nextBtn", ui.scrPanel, false);
		ui.tryAgainBtn = Make("tryAgain", ui.scrPanel);
		ui.homeBtn = Make("mainMenu", ui.scrPanel);
		ui.moreGameBtn = Make("moregame", ui.scrPanel);
		ui.closeBtn = Make("close", ui.scrPanel);
		ui.loading = Make("loading", null, false);

		ui.obsArr = Enumerable.Range(1, 9).Select(i => Make("obstacles" + i, null, false)).ToArray();
		for (int i = 0; i < ui.obsArr.Length; i++) {
			Add<ParkTrigger>("park", ui.obsArr[i]).transform.localPosition = new Vector3(10 * (i + 1), 0, 20);
		}
		ui.arrowObj = Add<ArrowDirection>("arrow", vehicle);
		ui.arrowObj.transform.localPosition = new Vector3(0, 2, 0);

		steer = Add<rotateSteer>("steeringWheel");
		steer.transform.localPosition = new Vector3(100, 100, 0);
		steer.camera = Add<Camera>("hudCamera");
		steer.vhCont = car;
		ad = Add<AdmobMIRETRA>("AdmobMIRETRAObject");
		Engine.Frame(1 / 30f);
		return Status();
	}

	/// <summary>
	/// Carries out one command; all but wait then run one frame. Returns what the player sees.
	/// </summary>
	public static string Run(string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : string.Empty) {
		case "wait":
			for (int frames = Mathf.RoundToInt(float.Parse(words[1]) * 30); frames > 0; frames--) {
				Engine.Frame(1 / 30f);
			}
			return Status();
		case "click":
			GameObject tapped = GameObject.Find(words[1]);
			if (tapped == null) {
				return "no active object named " + words[1];
			}
			tapped.SendMessage("OnClick");
			break;
		case "press":
		case "drag":
			Vector2 touch = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			Vector2 delta = new Vector2(touch.x - UICamera.lastTouchPosition.x, touch.y - UICamera.lastTouchPosition.y);
			UICamera.lastTouchPosition = touch;
			steer.gameObject.SendMessage(words[0] == "press" ? "OnPress" : "OnDrag", words[0] == "press" ? (object)true : delta);
			break;
		case "release":
			steer.gameObject.SendMessage("OnPress", false);
			break;
		case "enter":
		case "exit":
			GameObject park = GameObject.Find("park");
			foreach (WheelCollider wheel in car.wheels.Where(w => words.Contains(w.name))) {
				park.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", wheel);
			}
			break;
		case "background":
		case "resume":
			Engine.ApplicationPause(words[0] == "background");
			break;
		default:
			return "commands: wait S, click NAME, press X Y, drag X Y, release, enter W..., exit W..., background, resume";
		}
		Engine.Frame(1 / 30f);
		return Status();
	}

	static string Status() {
		GameObject[] shown = { ui.playBtn, ui.pauseBtn, ui.pauseCollider, ui.front, ui.backBtn, ui.sndOnBtn, ui.sndOffBtn, ui.scrPanel, ui.winnerScr, ui.timeOutScr, ui.NextLvlBtn, ui.tryAgainBtn };
		WheelCollider wheel = car.wheels[0];
		return "timer " + ui.timerTxt.GetComponent<UILabel>().text + " | " + ui.lvlTxt.text
			+ " | shown " + string.Join(" ", shown.Where(o => o.activeInHierarchy).Select(o => o.name))
			+ " | camera " + (frontCam.activeSelf ? "front" : "back") + " | gear " + GameConstant.moveDic
			+ " | timeScale " + Time.timeScale + " | volume " + AudioListener.volume
			+ " | steer " + wheel.steerAngle + " motor " + wheel.motorTorque + " brake " + wheel.brakeTorque
			+ " | banner " + (ad.shown ? "shown" : "hidden")
			+ " | saved level " + PlayerPrefs.GetInt("level") + " starData " + PlayerPrefs.GetString("starData");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.SetActive(active);
		return made;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() {
		return Make(name, parent).AddComponent<T>();
	}
}
