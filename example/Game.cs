// Does the Unity engine's part for the game's scripts: builds the scene in code, then passes on
// taps and sound and runs the frames, one command a line.
using System;
using UnityEngine;

/// <summary>
/// Static host: Build makes the scene from scratch and Command drives it, so the tests can call
/// both directly instead of going through Main.
/// </summary>
public static class Game {
	/// <summary>
	/// Each frame advances game time by a thirtieth of a second; Run turns seconds into frames with
	/// this, so wait 1 runs 30 frames.
	/// </summary>
	public const float FrameLength = 1 / 30f;

	/// <summary>
	/// The first argument, if given, must be a RuntimePlatform name such as Android, or Enum.Parse
	/// throws; standard input is then read line by line until it ends.
	/// </summary>
	public static void Main(string[] args) {
		Build(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.OSXEditor);
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Build(RuntimePlatform platform) {
		// Reset empties the scene, zeroes time and puts the platform back to its default, so the
		// platform is assigned only after it; a second Build therefore starts at time 0 with
		// nothing left over.
		Engine.Reset();
		Application.platform = platform;
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();

		GameObject skoonie = Target("Skoonie", true);
		skoonie.AddComponent<AudioSource>();
		GameObject helpButton = Target("HelpButton", false);
		GameObject helpPanel = Target("HelpPanel", true);
		GameObject gas = new GameObject("FartGas");
		gas.AddComponent<ParticleEmitter>();

		// AdmobDisabler and LinkOpener sit on the camera object, and the engine updates them like
		// any behaviour on an active object.
		AdmobDisabler admob = camera.AddComponent<AdmobDisabler>();
		admob.admobIOStarget = new GameObject("AdmobIOS");
		admob.admobANDROIDtarget = new GameObject("AdmobAndroid");

		HelpInTrigger helpIn = helpButton.AddComponent<HelpInTrigger>();
		helpIn.helpTarget = helpButton.transform;
		helpIn.helpPanel = helpPanel;
		HelpOutTrigger helpOut = helpPanel.AddComponent<HelpOutTrigger>();
		helpOut.helpTarget = helpPanel.transform;
		helpOut.helpPanel = helpPanel;

		LinkOpener links = camera.AddComponent<LinkOpener>();
		links.linkTargetFULLTBE = Target("LinkFull", false).transform;
		links.linkTargetFULLTBEAR = Target("LinkFullAndroid", false).transform;
		links.linkTargetZOO = Target("LinkZoo", false).transform;
		links.linkTargetTORDAREL = Target("LinkStudio", false).transform;

		touchSKOONIE pet = skoonie.AddComponent<touchSKOONIE>();
		pet.skoonieTarget = skoonie;
		pet.skoonieHeadTarget = Target("SkoonieHead", false);
		pet.eatingPumpkinTarget = new GameObject("EatingPumpkin");
		pet.kissTarget = Target("Kiss", true).transform;
		pet.fartTarget = Target("Fart", true).transform;
		pet.burpTarget = Target("Burp", true).transform;
		pet.recordTarget = Target("Record", true).transform;
		pet.playTarget = Target("Play", true).transform;
		pet.playRecordingTarget = Target("PlayRecording", false).transform;
		pet.fartGas = gas;
		pet.idleAnims = new[] { "sittingIdle", "sadIdle" };
		pet.funAnims = new[] { "laugh", "jump" };
		pet.funAudio = Clips("giggle", "woohoo");
		pet.funHeadAnims = new[] { "headScratch", "headShake" };
		pet.funHeadAudio = Clips("purr", "hum");
		pet.kissAnims = new[] { "kiss", "munch" };
		pet.kissAudioName = new[] { "smack", "crunch" };
		// The kiss, fart and burp clips are built from their name arrays, so each clip's name
		// matches the name entry at the same index.
		pet.kissAudio = Clips(pet.kissAudioName);
		pet.fartAnims = new[] { "fart", "fartWiggle" };
		pet.fartAudioName = new[] { "toot", "pfft" };
		pet.fartAudio = Clips(pet.fartAudioName);
		pet.burpAnims = new[] { "burp", "bigBurp" };
		pet.burpAudioName = new[] { "urp", "buuurp" };
		pet.burpAudio = Clips(pet.burpAudioName);
		pet.cryAnims = new[] { "cry" };
		// Cry and yawn take a single clip, the only element of a one-element array.
		pet.cryAudio = Clips("sob")[0];
		pet.yawnAudio = Clips("yawn")[0];
	}

	// An object that a tap can hit, side by side with the others; with an Animation where one is asked for.
	static GameObject Target(string name, bool animated) {
		GameObject target = new GameObject(name);
		// The Count already includes this new object, so the camera is object 1 and Skoonie, made
		// second, lands at x 4; untappable objects also take a slot, so targets are always at
		// least 2 apart.
		target.transform.position = new Vector3(Engine.objects.Count * 2, 0, 0);
		target.AddComponent<BoxCollider>();
		if (animated) target.AddComponent<Animation>();
		return target;
	}

	// Blank placeholders for the missing art: a second of silence each.
	static AudioClip[] Clips(params string[] names) {
		// Each clip is 8000 mono samples at 8000 Hz, which is why the tests see 1.00 s; the name
		// given is the one AudioSource.Play prints.
		return Array.ConvertAll(names, name => AudioClip.Create(name, 8000, 1, 8000, false));
	}

	public static void Command(string line) {
		// Extra spaces are dropped, so a blank line gives no words and prints nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float number;
		if (words.Length == 2 && words[0] == "tap") {
			// Only objects with a BoxCollider can be tapped, and the first one with a matching
			// name wins.
			GameObject target = Engine.objects.Find(candidate => candidate.name == words[1] && candidate.GetComponent<BoxCollider>() != null);
			if (target == null) {
				Console.WriteLine("No object to tap is called " + words[1]);
				return;
			}
			// The stub camera casts straight along z through this x and y, and boxes are one unit
			// wide with at least 2 between centres, so the ray hits only this object.
			Input.mousePosition = target.transform.position;
			// The button is down for exactly one frame and then released, so a script sees one
			// press per tap.
			Input.pressed = true;
			Engine.Frame(FrameLength);
			Input.pressed = false;
		}
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out number))
			Run(number);
		else if (words.Length == 3 && words[0] == "say" && float.TryParse(words[1], out number) && float.TryParse(words[2], out float seconds)) {
			// The tone lasts this many seconds of game time, and the frames cover the same span,
			// so the microphone has recorded it before the next command.
			Microphone.Hear(number, seconds);
			Run(seconds);
		}
		else if (words.Length > 0)
			Console.WriteLine("Unknown command: " + line + " (tap NAME, wait SECONDS, say LEVEL SECONDS)");
	}

	static void Run(float seconds) {
		// Seconds round to whole frames: wait 0.5 gives 15 frames, and anything under a sixtieth
		// of a second gives none.
		for (int frame = (int)Math.Round(seconds / FrameLength); frame > 0; frame--)
			Engine.Frame(FrameLength);
	}
}
