/*
 * Drives the menu scene through typed commands on the default 480 by 800 screen, starting from
 * stored prefs given as text. The tests check the printed scene listings, the saved prefs and the
 * service calls. Taps are screen pixels from the top-left, and these tests put stage cells at x
 * 103, 195, 287 and 379, with rows 92 apart from y 107.
 */
using Xunit;

public class MenuTests
{
	[Fact]
	public void OpeningShowsTheTitleAndStartsTheServices ()
	{
		// SoundState=0 is stored as off, so the flag opens as sound_off; wait 0.6 is 30 frames,
		// after which the cover is hidden.
		Run run = new Run ("show\nwait 0.6\nshow\n", "SoundState=0");
		Assert.Contains ("Sprite_menuBG 0,0 title\n", run.Show (0));
		Assert.Contains ("Sprite_cerver 0,0 cover\n", run.Show (0));
		Assert.Contains ("Sprite_cerver 0,0 hidden\n", run.Show (1));
		Assert.Contains ("Sprite_soundFlag 0,0 sound_off\n", run.Show (0));
		foreach (string call in new[] { "social: signed in", "ad: banner shown", "ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", "analytics: screen Main Menu", "billing: init", "billing: query inventory continue_1_1000" })
			Assert.Contains (call, run.Show (-1));
	}

	[Fact]
	public void StartOpensTheMapSelectOfTheHighestStageAfterAnInterstitial ()
	{
		// ClearMapNumber 30 is past world 1's 28 stages, so world 2 (stages 29 to 56) opens with
		// 29 complete, 30 open and the other 26 locked.
		Run run = new Run ("tap 240 348\nshow\n", "ClearMapNumber=30");
		Assert.Contains ("ad: interstitial shown", run.Show (-1));
		Assert.Contains ("Sprite_menuBG 0,0 world_map_02\n", run.Show (0));
		Assert.Contains ("Prefab_complete(Clone) 63,-128\n", run.Show (0));
		Assert.Equal (1, Run.Count (run.output, "Prefab_complete"));
		Assert.Equal (26, Run.Count (run.output, "Prefab_lock"));
		// all 84 cleared: the last world
		run = new Run ("tap 240 348\nshow\n", "ClearMapNumber=85");
		Assert.Contains ("Sprite_menuBG 0,0 world_map_03\n", run.Show (0));
		Assert.Equal (28, Run.Count (run.output, "Prefab_complete"));
	}

	[Fact]
	public void SoundIsSavedAndSilencesTheClips ()
	{
		// The tap at 240,620 turns sound off and saves SoundState=0; the second run starts from
		// those prefs, and the same tap turns sound back on.
		Run run = new Run ("tap 240 620\nshow\ntap 240 348\n");
		Assert.Contains ("Sprite_soundFlag 0,0 sound_off\n", run.Show (0));
		Assert.Contains ("SoundState=0", run.prefs);
		Assert.DoesNotContain ("sound: btn", run.output);
		run = new Run ("tap 240 620\nshow\n", run.prefs);
		Assert.Contains ("Sprite_soundFlag 0,0 sound_on\n", run.Show (0));
		Assert.Contains ("sound: btn", run.output);
	}

	[Fact]
	public void AchievementsUnlockOnePerCompletedWorld ()
	{
		// ClearMapNumber 57 means stages 1 to 56 are cleared, so worlds 1 and 2 have achievements
		// and world 3 has none.
		Run run = new Run ("tap 170 480\n", "ClearMapNumber=57");
		Assert.Contains ("social: achievements [YOUR_WORLD_1_ACHIEVEMENT_ID, YOUR_WORLD_2_ACHIEVEMENT_ID]", run.output);
	}

	[Fact]
	public void LeaderboardShowsTheTimeOfAClearedStage ()
	{
		Run run = new Run (PlayTests.Stage1 + PlayTests.Clear + "back\nback\ntap 300 480\n");
		// The leaderboard entry must equal the record saved for stage 1, read back from the prefs.
		Assert.Contains ("social: leaderboard [YOUR_LEADERBOARD_ID " + run.prefs.Split ("ClearMap_1=") [1].Split ('\n') [0] + "]", run.output);
	}

	[Fact]
	public void BackKeyOpensTheExitPopupThatNoOrBackClosesAndYesQuits ()
	{
		Run run = new Run ("back\nshow\nback\nshow\nback\ntap 331 400\nshow\nback\ntap 149 400\nshow\n");
		Assert.Contains ("Prefab_exitPopup(Clone) 66,-200\n", run.Show (0));
		Assert.DoesNotContain ("Prefab_exitPopup", run.Show (1));
		Assert.DoesNotContain ("Prefab_exitPopup", run.Show (2));
		Assert.Contains ("application: quit", run.Show (2));
		// Yes quits and the host stops reading commands, so the fourth show never runs and only
		// three scene listings appear.
		Assert.Equal (3, Run.Count (run.output, "scene "));
	}

	[Fact]
	public void ArrowsStepThroughTheThreeWorlds ()
	{
		// ClearMapNumber 60 opens world 3; left goes to world 2, all 28 complete, then world 1,
		// where the left arrow hides; back in world 3, 57 to 59 are complete and 61 to 84 are
		// locked.
		Run run = new Run ("tap 240 348\ntap 25 400\nshow\ntap 25 400\ntap 25 400\nshow\ntap 455 400\ntap 455 400\nshow\n", "ClearMapNumber=60");
		Assert.Contains ("Sprite_menuBG 0,0 world_map_02\nSprite_soundFlag 0,0 hidden\nSprite_leftArrow 0,0 world_map_errow2\nSprite_rightArrow 0,0 world_map_errow2\n", run.Show (0));
		Assert.Equal (28, Run.Count (run.Show (0), "Prefab_complete"));
		Assert.Contains ("Sprite_menuBG 0,0 world_map_01\nSprite_soundFlag 0,0 hidden\nSprite_leftArrow 0,0 hidden\nSprite_rightArrow 0,0 world_map_errow2\n", run.Show (1));
		Assert.Contains ("Sprite_menuBG 0,0 world_map_03\nSprite_soundFlag 0,0 hidden\nSprite_leftArrow 0,0 world_map_errow2\nSprite_rightArrow 0,0 world_map_errow\n", run.Show (2));
		Assert.Equal (3, Run.Count (run.Show (2), "Prefab_complete"));
		Assert.Equal (24, Run.Count (run.Show (2), "Prefab_lock"));
	}

	[Fact]
	public void OnlyAnUnlockedStageOpens ()
	{
		// With ClearMapNumber 2, the cell at x 287 is the locked stage 3, so the menu stays; x 195
		// is stage 2 and opens map_01_02.
		Run run = new Run ("tap 240 348\ntap 287 107\nshow\ntap 195 107\nshow\n", "ClearMapNumber=2");
		Assert.StartsWith ("ExitBall_menu", run.Show (0));
		Assert.StartsWith ("ExitBall_play", run.Show (1));
		Assert.Contains ("Sprite_map 0,-80 map_01_02\n", run.Show (1));
		// on a screen of another shape a cell is as tall as its row
		run = new Run ("tap 240 420\ntap 103 175\nshow\n", "", null, "480", "960");
		Assert.StartsWith ("ExitBall_play", run.Show (0));
	}

	[Fact]
	public void BackKeyLeavesTheMapSelectForTheTitle ()
	{
		Run run = new Run ("tap 240 348\nback\nshow\n", "ClearMapNumber=5");
		Assert.Contains ("Sprite_menuBG 0,0 title\nSprite_soundFlag 0,0 sound_on\n", run.Show (0));
		Assert.DoesNotContain ("Prefab_", run.Show (0));
	}
}
