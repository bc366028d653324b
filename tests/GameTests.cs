/*
 * Plays the game through the same text commands the console takes, and each test boots a fresh run
 * in the constructor. Results are read from script fields, GM's statics, Engine.objects and the
 * captured console lines that sounds and ads write. Play and Draw stand in for leaving the menu
 * and pulling the bow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so these run one at a time, each from a new start.
public class GameTests {
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		Console.SetOut (output);
		// Engine.Reset leaves GM alone, so the flags a previous test set are cleared here before
		// Boot.
		GM.isGameOver = GM.isWinLevel = false;
		Game.Boot ();
	}
	static void Run (params string[] lines) {
		foreach (string line in lines) Game.Run (line);
	}
	// Opens the play scene as the menu leaves it, with this many arrows.
	static void Play (int arrows = 120) {
		GM.level = 1;
		controlbow1.slArrow = arrows;
		// Five frames, so the new scene's Start methods have run.
		Run ("load 1", "wait 0.1");
	}
	/// <summary>
	/// Pulls from y 300 to toY on a 600-high screen: Draw(0) gives Drag a length of 0.5, and
	/// Draw(250) about 0.083. The button stays held until a release.
	/// </summary>
	static void Draw (int toY) => Run ("press 400 300", "wait 0.1", "press 400 " + toY, "wait 0.1");
	static GameObject Live (string name) => Engine.objects.FirstOrDefault (g => g.name == name && g.activeSelf);
	static IEnumerable<GameObject> LiveNamed (params string[] names) => Engine.objects.Where (g => g.activeSelf && names.Contains (g.name));
	static T Find<T> () where T : Component => Engine.objects.Select (g => g.GetComponent<T> ()).First (c => c != null);
	/// <summary>
	/// Console lines that start with "sound ", with the prefix and line ends trimmed.
	/// </summary>
	string[] Sounds () => output.ToString ().Split ('\n').Where (l => l.StartsWith ("sound ")).Select (l => l.Substring (6).Trim ()).ToArray ();
	/// <summary>
	/// Active objects within 0.01 of the point, not counting the point's own object, in creation
	/// order.
	/// </summary>
	static string At (Transform point) => string.Join (" ", Engine.objects.Where (g => g.activeSelf && g != point.gameObject && Vector3.Distance (g.transform.position, point.position) < 0.01f).Select (g => g.name));

	[Fact]
	public void MenuButtonsShowTheirPanelOnly () {
		Run ("wait 0.1");
		Menu menu = Find<Menu> ();
		foreach ((string button, UnityEngine.UI.Image panel) in new[] { ("BtHelp", menu.ImHelp), ("BtHighscore", menu.ImHighscore), ("BtLoadLV", menu.ImLoadLevel) }) {
			Run ("click Menu." + button);
			// After each click, the clicked button's panel is the only one active.
			Assert.Equal (new[] { panel }, new[] { menu.ImHelp, menu.ImHighscore, menu.ImLoadLevel }.Where (p => p.gameObject.activeSelf));
		}
	}

	[Fact]
	public void PlayResetsTheGameAndLoadsLevelOneBehindTheLoadingBar () {
		GM.level = 7;
		GM.money = 9;
		GM.score = 5;
		controlbow1.slArrow = 3;
		Run ("wait 0.1");
		Assert.Equal ((1, 0, 0, 120), (GM.level, GM.money, GM.score, controlbow1.slArrow));
		UnityEngine.UI.Slider bar = Find<Menu> ().slider;
		Run ("click Menu.BtPlay", "wait 1");
		Assert.Equal (0, Application.loadedLevel);
		// One second into the load the menu is still up with a partial bar. By 2.5 s, scene 1 is
		// open and the bar reads 100.
		Assert.InRange (bar.value, 1, 99);
		Run ("wait 1.5");
		Assert.Equal ((100f, 1), (bar.value, Application.loadedLevel));
	}

	[Fact]
	public void ExitEndsTheRun () {
		Run ("wait 0.1", "click Menu.BtExit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void HighScoresShowTheTenBestHighestFirstInTwoColumns () {
		// Integer halves give p1 to p12 the scores 0, 1, 1, 2, 2 and so on up to 6. Equal scores
		// keep save order, so p10 leads p11, and p3 and p1 fall outside the ten.
		for (int i = 1; i <= 12; i++) HighScoreManager.instance.SaveHighScore ("p" + i, i / 2);
		Run ("wait 0.1", "click Menu.BtHighscore");
		Menu menu = Find<Menu> ();
		Assert.Equal ("p12 p10 p11 p8 p9 p6 p7 p4 p5 p2 ", menu.TextName.text.Replace ('\n', ' '));
		Assert.Equal ("6 5 5 4 4 3 3 2 2 1 ", menu.TextScore.text.Replace ('\n', ' '));
	}

	[Fact]
	public void DragBendsTheBowAndReleaseShootsTheArrowAwayFromIt () {
		Play ();
		controlbow1 bow = Find<controlbow1> ();
		GameObject arrow = Live ("Arrow0");
		Draw (0);
		// Upper and lower limbs turn by the same small angle in opposite directions; 358.95 is
		// -1.05 read in 0 to 360.
		Assert.Equal (358.95f, bow.elBow[1].localEulerAngles.y, 2);
		Assert.Equal (1.05f, bow.elBow1[1].localEulerAngles.y, 2);
		float y = arrow.transform.position.y;
		Run ("release", "wait 1.2");
		Assert.True (arrow.transform.position.y > y + 2);
		Assert.Equal (119, controlbow1.slArrow);
		// No drawing while the next kind waits its 1.5 s.
		Draw (0);
		Assert.Equal (0, bow.elBow[1].localEulerAngles.y);
		Assert.Null (Live ("Arrow1"));
		Run ("release", "wait 0.2");
		Assert.NotNull (Live ("Arrow1"));
		// A short pull of about 0.083 shoots nothing: the count stays 119.
		Draw (250);
		Run ("release", "wait 0.1");
		Assert.Equal (119, controlbow1.slArrow);
		Run ("click controlbow1.CallArrowID 3");
		Assert.Equal (3, controlbow1.KindArrow);
		Assert.NotNull (Live ("Arrow3"));
	}

	[Fact]
	public void ShootingTheLastArrowEndsTheGameWithOneSound () {
		// With two arrows, the game ends only when the count reaches 0, and the game-over sound
		// plays once.
		Play (2);
		Draw (0);
		Run ("release", "wait 2");
		Assert.Equal (1, controlbow1.slArrow);
		Assert.False (GM.isGameOver);
		Draw (0);
		Run ("release", "wait 2");
		Assert.Equal (0, controlbow1.slArrow);
		Assert.True (GM.isGameOver);
		Assert.Single (Sounds (), "AGameOver");
	}

	[Fact]
	public void TheWaveIsReadAndReleasedThreeSecondsAfterTheSceneOpens () {
		Play ();
		LevelControl level = Find<LevelControl> ();
		Run ("wait 2.8");
		Assert.Equal ("", At (level.spwBird));
		Run ("wait 0.2");
		Assert.Equal ("SpawnCondor SpawnCondor SpawnEagle", At (level.spwBird));
		Assert.Equal ("SpawnDino0", At (level.spwMonster));
		Play ();
		level = Find<LevelControl> ();
		// Changing GM.level at 1 s still brings the level-11 wave, so the wave is read at about 3
		// s, not when the scene opens.
		Run ("wait 1", "set GM.level 11", "wait 2.1");
		Assert.Equal ("SpawnAllFly SpawnAllFly SpawnAllFly SpawnAllFly SpawnAllFly", At (level.spwBird));
		Assert.Equal ("SpawnAllMonster SpawnAllMonster", At (level.spwMonster));
	}

	[Fact]
	public void PoolSpawnsOnlyPooledCopiesAndTakesThemBack () {
		Play ();
		Transform point = Find<LevelControl> ().spwBird;
		int objects = Engine.objects.Count;
		ObjectPool.instance.Spawnobj ("UI01", point);
		GameObject copy = Live ("UI01");
		Assert.Equal (point.position, copy.transform.position);
		ObjectPool.instance.DestroyPool (copy);
		Assert.False (copy.activeSelf);
		ObjectPool.instance.Spawnobj ("Nothing", point);
		for (int i = 0; i < 9; i++) ObjectPool.instance.SpawnobjRandom ("UI01", point, 1, 2, 3);
		// Pooled spawns add no objects. Nine requests against a buffer of 8 leave 8 live, each
		// within the given x, y and z offsets.
		Assert.Equal (objects, Engine.objects.Count);
		Assert.Equal (8, LiveNamed ("UI01").Count ());
		Assert.All (LiveNamed ("UI01"), g => {
			Vector3 offset = g.transform.position - point.position;
			Assert.True (Math.Abs (offset.x) <= 1 && Math.Abs (offset.y) <= 2 && Math.Abs (offset.z) <= 3);
		});
	}

	[Fact]
	public void SpawnerKeepsOneLiveFlier () {
		Play ();
		Run ("wait 1");
		GameObject flier = LiveNamed ("SpawnCondor", "SpawnEagle").Single ();
		ObjectPool.instance.DestroyPool (flier);
		Run ("wait 0.02");
		// One frame after the live flier goes back to the pool, the spawner has put out a
		// different one.
		Assert.NotSame (flier, LiveNamed ("SpawnCondor", "SpawnEagle").Single ());
	}

	[Fact]
	public void DuckWalksBetweenItsLimitsAndHitsTakeItsHealth () {
		Play ();
		MyDuck duck = Find<MyDuck> ();
		float left = 0, right = 0;
		for (int i = 0; i < 1000; i++) {
			Run ("wait 0.02");
			left = Math.Min (left, duck.rigid.position.x);
			right = Math.Max (right, duck.rigid.position.x);
		}
		Assert.True (left < -4.5f && right > 4.5f);
		// Three hits of different tags leave 0.77 of the bar and two UI01 effects live.
		Run ("hit Duck Arrow", "hit Duck Bird", "hit Duck Monster");
		Assert.Equal (0.77f, duck.HealthBar.localScale.x, 3);
		Assert.Equal (2, LiveNamed ("UI01").Count ());
		Run ("hit Duck Arrow", "hit Duck Arrow", "hit Duck Arrow");
		Assert.False (GM.isGameOver);
		// The seventh hit empties the bar and ends the game, with one game-over sound.
		Run ("hit Duck Arrow");
		Assert.Equal (0, duck.HealthBar.localScale.x);
		Assert.True (GM.isGameOver);
		Assert.Single (Sounds (), "AGameOver");
	}

	[Fact]
	public void ArrowOrAnotherObstacleMakesTheObstacleFall () {
		Play ();
		Obstacle obstacle = Find<Obstacle> ();
		Run ("wait 0.5");
		Assert.Equal (0, obstacle.transform.position.y);
		Run ("hit Obstacle Arrow", "wait 0.5");
		Assert.True (obstacle.transform.position.y < -1);
		// An arrow hit leaves an explosion at the obstacle's place and one explode sound. A hit by
		// another obstacle makes it fall with no explosion.
		Assert.Equal (new Vector3 (3, 0, 0), Live ("exp01").transform.position);
		Assert.Single (Sounds (), "AExplode");
		Play ();
		obstacle = Find<Obstacle> ();
		Run ("hit Obstacle obstacle", "wait 0.5");
		Assert.True (obstacle.transform.position.y < -1);
		Assert.Null (Live ("exp01"));
	}

	[Fact]
	public void ShopCountsCoinsOnceAndSellsArrowsForTwo () {
		GM.money = 0;
		GM.mscore = 60;
		controlbow1.slArrow = 5;
		Run ("load 2", "wait 1.5");
		// 1.5 s into the shop, the coins are only partly added, and a purchase then changes
		// neither money nor arrows.
		Assert.InRange (int.Parse (Find<Shop> ().textAddMoney.text), 1, 59);
		Run ("click Shop.BtBuyArrow");
		Assert.Equal ((0, 5), (GM.money, controlbow1.slArrow));
		Run ("wait 6");
		Assert.Equal (60, GM.money);
		// Each purchase costs 2 for one arrow. A second click right after the first is ignored,
		// and one half a second later counts.
		Run ("wait 2", "click Shop.BtBuyArrow", "click Shop.BtBuyArrow");
		Assert.Equal ((58, 6), (GM.money, controlbow1.slArrow));
		Run ("wait 0.5", "click Shop.BtBuyArrow");
		Assert.Equal ((56, 7), (GM.money, controlbow1.slArrow));
		Run ("click Shop.BtNextLevel", "wait 2.5");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void EachScenePlaysItsMusicThroughOneSound () {
		Run ("load 1", "wait 0.1");
		Sound sound = Sound.instance;
		Run ("load 2", "wait 0.1", "load 0", "wait 0.1", "click Menu.BtHelp");
		// Each scene's music plays in load order, and a button click plays AButton. The Sound from
		// the play scene is still the instance, with no second Sound left live.
		Assert.Equal (new[] { "APlay", "AShop", "AMenu" }, Sounds ().Where (s => s is "APlay" or "AShop" or "AMenu"));
		Assert.Equal ("AButton", Sounds ().Last ());
		Assert.Same (sound, Sound.instance);
		Assert.Single (LiveNamed ("Sound"));
	}

	[Fact]
	public void BannerShowsAtTheStartAndTheShopShowsItOnlyWhenOffScreen () {
		Run ("wait 0.1", "load 2", "wait 0.1");
		// Booting shows an interstitial and then a banner. After bannerId1 is set to an id not yet
		// shown, the shop shows banner 7.
		Assert.Equal (new[] { "ad interstitial", "ad banner " + UMPlugin.bannerId1 }, output.ToString ().Split ('\n').Where (l => l.StartsWith ("ad ")).Select (l => l.Trim ()));
		Run ("set UMPlugin.bannerId1 7", "load 2", "wait 0.1");
		Assert.Contains ("ad banner 7", output.ToString ());
	}
}
