/*
 * Plays stages through typed commands on the default 480 by 800 screen. The tests check ball, key,
 * door and NPC positions, the timer, saved records and service calls. Stage1 taps Start, the first
 * cell and the tutorial away; Clear is two drags; TimeOut moves the ball, then waits past the
 * clock. Walls and the lambda in the paid test go to Run to change the game's static fields by
 * reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class PlayTests
{
	public const string Stage1 = "tap 240 348\ntap 103 107\ntap 200 400\n";
	// from the ball's start to the key, then to the door
	public const string Clear = "drag 100 300 290 490\ndrag 100 300 290 490\n";
	/// <summary>
	/// The timer starts at 3000, counting 100 a second; wait 30.5 runs 1525 frames, enough to bring
	/// it to 0000.
	/// </summary>
	const string TimeOut = Stage1 + "drag 100 300 150 300\nwait 30.5\n";

	[Fact]
	public void StageLoadsFromItsDataAndTheTutorialPausesUntilATap ()
	{
		Run run = new Run ("tap 240 348\ntap 103 107\nwait 1\nshow\ntap 200 400\nwait 1\nshow\n");
		foreach (string line in new[] { "Sprite_map 0,-80 map_01_01", "Sprite_tutorial 0,0 tutorial", "Prefab_player(Clone) 40,-120", "Prefab_key(Clone) 230,-310", "Prefab_exit(Clone) 420,-500 door_01", "Prefab_npc_01(Clone) 340,-180" })
			Assert.Contains (line + "\n", run.Show (0));
		Assert.Equal ("3000", run.Timer (0));
		Assert.Contains ("Sprite_tutorial 0,0 hidden\n", run.Show (1));
		// One second after the tutorial tap takes 100 off, 3000 to 2900, so the timer stood still
		// while the tutorial showed.
		Assert.Equal ("2900", run.Timer (1));
	}

	[Fact]
	public void DragMovesTheBallScaledOnOtherScreens ()
	{
		Run run = new Run (Stage1 + "drag 100 300 150 330\nshow\n");
		// A drag of 50 right and 30 down moves the ball from 40,-120 to 90,-150.
		Assert.Contains ("Prefab_player(Clone) 90,-150\n", run.Show (0));
		run = new Run ("tap 480 696\ntap 206 214\ntap 400 800\ndrag 200 600 300 660\nshow\n", "", null, "960", "1600");
		Assert.Contains ("Prefab_player(Clone) 96.25,-156\n", run.Show (0));
	}

	[Fact]
	public void AWallPutsTheBallBackAndTheTakenKeyComesBack ()
	{
		Run run = new Run (Stage1 + "drag 100 300 290 490\nshow\ndrag 100 300 100 400\nshow\n", "", Walls);
		Assert.DoesNotContain ("Prefab_key", run.Show (0));
		Assert.Contains ("Prefab_exit(Clone) 420,-500 door_02\n", run.Show (0));
		Assert.Contains ("sound: die", run.Show (0));
		Assert.Contains ("Prefab_player(Clone) 40,-120\n", run.Show (1));
		Assert.Contains ("Prefab_key(Clone) 230,-310\n", run.Show (1));
		Assert.Contains ("Prefab_exit(Clone) 420,-500 door_01\n", run.Show (1));
	}

	// stage 1 with a map of the test's own: a black wall across rows 300 to 319
	static void Walls (Assembly game, string dir)
	{
		string from = Path.Combine (AppContext.BaseDirectory, "Resources"), to = Path.Combine (dir, "Resources");
		Directory.CreateDirectory (to + "/Datas");
		Directory.CreateDirectory (to + "/Images");
		foreach (string file in new[] { "Datas/map_01_01.txt", "Datas/npc_01_01.txt", "Images/player.png" })
			File.Copy (Path.Combine (from, file), Path.Combine (to, file));
		File.Copy (Path.Combine (AppContext.BaseDirectory, "walls.png"), to + "/Images/map_01_01.png");
		// Points the game's Resources folder at the copy, so the map image is walls.png while the
		// other three files are the originals.
		game.GetType ("UnityEngine.Resources").GetField ("folder", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, to);
	}

	[Fact]
	public void TheKeyOpensTheDoorThatClearsAndSavesTheStage ()
	{
		Run run = new Run (Stage1 + "drag 100 300 290 490\nshow\ndrag 100 300 290 490\nshow\n");
		Assert.Contains ("sound: key", run.Show (-1));
		Assert.Contains ("Prefab_exit(Clone) 420,-500 door_02\n", run.Show (0));
		Assert.Contains ("sound: clear", run.Show (0));
		Assert.Contains ("Sprite_map 0,-80 map_01_02\n", run.Show (1));
		Assert.Contains ("Prefab_player(Clone) 40,-120\n", run.Show (1));
		// The saved record must be four digits from 2000 to 2999, and the score sent is that same
		// number.
		string record = Regex.Match (run.prefs, "ClearMap_1=(2[0-9]{3})\n").Groups [1].Value;
		Assert.Contains ("ClearMapNumber=2\n", run.prefs);
		Assert.Contains ("social: score " + record + " to YOUR_LEADERBOARD_ID", run.output);
		Assert.DoesNotContain ("social: achievement", run.output);
		Assert.Equal (1, Run.Count (run.output, "ad: interstitial shown"));
	}

	[Fact]
	public void OnlyAFasterClearReplacesTheRecordAndIsSent ()
	{
		// A stored 2999 is higher than any new time here, so nothing is saved or sent; over a
		// stored 5, the new record replaces it, and the score sent adds stage 2's 7.
		Run run = new Run (Stage1 + Clear, "ClearMapNumber=3 ClearMap_1=2999 ClearMap_2=7");
		Assert.Contains ("ClearMap_1=2999\n", run.prefs);
		Assert.DoesNotContain ("social: score", run.output);
		run = new Run (Stage1 + Clear, "ClearMapNumber=3 ClearMap_1=5 ClearMap_2=7");
		int record = int.Parse (Regex.Match (run.prefs, "ClearMap_1=([0-9]+)").Groups [1].Value);
		Assert.True (record > 5);
		Assert.Contains ("social: score " + (record + 7) + " to YOUR_LEADERBOARD_ID", run.output);
		Assert.Contains ("ClearMapNumber=3\n", run.prefs);
	}

	[Fact]
	public void AnInterstitialShowsOnlyBeforeAFourthNewStage ()
	{
		// Cell 379,107 is stage 4; with ClearMapNumber 4, clearing it opens the new stage 5 behind
		// a second interstitial; with 6, only the one after Start shows.
		Run run = new Run ("tap 240 348\ntap 379 107\n" + Clear + "show\n", "ClearMapNumber=4");
		Assert.Equal (2, Run.Count (run.output, "ad: interstitial shown"));
		Assert.Contains ("Sprite_map 0,-80 map_01_05\n", run.Show (0));
		Assert.Contains ("ClearMapNumber=5\n", run.prefs);
		run = new Run ("tap 240 348\ntap 379 107\n" + Clear + "show\n", "ClearMapNumber=6");
		Assert.Equal (1, Run.Count (run.output, "ad: interstitial shown"));
		Assert.Contains ("Sprite_map 0,-80 map_01_05\n", run.Show (0));
	}

	[Fact]
	public void StagesLoadTheFilesOfTheirWorldAndNumber ()
	{
		// Cell 103,291 is stage 9, two rows below stage 1; with ClearMapNumber 29, the map select
		// opens world 2, whose first cell loads map_02_01.
		Run run = new Run ("tap 240 348\ntap 103 291\nshow\n" + Clear + "show\n", "ClearMapNumber=10");
		Assert.Contains ("Sprite_map 0,-80 map_01_09\n", run.Show (0));
		Assert.Contains ("Sprite_map 0,-80 map_01_10\n", run.Show (1));
		run = new Run ("tap 240 348\ntap 103 107\nshow\n", "ClearMapNumber=29");
		Assert.Contains ("Sprite_map 0,-80 map_02_01\n", run.Show (0));
	}

	[Fact]
	public void ClearingStage84UnlocksWorld3AndGoesBackToTheMapSelect ()
	{
		// 379,659 is the last cell, in the seventh row of four, so stage 84 in world 3.
		const string stage84 = "tap 240 348\ntap 379 659\n" + Clear + "show\n";
		Run run = new Run (stage84, "ClearMapNumber=84");
		Assert.Contains ("social: achievement YOUR_WORLD_3_ACHIEVEMENT_ID 100%", run.output);
		Assert.Contains ("ClearMapNumber=85\n", run.prefs);
		Assert.Contains ("Sprite_menuBG 0,0 world_map_03\n", run.Show (0));
		// cleared again
		run = new Run (stage84, run.prefs);
		Assert.Contains ("Sprite_menuBG 0,0 world_map_03\n", run.Show (0));
	}

	[Fact]
	public void NpcsWalkAndTouchingOnePutsTheBallBack ()
	{
		// wait 0.2 is 10 frames; the drag then takes the ball 320 right and 60 down, to 360,-180,
		// near the NPC's start at 340,-180.
		Run run = new Run (Stage1 + "show\nwait 0.2\nshow\ndrag 100 300 420 360\nwait 1\nshow\n");
		Assert.NotEqual (run.Line (0, "Prefab_npc_01(Clone)"), run.Line (1, "Prefab_npc_01(Clone)"));
		Assert.Contains ("sound: die", run.Show (1));
		Assert.Contains ("Prefab_player(Clone) 40,-120\n", run.Show (2));
	}

	[Fact]
	public void TimeOutOpensTheContinuePopupAndNoRestartsTheTry ()
	{
		// While the popup shows, the NPC stays put and a drag leaves the ball at 90,-120; No at
		// 149,400 puts the ball back at 40,-120 and resets the timer into the 29s.
		Run run = new Run (TimeOut + "show\nwait 1\ndrag 200 300 250 300\nshow\ntap 149 400\nwait 0.1\nshow\nback\nshow\n");
		Assert.Contains ("Prefab_continuePopup(Clone) 66,-200\n", run.Show (0));
		Assert.Equal ("0000", run.Timer (0));
		Assert.Equal (run.Line (0, "Prefab_npc_01(Clone)"), run.Line (1, "Prefab_npc_01(Clone)"));
		Assert.Contains ("Prefab_player(Clone) 90,-120\n", run.Show (1));
		Assert.Equal ("0000", run.Timer (1));
		Assert.DoesNotContain ("Prefab_continuePopup", run.Show (2));
		Assert.Contains ("Prefab_player(Clone) 40,-120\n", run.Show (2));
		Assert.StartsWith ("29", run.Timer (2));
		Assert.StartsWith ("ExitBall_menu", run.Show (3));
	}

	[Fact]
	public void ContinueYesUnpaidRestartsTheTry ()
	{
		// The stub store refuses an unpaid purchase, so Yes ends like No, with the ball back at
		// its start.
		Run run = new Run (TimeOut + "tap 331 400\nwait 0.1\nshow\nback\nshow\n");
		Assert.Contains ("billing: purchase continue_1_1000", run.output);
		Assert.Contains ("Prefab_player(Clone) 40,-120\n", run.Show (0));
		Assert.DoesNotContain ("Prefab_continuePopup", run.Show (0));
		Assert.StartsWith ("ExitBall_menu", run.Show (1));
	}

	[Fact]
	public void ContinueYesPaidGoesOnFromWhereTheBallIs ()
	{
		// The setup sets the stub's paid flag, so the purchase and consume succeed, and the ball
		// stays at 90,-120 with the time renewed.
		Run run = new Run (TimeOut + "tap 331 400\nwait 0.1\nshow\n", "", (game, dir) => game.GetType ("GoogleIAB").GetField ("paid", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, true));
		Assert.Contains ("consumePurchaseSucceededEvent", run.output);
		Assert.Contains ("Prefab_player(Clone) 90,-120\n", run.Show (0));
		Assert.StartsWith ("29", run.Timer (0));
	}

	[Fact]
	public void BackClosesTheContinuePopupAndPlayGoesOn ()
	{
		// After back closes the popup, the drag works again, moving the ball from 90 to 140.
		Run run = new Run (TimeOut + "back\nshow\ndrag 200 300 250 300\nshow\nback\nshow\n");
		Assert.DoesNotContain ("Prefab_continuePopup", run.Show (0));
		Assert.StartsWith ("29", run.Timer (0));
		Assert.Contains ("Prefab_player(Clone) 140,-120\n", run.Show (1));
		Assert.StartsWith ("ExitBall_menu", run.Show (2));
	}

	[Fact]
	public void PauseStopsTheBallTheNpcsAndTheTimerUntilPressedAgain ()
	{
		// 445,35 is the pause button; while paused, the timer, the NPC and the ball all stay the
		// same.
		Run run = new Run (Stage1 + "tap 445 35\nshow\nwait 1\ndrag 200 300 250 300\nshow\ntap 445 35\nwait 1\nshow\n");
		Assert.Contains ("Sprite_pause 0,0 pause\n", run.Show (0));
		Assert.Equal (run.Timer (0), run.Timer (1));
		Assert.Equal (run.Line (0, "Prefab_npc_01(Clone)"), run.Line (1, "Prefab_npc_01(Clone)"));
		Assert.Contains ("Prefab_player(Clone) 40,-120\n", run.Show (1));
		Assert.Contains ("Sprite_pause 0,0 hidden\n", run.Show (2));
		Assert.NotEqual (run.Timer (1), run.Timer (2));
	}

	[Fact]
	public void BackButtonOrKeyGoesToTheMapSelectThroughAnInterstitial ()
	{
		// 35,35 is the back button; interstitials show after Start, the back button and the back
		// key, and each map select holds one Object_googleAds.
		Run run = new Run (Stage1 + "tap 35 35\nshow\ntap 103 107\nback\nshow\ntap 195 107\nwait 1\nshow\n", "ClearMapNumber=2");
		Assert.Equal (3, Run.Count (run.output, "ad: interstitial shown"));
		foreach (int n in new[] { 0, 1 }) {
			Assert.Contains ("Sprite_menuBG 0,0 world_map_01\n", run.Show (n));
			Assert.Equal (1, Run.Count (run.Show (n), "\nObject_googleAds "));
		}
		// left while paused by the tutorial, the next stage is not paused
		Assert.Equal ("2898", run.Timer (2));
	}
}
