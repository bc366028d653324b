// The game's start, doing the engine's part: it registers a builder for each of the three scenes, loads scene 0,
// runs frames (50 a second) and reads commands, one a line, from standard input until it ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boot builds scene 0, and Run turns each text command into input, frames or a reflective call on
/// the live scripts.
/// </summary>
public static class Game {
	static void Main () {
		Boot ();
		string line;
		// quit is checked before each read, so a command that quits ends the loop at once. End of
		// input ends it too.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				// Reflective calls wrap a script's exception in TargetInvocationException, so the
				// inner message is shown. An error ends only that command.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}
	public static void Boot () {
		Engine.Reset ();
		// The indexes are the scene numbers: 0 is the menu, 1 play and 2 the shop. They must be
		// set before Load calls scenes[0].
		Engine.scenes = new Action[] { Menu, Play, Shop };
		Engine.Load (0);
	}
	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// "click Menu.BtPlay" gives ["Menu", "BtPlay"]. A one-word command gives null.
		string[] member = words.Length > 1 ? words[1].Split ('.') : null;
		switch (words.FirstOrDefault ()) {
		case "click":
			// The type is found by bare name in the game's assembly. An unknown name gives null,
			// and the next line throws.
			Type type = typeof (GM).Assembly.GetType (member[0]);
			// Takes the first object, in creation order, that holds such a component, whether
			// active or not. If there is none, First throws.
			Component live = Engine.objects.Select (g => g.GetComponent (type)).First (c => c != null);
			// A third word becomes the single int argument, as in "click controlbow1.CallArrowID
			// 3".
			type.GetMethod (member[1]).Invoke (live, words.Length > 2 ? new object[] { int.Parse (words[2]) } : null);
			break;
		case "press":
			// Pressing while already held only moves the pointer, so "press 400 300" then "press
			// 400 0" is one drag with a single button-down.
			Input.mousePosition = new Vector3 (float.Parse (words[1], CultureInfo.InvariantCulture), float.Parse (words[2], CultureInfo.InvariantCulture), 0);
			Input.held = true;
			break;
		case "release":
			Input.held = false;
			break;
		case "wait":
			// Seconds become 0.02 s frames, rounded: "wait 0.1" runs 5 frames and "wait 1.5" runs
			// 75. Quitting stops the loop early.
			for (int i = (int)Math.Round (double.Parse (words[1], CultureInfo.InvariantCulture) * 50); i > 0 && !Engine.quit; i--)
				Engine.Frame (0.02f);
			break;
		case "hit":
			GameObject target = Engine.objects.First (g => g.name == words[1] && g.activeSelf);
			// "hit Duck Arrow" makes a temporary object named and tagged Arrow, the tag the pool's
			// arrow prefabs carry. It is destroyed right after the message.
			GameObject other = new GameObject (words[2]) { tag = words[2] };
			// Calls OnCollisionEnter on every script of the target, with one contact at the
			// target's own position.
			target.SendMessage ("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = target.transform.position } } });
			UnityEngine.Object.Destroy (other);
			break;
		case "load":
			Engine.Load (int.Parse (words[1]));
			break;
		case "set":
			FieldInfo field = typeof (GM).Assembly.GetType (member[0]).GetField (member[1]);
			// SetValue is given a null target, so only static fields can be set. "set GM.level 11"
			// converts the text to the int 11.
			field.SetValue (null, Convert.ChangeType (words[2], field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "show":
			Console.WriteLine ("scene " + Application.loadedLevel);
			foreach (GameObject g in Engine.objects.Where (g => g.activeSelf))
				Console.WriteLine ($"  {g.name} {g.transform.position} rotation {g.transform.localEulerAngles} scale {g.transform.localScale} {g.GetComponent<Text> ()?.text?.Replace ('\n', ' ')}{g.GetComponent<Slider> ()?.value}");
			break;
		default:
			Console.WriteLine ("commands: click Type.Method [n], press x y, release, wait s, hit name tag, load n, set Type.field value, show");
			break;
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so the coordinates are relative to it. UpperLimb1 at
	/// (0, 1) under the bow at (-8, -2) ends at world (-8, -1).
	/// </summary>
	static GameObject Make (string name, float x, float y, float z = 0, Transform parent = null) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}
	static T UI<T> (string name, float x = 0, float y = 0) where T : Component {
		GameObject g = new GameObject (name);
		g.AddComponent<RectTransform> ().localPosition = new Vector3 (x, y, 0);
		return g.AddComponent<T> ();
	}
	// Every scene holds the Sound object, with a placeholder clip named for each of its fields.
	static void MakeSound () {
		GameObject g = new GameObject ("Sound");
		AudioSource source = g.AddComponent<AudioSource> ();
		Sound sound = g.AddComponent<Sound> ();
		// Builders set fields after AddComponent has already run the script's Awake, so those
		// fields are ready only from Start on.
		sound.AuSo = source;
		// Music clips last 30 s and the others 1 s; this is how long isPlaying stays true after
		// Play.
		foreach (FieldInfo f in typeof (Sound).GetFields ().Where (f => f.FieldType == typeof (AudioClip)))
			f.SetValue (sound, new AudioClip { name = f.Name, length = f.Name is "AMenu" or "APlay" or "AShop" ? 30 : 1 });
	}

	public static void Menu () {
		MakeSound ();
		Make ("HighScoreManager", 0, 0).AddComponent<HighScoreManager> ();
		Make ("UMPlugin", 0, 0).AddComponent<UMPlugin> ();
		Menu menu = Make ("Menu", 0, 0).AddComponent<Menu> ();
		menu.MainCanvas = UI<Canvas> ("Canvas");
		menu.slider = UI<Slider> ("Slider", 0, -200);
		menu.textLoading = UI<Text> ("LoadingText", 0, -170);
		menu.ImHelp = UI<Image> ("Help");
		menu.ImHighscore = UI<Image> ("HighScore");
		menu.ImLoadLevel = UI<Image> ("LoadLevel");
		menu.ImLoading = UI<RawImage> ("Loading");
		menu.TextName = UI<Text> ("Names", -100, 0);
		menu.TextScore = UI<Text> ("Scores", 100, 0);
	}

	public static void Play () {
		MakeSound ();
		ObjectPool pool = Make ("Pool", 0, 0).AddComponent<ObjectPool> ();
		string[] arrows = { "Arrow0", "Arrow1", "Arrow2", "Arrow3", "Arrow4" };
		string[] fliers = { "SpawnCondor", "SpawnEagle", "SpawnBlackBird", "SpawnDuckFly2", "SpawnBlueBird", "SpawnBlackBird2", "SpawnDuckFly",
			"SpawnAnifossil", "SpawnBat0", "SpawnBat1", "SpawnAllFly" };
		string[] monsters = { "SpawnDino0", "SpawnDino1", "SpawnDino2", "SpawnDog", "SpawnLion", "SpawnRhinos", "SpawnWolf", "SpawnJaguar", "SpawnAllMonster" };
		// Placeholder prefabs, inactive as prefabs are: the arrows first, 120 of each, then 8 of each other name.
		pool.objectPrefabs = arrows.Select (n => ("Arrow", n)).Concat (fliers.Select (n => ("Bird", n))).Concat (monsters.Select (n => ("Monster", n)))
			.Concat (new[] { ("Untagged", "UI01"), ("Untagged", "exp01") }).Select (p => {
				// Each prefab is named for its spawn key and tagged with its group. Only the arrow
				// prefabs get a Rigidbody.
				GameObject prefab = new GameObject (p.Item2) { tag = p.Item1 };
				if (p.Item1 == "Arrow") prefab.AddComponent<Rigidbody> ();
				prefab.SetActive (false);
				return prefab;
			}).ToArray ();
		pool.amountToBuffer = arrows.Select (n => 120).ToArray ();
		pool.defaultBufferAmount = 8;

		LevelControl level = Make ("LevelControl", 0, 0).AddComponent<LevelControl> ();
		level.spwBird = Make ("BirdSpawnPoint", 8, 4).transform;
		level.spwMonster = Make ("MonsterSpawnPoint", 8, -4).transform;

		controlbow1 bow = Make ("Bow", -8, -2).AddComponent<controlbow1> ();
		// The limbs are children of the bow, so turning them bends it in place. The tests read
		// elBow[1] and elBow1[1].
		bow.elBow = new[] { Make ("UpperLimb0", 0, 0.5f, 0, bow.transform).transform, Make ("UpperLimb1", 0, 1, 0, bow.transform).transform };
		bow.elBow1 = new[] { Make ("LowerLimb0", 0, -0.5f, 0, bow.transform).transform, Make ("LowerLimb1", 0, -1, 0, bow.transform).transform };
		bow.String = Make ("String", 0, 0, 0, bow.transform).transform;
		bow.String.gameObject.AddComponent<Drag> ();
		bow.stArrow = arrows;
		bow.TextslArrow = UI<Text> ("ArrowCount", 300, 250);

		MyDuck duck = Make ("Duck", 0, -4, 10).AddComponent<MyDuck> ();
		duck.rigid = duck.gameObject.AddComponent<Rigidbody> ();
		// The duck is kinematic, so the engine's gravity leaves it to its script. Its limits share
		// its y and z.
		duck.rigid.isKinematic = true;
		duck.HealthBar = Make ("HealthBar", 0, 1, 0, duck.transform).transform;
		duck.LimDuckL = Make ("DuckLimitL", -5, -4, 10).transform;
		duck.LimDuckR = Make ("DuckLimitR", 5, -4, 10).transform;

		GameObject block = Make ("Obstacle", 3, 0);
		block.tag = "obstacle";
		Obstacle obstacle = block.AddComponent<Obstacle> ();
		obstacle.rigid = block.AddComponent<Rigidbody> ();
		obstacle.rigid.isKinematic = true;

		Spawn spawn = Make ("Spawn", 0, 5).AddComponent<Spawn> ();
		spawn.kind = new[] { "SpawnCondor", "SpawnEagle" };
		// Chained assignment: minX and maxX both become 3, and minY and maxY both become 1.
		spawn.minX = spawn.maxX = 3;
		spawn.minY = spawn.maxY = 1;
	}

	public static void Shop () {
		MakeSound ();
		Shop shop = Make ("Shop", 0, 0).AddComponent<Shop> ();
		shop.textNextLV = UI<Text> ("NextLevel", 0, 200);
		shop.textArrow = UI<Text> ("Arrows", -200, 0);
		shop.textScore = UI<Text> ("Score", 0, 150);
		shop.textMoney = UI<Text> ("Money", 300, 250);
		shop.textAddMoney = UI<Text> ("AddMoney", 0, 0);
		shop.ImEffectArrow = UI<Image> ("EffectArrow", 0, -100);
		shop.ImArr = UI<Image> ("ArrowTarget", -200, 0).transform as RectTransform;
		shop.UI01 = UI<Image> ("UI01").gameObject;
		shop.UI02 = UI<Image> ("UI02").gameObject;
		shop.ImLoading = UI<Image> ("Loading");
		shop.slider = UI<Slider> ("Slider", 0, -200);
		shop.textLoading = UI<Text> ("LoadingText", 0, -170);
	}
}
