/*
 * Drives the game through Host.Command and checks what it printed and the state of the scene
 * objects. The constructor sends console output into a buffer, clears the stored settings and
 * loads Testscene; Dispose puts the console back. Run empties the buffer first, so each call
 * returns only the output of its own commands. Host, PlayerPrefs and the console are static and
 * shared, which is why the tests are kept from running in parallel.
 */
using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the game through the host's scenes and commands, as `dotnet run` does, and
/// reads what the program printed.
/// </summary>
public class GameTests : IDisposable {
	StringWriter printed = new StringWriter();
	TextWriter console = Console.Out;

	/// <summary>
	/// Settings are cleared before loading, so a best score from an earlier test never carries
	/// over.
	/// </summary>
	public GameTests () {
		Console.SetOut(printed);
		PlayerPrefs.DeleteAll();
		Host.Load("Testscene");
	}

	public void Dispose () {
		Console.SetOut(console);
	}

	/// <summary>
	/// Looked up on every use, since a Host.Load puts a new Manager in a new scene.
	/// </summary>
	static Manager manager { get { return Host.Find("Manager").GetComponent<Manager>(); } }

	static Transform Find (string name) {
		return Host.Find(name).transform;
	}

	static bool BallAlive () {
		return Find("Ball").GetComponent<Renderer>().enabled;
	}

	/// <summary>
	/// Transforms enumerate their direct children: the lines under TerrainGen, then each line's
	/// blocks.
	/// </summary>
	static int Blocks () {
		int blocks = 0;
		foreach (Transform line in Find("TerrainGen"))
			foreach (Transform block in line)
				blocks++;
		return blocks;
	}

	/// <summary>
	/// Reads a non-public instance field of the current Manager by reflection.
	/// </summary>
	static object Private (string field) {
		return typeof(Manager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
	}

	string Run (params string[] commands) {
		printed.GetStringBuilder().Clear();
		foreach (string command in commands)
			Host.Command(command);
		return printed.ToString();
	}

	/// <summary>
	/// Falls for two seconds, turns back into the line, and waits for the results panel to settle.
	/// </summary>
	string Crash () {
		// Both touches land at x 700, right of the middle at 480, in the same frame.
		string output = Run("wait 2", "tap 700 300 700 300", "wait 5");
		Assert.Equal(1, manager.gameState);
		return output;
	}

	[Fact]
	public void MenuStartsTheGameAndExits () {
		Host.Load("Menu");
		string output = Run("wait 0.02", "show");
		Assert.Contains("Text: You have fallen...", output);
		Assert.Contains("Text: Alpha build 0.4", output);
		// The scene changes only after the tapped frame ends, which Run has already done by the
		// assert.
		Run("tap 300 300");
		Assert.Equal("Testscene", Host.scene);
		Host.Load("Menu");
		Assert.Contains("Quit", Run("tap 660 300"));
	}

	[Fact]
	public void KeysAndTapsTurnTheBallAndScore () {
		Assert.Contains("Text: TURNS 1", Run("wait 1", "key d", "wait 0.5", "show"));
		Assert.Contains("angle 0,", Run("key a", "wait 0.5", "show"));
		Assert.Contains("Turns 3, gameState 0, ball (2.", Run("tap 700 300", "wait 0.5", "show"));
		Assert.Contains("Turns 4, gameState 0, ball (2.", Run("tap 100 300", "wait 0.5", "show"));
	}

	[Fact]
	public void ATurnScoresOnlyWhenItEndsAndTapsOnBothHalvesCancel () {
		Run("wait 1", "key d");
		Assert.Equal(0, manager.coinCount);
		// Twelve frames after the key, the turn is counted.
		Run("wait 0.2");
		Assert.Equal(1, manager.coinCount);
		// Two touches in one frame, one on each half, add no turn and leave the angle at 90.
		Assert.Contains("Turns 1, gameState 0, ball (", Run("tap 100 300 700 300", "wait 0.5", "show"));
		Assert.Contains("angle 90,", Run("show"));
	}

	[Fact]
	public void BallFallsFasterAndTheViewFollows () {
		Assert.Contains("Text: TAP", Run("wait 1", "show"));
		// 29 is only an upper bound; the camera must be at least 1 above the ball.
		Assert.InRange(Find("Main Camera").position.y, Find("Ball").position.y + 1, 29);
		Assert.DoesNotContain("Text: TAP", Run("wait 29", "show"));
		Vector3 ball = Find("Ball").position;
		Assert.Equal(4.5f, Find("Ball").GetComponent<BallBehaviour>().FallSpeed);
		Assert.True(ball.y < -60);
		Assert.Equal((ball.x, ball.y), (Find("Main Camera").position.x, Find("Main Camera").position.y));
		Assert.Equal(new Vector3(ball.x, ball.y, 10), Find("Background").position);
		Assert.Equal(new Vector3(ball.x, ball.y, -1), Find("AlphaLayer").position);
		Run("key d", "wait 1");
		Assert.True(Find("Ball").position.x > ball.x + 3);
	}

	[Fact]
	public void CameraPullsBackByTurns () {
		Run("wait 0.02");
		// Each pair is a turn count and the camera offset expected one frame after setting it.
		foreach ((int turns, float offset) in new[] { (0, -2.75f), (5, -3.25f), (15, -4f), (30, -4.5f) }) {
			manager.coinCount = turns;
			Run("wait 0.02");
			Assert.Equal(offset, Find("Main Camera").GetComponent<CameraScript>().cameraOffset);
		}
	}

	[Fact]
	public void BallDrawsALineAndDiesOnIt () {
		Run("wait 3");
		Assert.True(Blocks() > 4);
		Assert.True(BallAlive());
		Run("tap 700 300 700 300", "wait 1");
		Assert.False(BallAlive());
	}

	[Fact]
	public void FreshBlockAndOneTurnNeverKillAndNoClipNeverDies () {
		Run("wait 2", "key d", "wait 3");
		Assert.True(BallAlive());
		Find("Ball").GetComponent<BallBehaviour>().noClip = true;
		// With noClip set, two presses in back-to-back frames and a third 0.1 s later still leave
		// the ball alive.
		Run("key d", "key d", "wait 0.1", "key d", "wait 3");
		Assert.True(BallAlive());
	}

	[Fact]
	public void GameOverKeepsTheBestScoreAndShowsTheResults () {
		string output = Crash() + Run("show");
		Assert.Equal(1, PlayerPrefs.GetInt("HighScoreLvl1"));
		Assert.True(Find("AlphaLayer").GetComponent<Renderer>().enabled);
		Assert.Contains("Text: YOU MANAGED 1 TURN.", output);
		Assert.Contains("Text: YOUR BEST SCORE SO FAR IS 1.", output);
	}

	[Fact]
	public void TurnsArePluralButForOne () {
		Crash();
		manager.coinCount = 0;
		Assert.Contains("Text: YOU MANAGED 0 TURNS.", Run("wait 0.02", "show"));
		manager.coinCount = 2;
		Assert.Contains("Text: YOU MANAGED 2 TURNS.", Run("wait 0.02", "show"));
	}

	[Fact]
	public void BestScoreIsKeptOnlyWhenBeaten () {
		Run("pref HighScoreLvl1 5");
		Assert.DoesNotContain("Set to", Crash());
		Assert.Equal(5, PlayerPrefs.GetInt("HighScoreLvl1"));
	}

	[Fact]
	public void TapOnTheResultsStartsANewRun () {
		CoinBehaviour coin = Find("Coin").GetComponent<CoinBehaviour>();
		Crash();
		coin.hide();
		// A GUI click at (100, 100) from the top left, and a touch at (100, 500).
		Run("tap 100 100");
		// Up to 120 frames, 2.4 s, for the run to leave gameState 1.
		for (int frame = 0; frame < 120 && manager.gameState == 1; frame++)
			Run("wait 0.02");
		Assert.Contains("Turns 0, gameState 0, ball (0.00, 0.00) angle 0, fall speed 2.00, blocks 0,", Run("show"));
		Assert.False(coin.hidden);
	}

	[Fact]
	public void MenuButtonFadesToTheMenu () {
		Crash();
		// 0.3 s after the tap the scene is unchanged; the menu is loaded within the next second.
		Run("tap 700 470", "wait 0.3");
		Assert.Equal("Testscene", Host.scene);
		Assert.Contains("LoadLevel: Menu", Run("wait 1"));
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void ShareButtonsOpenTheirPages () {
		Crash();
		Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?u=", Run("tap 700 350"));
		Assert.Contains("OpenURL: http://twitter.com/home?status=My+high+score+on+Fallen+is+1!", Run("tap 700 260"));
	}

	[Fact]
	public void PlatformButtonsClickAndTheBestScoreIsReported () {
		Run("pref SFX 1");
		Assert.Contains("ReportScore: 1 to YOUR_LEADERBOARD_ID", Crash());
		Assert.Equal("Sound played: GUI\nSound played: GUI\n", Run("tap 700 190", "tap 700 120"));
		Run("pref SFX 0");
		Assert.Equal("", Run("tap 700 190"));
	}

	[Fact]
	public void AchievementsFollowTheBestScore () {
		// Pairs of stored best score and how many achievement ids, from 1 up, must be reported;
		// reloading keeps stored settings, so the pref line sets each best.
		foreach ((int best, int reported) in new[] { (9, 0), (10, 1), (49, 4), (50, 5) }) {
			Host.Load("Testscene");
			Run("pref HighScoreLvl1 " + best);
			Crash();
			for (int id = 1; id <= 5; id++)
				Assert.Equal(id <= reported, printed.ToString().Contains("ReportProgress: YOUR_ACHIEVEMENT_ID_" + id + " "));
		}
	}

	[Fact]
	public void InterstitialIsShownAfterMoreThan75SecondsAndRenewed () {
		Run("wait 0.02");
		InterstitialAd first = (InterstitialAd)Private("interstitial");
		Assert.True(first.IsLoaded());
		Run("wait 76");
		// Split gives two parts when the line appears exactly once.
		Assert.Equal(2, Crash().Split("Interstitial shown").Length);
		Assert.NotSame(first, Private("interstitial"));
	}

	[Fact]
	public void NoInterstitialBefore75SecondsOfPlay () {
		// With Crash's 2 s wait, the crash comes 70 s in, and no interstitial is shown anywhere.
		Assert.DoesNotContain("Interstitial shown", Run("wait 68") + Crash());
	}

	[Fact]
	public void SettingsSetMusicAndParticles () {
		// Music 1 gives volume 0.80 during play and 0.20 after the crash; Particles 0 keeps Tiny
		// Lines from playing.
		Run("pref Music 1", "pref Particles 0");
		Assert.Contains("music 0.80, tiny lines off", Run("wait 4", "show"));
		Crash();
		Assert.Contains("music 0.20,", Run("show"));
		Host.Load("Testscene");
		Assert.Contains("tiny lines on", Run("pref Particles 1", "wait 0.02", "show"));
	}
}
