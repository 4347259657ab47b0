/*
 * Plays the game end to end through Example's actions and checks scenes, UI state, PlayerPrefs and
 * console output. Each test runs in the constructor's fresh state: PlayerPrefs cleared and
 * MainMenu loaded. Engine, Time, Input, PlayerPrefs and wayPoints1.attack are static and shared,
 * which is why parallel runs are turned off below. Waits give the coroutine-driven scene loads and
 * panels time to happen, since a level load takes effect only at the end of a frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game on a fresh MainMenu with PlayerPrefs cleared and plays it through the
/// example's actions.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Example.Start();
	}

	static timer Manager { get { return Example.Manager(); } }

	/// <summary>
	/// Find only sees active objects, and the implicit bool is true for non-null, so this tells
	/// whether the object is shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Runs and returns what the game printed meanwhile.
	/// </summary>
	static string Output(Action run)
	{
		// The old writer is put back in finally, so a failing action does not leave the console
		// captured.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { run(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static string Play(params string[] actions) { return Output(() => Array.ForEach(actions, Example.Do)); }

	/// <summary>
	/// Each 0.3 s wait lets the delayed scene load happen; "click play" alone does not change the
	/// scene.
	/// </summary>
	static string ToLevelSelection(string animal) { return Play("click play", "wait 0.3", "click " + animal + "Scene", "wait 0.3"); }

	static void StartLevel(string animal)
	{
		ToLevelSelection(animal);
		Play("pick 1", "wait 0.5");
	}

	static void GameOver()
	{
		// 101 damage takes the 100 hp a level starts with below zero, and 2.1 s lets the game-over
		// panel come up.
		Manager.SendMessage("PlayerDie", 101);
		Play("wait 2.1");
	}

	[Fact]
	public void MainMenuShowsSavedSettingsAndHunts()
	{
		// Set before a second Start, so MainMenu reads them on load. "sound" is unset and reads 0,
		// hence off.
		PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.SetInt("hunts", 7);
		Example.Start();
		Assert.True(Manager.music.isOn);
		Assert.False(Manager.sound.isOn);
		Assert.True(Manager.BackgroundMusic.isPlaying);
		Assert.Equal("7", Manager.hunts.text);
	}

	[Fact]
	public void TogglesSaveSettingsAndClicksSoundOnlyWithSoundOn()
	{
		Play("music");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(Manager.BackgroundMusic.isPlaying);
		Assert.Contains("Sound: CSound", Play("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Play("music");
		Assert.False(Manager.BackgroundMusic.isPlaying);
		// With sound now off, neither the toggle nor a button click plays CSound.
		Assert.DoesNotContain("Sound", Play("sound", "click Rate"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void MainMenuButtonsOpenStorePagesAndSceneSelection()
	{
		string output = Play("click Rate", "click More");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", output);
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=", output);
		Play("click play");
		// The scene changes only after a wait.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("SceneSelection", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeShowsExitPanelWhereNoHidesAndYesQuits()
	{
		Play("escape");
		Assert.True(Shown("ExitPanel"));
		Play("click no");
		Assert.False(Shown("ExitPanel"));
		Play("escape", "click yes");
		Assert.True(Application.quit);
	}

	[Fact]
	public void AnimalChoiceOpensLevelSelection()
	{
		ToLevelSelection("Fox");
		// Fox is number 2. "pick 3" on the SceneSelection object named 3 then changes the choice.
		Assert.Equal(2, AnimalSelection.cur_Animal);
		Play("click menu", "wait 0.3", "click play", "wait 0.3", "pick 3");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(3, AnimalSelection.cur_Animal);
	}

	[Fact]
	public void LevelSelectionShowsLocksAndOpensOnlyUnlockedLevels()
	{
		Assert.Contains("Interstitial shown", ToLevelSelection("Fox"));
		Assert.Equal("fox", GameObject.Find("1").GetComponent<Button>().image.sprite.name);
		Assert.Equal("lock", GameObject.Find("2").GetComponent<Button>().image.sprite.name);
		// Picking a locked level leaves the scene as it was.
		Play("pick 2", "wait 0.3");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Play("click Scene", "wait 0.3");
		Assert.Equal("SceneSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartsAtTheAnimalsSpotWithItsTarget()
	{
		StartLevel("Fox");
		Assert.Equal(Manager.player_Pos[1].transform.position, GameObject.Find("Player").transform.position);
		Assert.Equal("kill 3 Fox in 45 seconds", Manager.text1.text);
		// Only 3 of the 9 foxes are turned on.
		Assert.Equal(3, Manager.Fox.Count(f => f.activeSelf));
		Assert.True(Shown("M24_Gun"));
		Play("wait 3");
		Assert.False(Shown("text_btn"));
	}

	[Fact]
	public void HudCountsDownTimeAndShowsKills()
	{
		StartLevel("Fox");
		// After the 0.5 s wait the 45-second clock already reads below 45.
		Assert.StartsWith("00:44:", Manager.myTime.text);
		Assert.Equal("0/3", Manager.myTarget.text);
	}

	[Fact]
	public void TwoHitsKillAnAnimalAndCountTheHunt()
	{
		StartLevel("Fox");
		Play("shoot FOX");
		Assert.True(wayPoints1.attack);
		// Find returns the first active FOX in creation order, which these asserts take to be
		// Fox[0]. One 50-damage hit leaves 50.
		Assert.Equal(50, Manager.Fox[0].GetComponent<wayPoints1>().hp);
		Play("shoot FOX");
		Assert.False(Manager.Fox[0].activeSelf);
		Assert.Equal("1/3", Manager.myTarget.text);
		Assert.Equal(1, PlayerPrefs.GetInt("hunts"));
		Play("zoom");
		Assert.True(Shown("Scope"));
	}

	[Fact]
	public void AnimalsPatrolThenChaseAndBite()
	{
		StartLevel("Fox");
		Transform fox = Manager.Fox[0].transform;
		Play("wait 2");
		// The fox starts at z 20 and walks toward its first waypoint at z 30.
		Assert.True(fox.position.z > 20.5f);
		Play("wait 2");
		Assert.True(fox.position.x > 184.5f);
		// A shot at nothing sets attack for every animal, so the foxes leave their patrol and
		// chase the player.
		Play("shoot", "wait 6");
		Assert.True(Vector3.Distance(fox.position, GameObject.Find("Player").transform.position) <= 2);
		Assert.Equal("bite", fox.gameObject.animation.playing);
	}

	[Fact]
	public void BearPunchesThePlayerUntilGameOver()
	{
		StartLevel("Bear");
		Play("shoot", "wait 5");
		Assert.Equal("punchR", Manager.bears[0].animation.playing);
		// The punches have cost some hp but not all of it yet.
		Assert.InRange(Manager.Player_hp, 0, 99);
		Assert.True(Shown("hitPlayer"));
		int hp = Manager.Player_hp;
		// With timeScale 0, four seconds of frames pass with no damage.
		Play("click pause", "wait 4");
		Assert.Equal(hp, Manager.Player_hp);
		Play("click resume", "wait 4");
		Assert.True(Shown("GameOverPanel"));
	}

	[Fact]
	public void TimeUpEndsTheLevel()
	{
		StartLevel("Rabbit");
		Assert.Contains("Interstitial shown", Play("wait 45"));
		Assert.Equal("Time's UP", Manager.myTime.text);
		Assert.False(Shown("M24_Gun"));
		Play("wait 2");
		Assert.True(Shown("GameOverPanel"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void GameOverPanelRetriesOrGoesToMenuAndBlocksPause()
	{
		StartLevel("Fox");
		GameOver();
		Play("click pause");
		// Once the game-over panel is up, pause no longer opens its panel.
		Assert.False(Shown("pausePanel"));
		Play("click retry", "wait 0.3");
		Assert.False(Shown("GameOverPanel"));
		Assert.Equal(100, Manager.Player_hp);
		GameOver();
		Play("click menu", "wait 0.3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ReachingTheTargetUnlocksOnlyTheNextLevel()
	{
		StartLevel("Fox");
		// Two hits kill a fox, so six shots reach the target of 3.
		string output = Play("shoot FOX", "shoot FOX", "shoot FOX", "shoot FOX", "shoot FOX", "shoot FOX", "wait 2.1");
		Assert.Contains("Interstitial shown", output);
		Assert.True(Shown("levelPanel"));
		Assert.False(Shown("M24_Gun"));
		Assert.Equal(0, Time.timeScale);
		// Both keys begin with 2, the number Fox got in AnimalChoiceOpensLevelSelection. Only
		// level 2 unlocks.
		Assert.Equal(1, PlayerPrefs.GetInt("2level_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("2level_3"));
		Play("click next", "wait 0.3");
		Assert.Equal("fox", GameObject.Find("2").GetComponent<Button>().image.sprite.name);
	}

	[Fact]
	public void PauseFreezesAndResumeRequestsANewInterstitial()
	{
		StartLevel("Fox");
		// Pause shows an interstitial, and the shown ad is used up. The second pause shows one
		// again only because resume requested a new one.
		Assert.Contains("Interstitial shown", Play("click pause"));
		Assert.True(Shown("pausePanel"));
		Assert.True(Shown("Scope"));
		Assert.Equal(0, Time.timeScale);
		Play("click resume");
		Assert.False(Shown("pausePanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Interstitial shown", Play("click pause"));
	}

	[Fact]
	public void InterstitialShowsOnlyWhenLoaded()
	{
		ToLevelSelection("Bear");
		GoogleMobileAdsDemoScript ads = GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>();
		// The ad loaded on entering LevelSelection was already shown there, so nothing is loaded
		// now.
		Assert.Contains("not ready", Output(ads.ShowInterstitial));
		Assert.Contains("Interstitial shown", Output(() => { ads.RequestInterstitial(); ads.ShowInterstitial(); }));
		Assert.Contains("not ready", Output(ads.ShowInterstitial));
	}

	[Fact]
	public void GameEndsOnlyBelowZeroHp()
	{
		StartLevel("Fox");
		Manager.SendMessage("PlayerDie", 100);
		Play("wait 2.1");
		Assert.False(Shown("GameOverPanel"));
		Manager.SendMessage("PlayerDie", 1);
		Play("wait 2.1");
		Assert.True(Shown("GameOverPanel"));
	}

	[Fact]
	public void RabbitsNeverAttack()
	{
		StartLevel("Rabbit");
		Play("shoot", "wait 8");
		// attack is static; after an empty shot and 8 s with rabbits, it reads false and the
		// player keeps full hp.
		Assert.False(wayPoints1.attack);
		Assert.Equal(100, Manager.Player_hp);
	}
}
