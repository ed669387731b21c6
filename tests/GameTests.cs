/*
 * Drives the play scene the way a player would: each command line goes to Host.Execute, and the
 * checks then read the objects, prefs and statics it leaves behind. Play is the usual setup: it
 * unlocks levels, loads one and waits 0.1 s, which is 6 frames, so the scene's Start methods run
 * before any check. Said swaps Console.Out for a StringWriter to capture what a command printed.
 * Engine lists, PlayerPrefs, Time and GameManager are static and outlive each test. Every level
 * load clears the objects, scripts and tasks, but prefs, timeScale and the fade flag carry over
 * unless a test sets them.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the start's own play scene through its typed commands.</summary>
public class GameTests
{
	static void Run(string commands)
	{
		// Each line of the text is one command, so several steps read like a typed session.
		foreach (string line in commands.Split('\n'))
			Host.Execute(line);
	}

	static string Said(string commands)
	{
		// The old writer is put back in finally, so output goes back to the console even when a
		// command throws out of Execute.
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try { Run(commands); }
		finally { Console.SetOut(console); }
		return said.ToString();
	}

	/// <summary>
	/// Searches Engine.objects, which holds inactive objects too, unlike GameObject.Find; with
	/// duplicate names the first one made wins.
	/// </summary>
	static GameObject Obj(string name) { return Engine.objects.Find(o => o.name == name); }
	static float Y(string name) { return Obj(name).transform.position.y; }
	static float Alpha(string name) { return Obj(name).GetComponent<Image>().color.a; }
	static CollisionScript Bus() { return Obj("police_bus").GetComponent<CollisionScript>(); }
	static tk2dcam Countdown() { return Obj("tk2dCamera").GetComponent<tk2dcam>(); }
	/// <summary>
	/// Compares the two-decimal text forms, so floats that round alike pass: -81.2f and -81.199997
	/// both print as -81.20.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.Equal(expected.ToString(), actual.ToString()); }

	static void Play(int level, int unlocked)
	{
		// Play(7, 7), for example, runs "prefs Level 7", "level 7" and "wait 0.1".
		Run("prefs Level " + unlocked + "\nlevel " + level + "\nwait 0.1");
	}

	static void AssertGameOver()
	{
		Assert.True(Bus().game_over);
		// On these screens y 0 means shown and y 10, where Host places them, means away.
		Assert.Equal(0, Y("game_over_screen_1"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelSetupPlacesTheCarCheckpointPropsAndCountdown()
	{
		Play(7, 7);
		Near(new Vector3(-81.2f, -6.2f, -42.5f), Obj("police_bus").transform.position);
		Near(new Vector3(305, -3.6f, -206), Obj("intermediate").transform.localPosition);
		Near(Obj("intermediate").transform.position, Obj("destIcon").transform.position);
		for (int i = 1; i <= 8; i++)
			Assert.Equal(i == 7, Obj("hurdles_level_" + i).activeSelf);
		Assert.True(Obj("shootBoat").activeSelf && Obj("shootBoat2").activeSelf);
		Assert.False(Obj("prison").activeSelf || Obj("bDog").activeSelf || Obj("bDog2").activeSelf);
		Assert.InRange(Countdown().count, 99.8f, 100f);
	}

	[Fact]
	public void StartLevelMovesTheTaskScreenAwayAndSetsTheCountdown()
	{
		Play(3, 3);
		Obj("Gas").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		// A 1.5 s wait is 90 frames of 1/60 s each.
		Run("press timer start_level\nwait 1.5");
		Assert.Equal(10, Y("level_task_screen_3"));
		Assert.Equal(1, Alpha("Gas"));
		Assert.InRange(Countdown().count, 218f, 219f);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsAndTimeUpEndsTheGame()
	{
		Run("prefs Level 1\nlevel 1\nwait 1");
		Assert.Equal("01:59", Obj("Timer").GetComponent<tk2dTextMesh>().text);
		// The count is set directly so that the 3 s wait is sure to carry it past zero.
		Countdown().count = 0.5f;
		string said = Said("wait 3");
		Assert.Equal(0, Y("game_over_screen"));
		Assert.Equal(0, Time.timeScale);
		// The ads stub logs one line per call, so exactly one matching line means the ad was asked
		// for once.
		Assert.Single(said.Split('\n'), line => line.Contains("ShowUnityAd"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeBringsItBack()
	{
		Play(1, 1);
		Run("press tk2dCamera pause_game\nwait 1.5");
		Assert.True(Bus().paus);
		Assert.Equal(0, Y("pause_screen"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Alpha("Gas"));
		Run("press timer resume_game\nwait 2");
		Assert.False(Bus().paus);
		Assert.Equal(10, Y("pause_screen"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Alpha("Gas"));
		// A short pause followed by a resume, with little waiting between them, must still leave
		// time running.
		Run("press tk2dCamera pause_game\nwait 0.5\npress timer resume_game\nwait 1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HazardTriggersEndTheRun()
	{
		foreach (string hazard in new[] { "hurdle_1", "rock", "gameover" })
		{
			// The level command rebuilds the scene on each pass, so the earlier hazard's game over
			// does not carry over.
			Play(1, 1);
			Run("trigger police_bus " + hazard + "\nwait 1.5");
			AssertGameOver();
		}
	}

	[Fact]
	public void CrashesEndTheRun()
	{
		foreach (string other in new[] { "gameover", "traffic_car", "shootBoat", "shootBoat2" })
		{
			Play(7, 7);
			Run("collide police_bus " + other + "\nwait 1.5");
			AssertGameOver();
		}
	}

	[Fact]
	public void CheckpointPlaysTheCutsceneUnlocksTheNextLevelAndShowsLevelComplete()
	{
		Play(4, 4);
		Run("trigger police_bus intermediate\nwait 1");
		Assert.True(Obj("anim4").activeSelf && Obj("dbDog").activeSelf);
		Assert.False(Obj("bDog").activeSelf);
		Run("wait 4");
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.False(Obj("anim4").activeSelf || Obj("dbDog").activeSelf);
		Assert.Equal(0, Y("level_complete_screen"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelsSixAndEightCompleteAtTheSecondStop()
	{
		foreach (int level in new[] { 6, 8 })
		{
			Play(level, level);
			Run("trigger police_bus intermediate\nwait 3.5");
			Assert.Equal(1, Bus().int_count);
			Assert.False(Bus().level_completed);
			// After the first stop the checkpoint must have moved to the second stop's place for
			// that level.
			Near(level == 6 ? new Vector3(812.7f, -3.6f, 714.5f) : new Vector3(694.8f, -3.6f, -24.1f), Obj("intermediate").transform.localPosition);
			Assert.False(Obj("police_bus").GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(1, Alpha("Gas"));
			Run("trigger police_bus intermediate\nwait 5");
			Assert.Equal(0, Y(level == 8 ? "game_complete_screen" : "level_complete_screen"));
			Assert.Equal(level == 8 ? 8 : 7, PlayerPrefs.GetInt("Level"));
		}
	}

	[Fact]
	public void ShotBoatsHaltAndTheBoatStageCompletesOnceItsBoatsAreHit()
	{
		Play(5, 5);
		Run("trigger police_bus intermediate\nwait 1\ntrigger shootBoat bullet\nwait 3");
		Assert.Equal(0, Y("level_complete_screen"));
		Assert.Equal(6, PlayerPrefs.GetInt("Level"));

		Play(7, 7);
		Run("trigger police_bus intermediate\nwait 1\ntrigger shootBoat bullet\nwait 0.5");
		Vector3 halted = Obj("shootBoat").transform.position, moving = Obj("shootBoat2").transform.position;
		Run("wait 3");
		// Struct equality compares the floats exactly, so the halted boat must not have moved at
		// all, while the other boat still moves.
		Assert.Equal(halted, Obj("shootBoat").transform.position);
		Assert.NotEqual(moving, Obj("shootBoat2").transform.position);
		Assert.Equal(10, Y("level_complete_screen"));
		Assert.Equal(7, PlayerPrefs.GetInt("Level"));
		Run("collide shootBoat2 bullet\nwait 3");
		Assert.Equal(0, Y("level_complete_screen"));
		Assert.Equal(8, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void FadeEndsClearAndFlagsTheGameManager()
	{
		Play(1, 1);
		// GameManager is static and keeps FadeProcess from earlier tests, so it is cleared first.
		GameManager.Instance.FadeProcess = false;
		Run("press police_bus start_fading\nwait 1");
		Assert.True(Obj("fadeImg").activeSelf);
		Assert.False(GameManager.Instance.FadeProcess);
		Run("wait 2.5");
		Assert.False(Obj("fadeImg").activeSelf);
		Assert.Equal(0, Alpha("fadeImg"));
		Assert.True(GameManager.Instance.FadeProcess);
	}

	[Fact]
	public void EndScreenButtonsLoadTheirScenes()
	{
		Play(3, 3);
		GameObject bus = Obj("police_bus");
		Run("press timer replay_game");
		// A different bus proves the scene was rebuilt during the press itself, because Execute
		// loads a pending scene after every command.
		Assert.NotSame(bus, Obj("police_bus"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelConditions"));
		// Said captures the line that Load prints for a scene it does not build.
		Assert.Contains("Scene levelselection", Said("press timer next_level"));
		Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
		// The load cleared every object and the unbuilt scene added none.
		Assert.Empty(Engine.objects);
		Play(4, 4);
		Run("press tk2dCamera pause_game\nwait 1.5");
		Assert.Contains("Scene menu", Said("press timer goto_menu"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Play(8, 8);
		Assert.Contains("Scene menu", Said("press timer game_finished"));
		Assert.Empty(Engine.objects);
	}

	[Fact]
	public void SetB1AndSetB2ReplaceTheBoatsRotations()
	{
		Play(7, 7);
		// A rotation is set first so that the check shows setB1 replacing the rotation rather than
		// adding a turn to it.
		Obj("shootBoat").transform.rotation = Quaternion.Euler(10, 20, 30);
		Run("press boats setB1\npress boats setB2");
		Assert.Equal(Quaternion.Euler(0, -90, 90).ToString(), Obj("shootBoat").transform.rotation.ToString());
		Assert.Equal(Quaternion.Euler(0, 90, -90).ToString(), Obj("shootBoat2").transform.rotation.ToString());
	}

	[Fact]
	public void UnlockNeedsTheLevelPlayedToBeTheHighestUnlocked()
	{
		// Level 2 is played while 5 is unlocked, so the level completes but Level stays at 5.
		Play(2, 5);
		Run("trigger police_bus intermediate\nwait 5");
		Assert.Equal(0, Y("level_complete_screen"));
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void PauseAndCrashAreIgnoredOnceTheCheckpointIsReached()
	{
		Play(1, 1);
		Run("trigger police_bus intermediate\npress tk2dCamera pause_game\ncollide police_bus traffic_car\nwait 5");
		Assert.False(Bus().paus);
		Assert.False(Bus().game_over);
		Assert.Equal(10, Y("game_over_screen_1"));
		Assert.Equal(0, Y("level_complete_screen"));
	}

	[Fact]
	public void CheckpointIsIgnoredWhilePausedAfterGameOverAndOnceUsed()
	{
		Play(1, 1);
		// The checkpoint is triggered after half a second of pause, while time is frozen.
		Run("press tk2dCamera pause_game\nwait 0.5\ntrigger police_bus intermediate");
		Assert.False(Bus().level_completed);

		Play(1, 1);
		// The rock ends the run first, so the checkpoint that follows must change nothing.
		Run("trigger police_bus rock\ntrigger police_bus intermediate");
		Assert.False(Bus().level_completed);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));

		Play(1, 1);
		// The second trigger comes after the cutscene of the first has ended and must not start it
		// again.
		Run("trigger police_bus intermediate\nwait 3.5\ntrigger police_bus intermediate");
		Assert.False(Bus().isAnimStarted || Obj("anim").activeSelf);
	}

	[Fact]
	public void TimeUpEndsNothingWhilePausedOrAfterCompletion()
	{
		Play(1, 1);
		Run("press tk2dCamera pause_game");
		Countdown().count = 0;
		Run("wait 2");
		Assert.Equal(10, Y("game_over_screen"));

		Play(1, 1);
		Run("trigger police_bus intermediate");
		Countdown().count = 0;
		Run("wait 5");
		Assert.Equal(10, Y("game_over_screen"));
		Assert.Equal(0, Y("level_complete_screen"));
	}

	[Fact]
	public void WrongCommandsAreAnsweredWithALine()
	{
		Play(1, 1);
		// Each of the four wrong commands must print its own line, and none may throw.
		string said = Said("jump\nwait soon\npress nobody start_level\nshow nobody");
		Assert.Contains("Unknown command: jump", said);
		Assert.Contains("Not a number: wait soon", said);
		Assert.Contains("No active object named nobody", said);
		Assert.Contains("No object named nobody", said);
	}
}
