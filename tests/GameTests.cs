/*
 * Drives the game as a player would, through Host.Do commands, Engine frames and key presses, and
 * checks the screen by reading components of active objects and counting lines of captured console
 * output. Each test starts from an empty PlayerPrefs store, a fixed random seed and a fresh engine
 * that has loaded Main. A mid-test Restart keeps the store, which is how values that survive a
 * restart are checked. A destroyed object converts to false, so Assert.False on a held reference
 * shows the game removed it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example joins it: its scenes, frames, taps, keys and buttons, each test
/// from a fresh engine and an empty store. One test a job of JOBS.md first, then the rules they rest on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects every console line from the game, the plugin classes and Host's screen prints.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// The store is emptied and output redirected before Restart, so the start-up frame reads no
	/// saved values and its lines are captured.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		// A fixed seed makes spawns and hint choices repeat from run to run.
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
		Restart();
	}

	void Restart()
	{
		// Reset also clears Social.Active, so the next start makes a new PlayGamesPlatform with no
		// best scores.
		Engine.Reset();
		output.GetStringBuilder().Clear();
		Host.Start();
	}

	static void Do(params string[] commands) { foreach (var c in commands) Host.Do(c); }
	static string Scene => SceneManager.GetActiveScene().name;
	static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
	static string Label(string name) => Obj(name).GetComponent<Text>().text;
	/// <summary>
	/// Writes the label directly, letting a test jump the score or the bubbles left without playing
	/// them down.
	/// </summary>
	static void SetLabel(string name, int value) => Obj(name).GetComponent<Text>().text = value.ToString();
	static string Image(string name) => Obj(name).GetComponent<RawImage>().texture.name;
	static List<Blast> Bubbles => Engine.Objects.Select(o => o.GetComponent<Blast>()).Where(b => b != null).ToList();
	/// <summary>
	/// Whole lines only, with a trailing carriage return trimmed, so a printed screen line never
	/// counts as a sound or ad line.
	/// </summary>
	int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

	/// <summary>
	/// Up to 40 waits of about 0.55 s each with Host's two extra frames, roughly 22 s; First throws
	/// if no bubble of that type has appeared.
	/// </summary>
	static Blast WaitFor(int type)
	{
		for (int i = 0; i < 40 && !Bubbles.Any(b => b.type == type); i++) Do("wait 0.5");
		return Bubbles.First(b => b.type == type);
	}
	/// <summary>
	/// A bubble already gone gives IndexOf -1 and so tap 0, which only prints the commands.
	/// </summary>
	static void Tap(Blast bubble) => Do("tap " + (Bubbles.IndexOf(bubble) + 1));
	/// <summary>
	/// The camera's top edge is y 5 with orthographicSize 5 at the origin, so 5.6 is off screen;
	/// the Frame lets Update react.
	/// </summary>
	static void MoveAboveTop(Blast bubble) { bubble.transform.position = new Vector3(0, 5.6f, 0); Engine.Frame(); }
	static void AssertNoSpawns()
	{
		var before = Bubbles;
		Do("wait 2");
		// Except compares references, so any bubble made during the two seconds fails the test.
		Assert.Empty(Bubbles.Except(before));
	}

	[Fact]
	public void SignInAtStartThroughPlayGames()
	{
		Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void BannerOnMainOnlyAndInterstitialAfterGameOver()
	{
		Assert.Equal(1, Count("ad: banner shown"));
		Do("play");
		Assert.Equal(1, Count("ad: banner hidden"));
		SetLabel("bubbles left", 0);
		// The round ends when bubbles left reads 0; the interstitial must not show by about 0.7 s
		// but must by about 1.1 s.
		Do("wait 0.7");
		Assert.Equal(0, Count("ad: interstitial shown"));
		Do("wait 0.3");
		Assert.Equal(1, Count("ad: interstitial shown"));
		Assert.Equal(2, Count("ad: interstitial requested"));
		var first = Ads.instance;
		Do("menu");
		Assert.Equal(2, Count("ad: banner shown"));
		Assert.Same(first, Engine.Objects.Select(o => o.GetComponent<Ads>()).Single(a => a != null));
	}

	[Fact]
	public void NoAdsWhenStoredAdsIsTen()
	{
		PlayerPrefs.SetInt("ads", 10);
		Restart();
		Do("play");
		Assert.DoesNotContain("ad:", output.ToString());
	}

	[Fact]
	public void MenuShowsStoredCoins()
	{
		Assert.Equal("0", Label("coins"));
		// Set after Main is built, then checked on the Main built again by play and escape.
		PlayerPrefs.SetInt("score", 40);
		Do("play", "escape");
		Assert.Equal("40", Label("coins"));
	}

	[Fact]
	public void MusicSwapsTextureGatesTapSoundAndSurvivesRestart()
	{
		Do("music");
		Assert.Equal("sound off", Image("music button"));
		// Restart keeps the store, so sound stays off: the tap still scores 5 but plays no sound.
		Restart();
		Do("play");
		Tap(WaitFor(0));
		Assert.Equal("5", Label("score"));
		Assert.Equal(0, Count("sound: tap"));
		Do("escape", "music");
		Assert.Equal("sound on", Image("music button"));
		Do("play");
		Tap(WaitFor(0));
		Assert.Equal(1, Count("sound: tap"));
	}

	[Fact]
	public void PlayLoadsRound()
	{
		Do("play");
		Assert.Equal("Play", Scene);
	}

	[Fact]
	public void LeaderboardShowsBestReportedScore()
	{
		Do("play");
		Tap(WaitFor(0));
		Tap(WaitFor(0));
		Do("escape", "play");
		Tap(WaitFor(0));
		Do("escape", "leaderboard");
		// The rounds score 10 and 5; only the best, 10, is listed.
		Assert.Equal(1, Count("leaderboard " + GPGSIds.leaderboard_hiscore + ": 10"));
	}

	[Fact]
	public void MenuParticlesRiseFromBelowAndGoOnceAboveTop()
	{
		var first = Obj("particle(Clone)");
		Assert.True(first.transform.position.y < -5);
		Assert.StartsWith("background", first.GetComponent<SpriteRenderer>().sprite.name);
		float y = 0;
		// Up to 5000 frames, 100 s; y keeps the last height before the frame that destroyed the
		// particle.
		for (int i = 0; i < 5000 && first; i++) { y = first.transform.position.y; Engine.Frame(); }
		Assert.False(first);
		Assert.True(y > 5.9f);
	}

	[Fact]
	public void RoundSpawnsBelowScreenInFourColumnsNeverTwiceInOne()
	{
		Do("play");
		Assert.Equal("0", Label("score"));
		Assert.Equal("plus", Image("bomb"));
		var seen = new List<Blast>();
		// 500 frames, 10 s, noting each bubble in the frame it first shows.
		for (int i = 0; i < 500; i++)
		{
			var fresh = Bubbles.Except(seen).ToList();
			Assert.All(fresh, b => Assert.True(b.transform.position.y < -5));
			seen.AddRange(fresh);
			Engine.Frame();
		}
		Assert.All(seen, b => Assert.Contains(b.transform.position.x, new[] { -2.25f, -0.75f, 0.73f, 2.25f }));
		// Consecutive spawns never share a row, and bombs are at least one and at most half of all
		// spawns.
		Assert.All(seen.Zip(seen.Skip(1)), p => Assert.NotEqual(p.First.rowno, p.Second.rowno));
		Assert.InRange(seen.Count(b => b.type == 1), 1, seen.Count / 2);
	}

	[Fact]
	public void EscapedBubbleLowersBubblesLeftButBombDoesNot()
	{
		Do("play");
		var bubble = WaitFor(0);
		var bomb = WaitFor(1);
		int left = int.Parse(Label("bubbles left"));
		MoveAboveTop(bubble);
		Assert.False(bubble);
		Assert.Equal(left - 1 + "", Label("bubbles left"));
		MoveAboveTop(bomb);
		Assert.False(bomb);
		Assert.Equal(left - 1 + "", Label("bubbles left"));
	}

	[Fact]
	public void TappedBubbleScoresPaysCoinsAndBlasts()
	{
		Do("play");
		var bubble = WaitFor(0);
		Tap(bubble);
		Assert.False(bubble);
		Assert.Equal("5", Label("score"));
		Assert.Equal(5, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, Count("sound: tap"));
		Assert.NotNull(Obj("blast(Clone)"));
	}

	[Fact]
	public void TappedBombEndsRoundOnce()
	{
		Do("play");
		Tap(WaitFor(0));
		var bomb = WaitFor(1);
		Do("wait 1");
		Tap(bomb);
		Assert.Equal(1, Count("sound: bomb blast"));
		Assert.NotNull(Obj("blast(Clone)"));
		Assert.Equal("5", Label("losescore"));
		// After the bomb a tap neither scores nor sounds, and no more bubbles spawn.
		Tap(Bubbles.First());
		Assert.Equal("5", Label("score"));
		Assert.Equal(1, Count("sound: tap"));
		Assert.Equal(1, Count("sound: bomb blast"));
		AssertNoSpawns();
		Assert.Equal(1, Count("ad: interstitial shown"));
	}

	[Theory]
	[InlineData(45, false, false)]
	[InlineData(50, true, false)]
	[InlineData(100, true, true)]
	public void LastEscapeEndsRoundWithStarsForScore(int score, bool small, bool big)
	{
		Do("play");
		SetLabel("score", score);
		SetLabel("bubbles left", 1);
		// The last bubble escaping ends the round: at 45 no star shows, at 50 the small one, at
		// 100 both.
		MoveAboveTop(WaitFor(0));
		Engine.Frame();
		Assert.Equal(score + "", Label("losescore"));
		Assert.Equal(small, Obj("SmallStar") != null);
		Assert.Equal(big, Obj("BigStar") != null);
		AssertNoSpawns();
	}

	[Fact]
	public void EscapeBackspaceAndMenuGoToMainAndRetryStartsAfresh()
	{
		Do("play", "escape");
		Assert.Equal("Main", Scene);
		Do("play");
		// Two frames: one in which the key is seen, one in which the load takes effect.
		Engine.Press(KeyCode.Backspace);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Main", Scene);
		Do("play");
		SetLabel("bubbles left", 0);
		Engine.Frame();
		Do("retry");
		Assert.Equal("Play", Scene);
		Assert.Equal("10", Label("bubbles left"));
		Assert.Null(Obj("LosePanel"));
		SetLabel("bubbles left", 0);
		Engine.Frame();
		Do("menu");
		Assert.Equal("Main", Scene);
		Assert.Single(Engine.Objects, o => o.GetComponent<Ads>() != null);
		Assert.Single(Engine.Objects, o => o.GetComponent<SoundManager>() != null);
	}

	[Theory]
	[InlineData("bomb")]
	[InlineData("freeze")]
	[InlineData("health")]
	public void PowerUpWithNoneOpensInventoryAndPauses(string button)
	{
		PlayerPrefs.SetInt("score", 30);
		Do("play", button);
		Assert.Equal("inventory", Image("inventory"));
		Assert.Equal("0", Label("inventory bombs"));
		Assert.Equal("30", Label("coins"));
		// With none in stock and 30 coins the inventory opens, the round pauses and spawning
		// stops.
		Assert.True(Engine.Find<BubbleGenerate>().pause);
		AssertNoSpawns();
	}

	[Fact]
	public void BombPowerUpBlastsEveryBubble()
	{
		PlayerPrefs.SetInt("bmb", 1);
		Do("play", "wait 3");
		Assert.Equal("1", Label("bomb count"));
		var before = Bubbles;
		Do("bomb");
		Assert.All(before, b => Assert.False(b));
		Assert.Equal(before.Count, Engine.Objects.Count(o => o.name == "blast(Clone)"));
		Assert.Equal(before.Count, Count("sound: tap") + Count("sound: bomb blast"));
		Assert.Equal("plus", Image("bomb"));
		Assert.Equal(string.Empty, Label("bomb count"));
	}

	[Fact]
	public void FreezeStopsEverythingForTwoAndAHalfSeconds()
	{
		PlayerPrefs.SetInt("freeze", 1);
		Do("play", "wait 3", "freeze");
		var before = Bubbles;
		var heights = before.Select(b => b.transform.position.y).ToList();
		// Still frozen about 2.1 s after the press: the tap scores nothing and no bubble moves; by
		// about 2.7 s they move again.
		Tap(before.First(b => b.type == 0));
		Do("wait 2");
		Assert.Equal("0", Label("score"));
		Assert.Equal(before, Bubbles);
		Assert.Equal(heights, before.Select(b => b.transform.position.y));
		Do("wait 0.5");
		Assert.NotEqual(heights, before.Select(b => b.transform.position.y));
		Assert.Equal("plus", Image("freeze"));
	}

	[Fact]
	public void HealthAddsOneBubbleLeft()
	{
		PlayerPrefs.SetInt("health", 1);
		Do("play", "health");
		Assert.Equal("11", Label("bubbles left"));
		Assert.Equal(0, PlayerPrefs.GetInt("health"));
		Assert.Equal("plus", Image("health"));
	}

	[Fact]
	public void ShopSellsAtItsPricesWhileCoinsLastAndCloses()
	{
		PlayerPrefs.SetInt("score", 450);
		// Buy 1 takes 200 of the 450 coins; the next three buys spend the other 250, leaving one
		// freeze and one health.
		Do("play", "bomb", "buy 1");
		Assert.Equal("250", Label("coins"));
		Assert.Equal("1", Label("inventory bombs"));
		Assert.Equal("1", Label("bomb count"));
		Assert.Equal("count", Image("bomb"));
		Do("buy 3", "buy 2", "buy 2");
		Assert.Equal("0", Label("coins"));
		Assert.Equal("1", Label("freeze count"));
		Assert.Equal("1", Label("health count"));
		Assert.Equal(1, PlayerPrefs.GetInt("health"));
		Do("buy 4");
		Assert.Null(Obj("inventory"));
		Assert.False(Engine.Find<BubbleGenerate>().pause);
	}

	[Fact]
	public void HintShowsOneOfSevenAndGoesAfterThreeAndAHalfSeconds()
	{
		Do("play");
		var hint = Obj("hint");
		Assert.Matches("^hint[0-6]$", hint.GetComponent<SpriteRenderer>().sprite.name);
		// Still shown about 3.4 s after the round loads, gone by about 3.7 s.
		Do("wait 3.3");
		Assert.True(hint);
		Do("wait 0.3");
		Assert.False(hint);
	}

	[Fact]
	public void BlastEffectGoesAfterPointFourSeconds()
	{
		Do("play");
		Tap(WaitFor(0));
		var effect = Obj("blast(Clone)");
		// Still there about 0.38 s after the tap, gone by about 0.62 s.
		Do("wait 0.3");
		Assert.True(effect);
		Do("wait 0.2");
		Assert.False(effect);
	}
}
