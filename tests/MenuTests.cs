// The menu screens, played from the boot scene through the player with typed keys and clicks.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;
using static Game;

/// <summary>
/// The clicks are screen coordinates on the menus' buttons. Each test checks what the buttons lead
/// to by the scene loaded or the labels drawn.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// "wait 7" lets the splash screen end and the title load. Return is the title's any-key press,
	/// and the final wait lets the menu come up.
	/// </summary>
	static readonly string[] ToMenu = { "wait 7", "key Return", "wait 1" };

	/// <summary>
	/// This version line is kept when the progress is reset: after a confirmed reset it is the only
	/// line left in the file.
	/// </summary>
	const string Version = "int\tsaveversion\t1976";

	// Every level's stars earned (10s each), every chopper unlocked and its unlock shown.
	static string[] GameCompletePrefs()
	{
		// There are three worlds of 16 levels each, which gives the 48 of the "of 48" labels.
		List<string> prefs = new List<string> { Version };
		foreach (string world in new[] { "EA", "NO", "EX" })
			for (int i = 1; i <= 16; i++)
			{
				prefs.Add("int\t" + world + i + "star\t7");
				prefs.Add("float\t" + world + i + "time\t10");
			}
		foreach (string chopper in new[] { "CU_UFO", "CU_Attack", "CU_SuperPro" })
		{
			// Each chopper gets both its unlock key and the matching "p" key. The unlock test
			// shows the "p" key is written once an unlock has been presented.
			prefs.Add("int\t" + chopper + "\t1");
			prefs.Add("int\t" + chopper + "p\t1");
		}
		return prefs.ToArray();
	}

	[Fact]
	public void Boot_SplashFadesInAndOut_TitlePromptsForAKey_WhichGoesToTheMenu_EscapeOnTheTitleQuits()
	{
		using (Game g = new Game())
		{
			// The logo's alpha is read at 0.5 s, 1.5 s and 3.5 s. It must rise, then fall, and
			// never reach 0; Game.Alpha reads 1 when a line has no alpha.
			float fadingIn = Alpha(g.Run("wait 0.5", "screen"), "texture m_logoTexture");
			float shown = Alpha(g.Run("wait 1", "screen"), "texture m_logoTexture");
			float fadingOut = Alpha(g.Run("wait 2", "screen"), "texture m_logoTexture");
			Assert.True(fadingIn < shown && fadingOut < shown && fadingIn > 0f && fadingOut > 0f, fadingIn + " " + shown + " " + fadingOut);

			// By 6.5 s the title has loaded, and it is the only scene loaded by these commands.
			string title = g.Run("wait 3", "screen");
			Assert.Equal(new[] { "TitleScreen" }, ScenesLoaded(title));
			Shows(title, "Press Any Key To Begin");

			// Any key, M here, leads to the menu, and Escape there goes back to the title.
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(g.Run("key M", "wait 1")));
			Assert.Equal(new[] { "TitleScreen" }, ScenesLoaded(g.Run("key Escape", "wait 1")));
			// Escape on the title sets the player's quit flag.
			Assert.False(g.player.quit);
			g.Run("key Escape");
			Assert.True(g.player.quit);
		}
	}

	[Fact]
	public void MainMenu_ShowsProgress_AndItsButtonsLeadToEachScreen()
	{
		using (Game g = new Game())
		{
			string menu = g.Run(ToMenu.Concat(new[] { "screen" }).ToArray());
			Assert.Equal(new[] { "SplashScene", "TitleScreen", "MenuScene" }, ScenesLoaded(menu));
			// With empty prefs every figure of the progress panel is zero.
			Shows(menu, "GAME PROGRESS", "No Time Set", "0 of 48 Complete Stars", "0 of 48 Perfect Stars", "0 of 48 Fast Stars");

			Shows(g.Run("click 320 198", "wait 1", "screen"), "CHOOSE DIFFICULTY");
			// Return on the main menu also opens the difficulty screen.
			Shows(g.Run("key Escape", "wait 1", "key Return", "wait 1", "screen"), "CHOOSE DIFFICULTY");
			g.Run("key Escape", "wait 1");
			Assert.Equal(new[] { "HowToPlayScene" }, ScenesLoaded(g.Run("click 320 279", "wait 1")));
			g.Run("key Escape", "wait 1");
			Shows(g.Run("click 320 360", "wait 1", "screen"), "OPTIONS");
			// The back button returns from the options to the main menu.
			Shows(g.Run("click 640 660", "wait 1", "screen"), "GAME PROGRESS");
			Assert.Equal(new[] { "TitleScreen" }, ScenesLoaded(g.Run("click 320 440", "wait 1")));
		}
	}

	[Fact]
	public void DifficultySelect_CyclesEasyNormalExpert_ByArrowsAndButtons_SelectsTheWorld()
	{
		using (Game g = new Game())
		{
			g.Run(ToMenu);
			// The click at 1088 acts like the right arrow and the click at 192 like the left
			// arrow. Both wrap: right from Expert gives Easy, and left from Easy gives Expert.
			Shows(g.Run("key Return", "wait 1", "screen"), "Easy", "1 of 3", "0 of 16 Levels Completed");
			Shows(g.Run("key RightArrow", "wait 0.5", "screen"), "Normal", "2 of 3");
			Shows(g.Run("click 1088 180", "wait 0.5", "screen"), "Expert", "3 of 3");
			Shows(g.Run("key RightArrow", "wait 0.5", "screen"), "Easy", "1 of 3");
			Shows(g.Run("key LeftArrow", "wait 0.5", "screen"), "Expert");
			Shows(g.Run("click 192 180", "wait 0.5", "screen"), "Normal");

			string levels = g.Run("click 960 660", "wait 1", "screen");
			// Level names are numbered across the worlds, 16 per world, so Normal's first level is
			// name 16. Choosing Normal sets the zero-based world to 1.
			Shows(levels, "CHOOSE LEVEL", "Normal", "1 of 16", LevelHandler.getLevelName(16));
			Assert.Equal(1, SuperCore.instance().getChosenWorld());
			// Back from the level screen keeps Normal chosen.
			Shows(g.Run("key Escape", "wait 1", "screen"), "CHOOSE DIFFICULTY", "Normal");
			Shows(g.Run("click 320 660", "wait 1", "screen"), "GAME PROGRESS");
		}
	}

	[Fact]
	public void LevelSelect_BrowsesTheSixteenLevelsByName_SelectGoesToChopperSelect_BackToDifficulty()
	{
		using (Game g = new Game())
		{
			g.Run(ToMenu);
			g.Run("key Return", "wait 1", "key Return", "wait 1");
			// Each pass draws the screen before pressing right, so pass i shows level i + 1 with
			// name i. After 16 presses the list has wrapped back to level 1.
			for (int i = 0; i < 16; i++)
				Shows(g.Run("screen", "key RightArrow", "wait 0.3"), "CHOOSE LEVEL", (i + 1) + " of 16", LevelHandler.getLevelName(i), "Easy");
			Shows(g.Run("screen"), "1 of 16", "Singularity");
			// Left from level 1 wraps to 16, and the left button then gives 15, name 14.
			Shows(g.Run("key LeftArrow", "wait 0.3", "click 192 180", "wait 0.3", "screen"), "15 of 16", LevelHandler.getLevelName(14));

			Shows(g.Run("key Escape", "wait 1", "screen"), "CHOOSE DIFFICULTY");
			Shows(g.Run("key Return", "wait 1", "screen"), "CHOOSE LEVEL");
			Shows(g.Run("click 960 660", "wait 1", "screen"), "CHOOSE CHOPPER");
			// The chosen level is zero-based: "15 of 16" is stored as 14.
			Assert.Equal(14, SuperCore.instance().getChosenLevel());
		}
	}

	[Fact]
	public void ChopperSelect_NamesTheChoppers_ALockedOneCannotBeChosen_SelectPreviewsTheLevel()
	{
		using (Game g = new Game())
		{
			g.Run(ToMenu);
			Shows(g.Run("key Return", "wait 1", "key Return", "wait 1", "key Return", "wait 1", "screen"), "CHOOSE CHOPPER", "1 of 6", "Rookie 1000");
			Shows(g.Run("key RightArrow", "wait 0.5", "screen"), "2 of 6", "Twin Spinner");
			// Chopper 4 of 6 is locked with empty prefs. Its name is shown as "Locked", and
			// choosing it only shows a message, loading no scene and staying on the chopper
			// screen.
			string locked = g.Run("key RightArrow", "wait 0.5", "click 1088 180", "wait 0.5", "screen", "key Return", "wait 1", "screen");
			Shows(locked, "4 of 6", "Locked", "Chopper Locked!!");
			Assert.DoesNotContain("UFO", Labels(locked));
			Assert.Empty(ScenesLoaded(locked));
			Assert.DoesNotContain("CHOOSE LEVEL", Labels(locked));

			Shows(g.Run("key Escape", "wait 1", "screen"), "CHOOSE LEVEL");
			g.Run("key Return", "wait 1");
			string level = g.Run("key LeftArrow", "wait 0.5", "screen", "key Return", "wait 1");
			Shows(level, "3 of 6", "Red Squirrel");
			Assert.Equal(new[] { "Level_Core" }, ScenesLoaded(level));
			Assert.True(SuperCore.instance().isPreviewMode());
			// "3 of 6" is stored as the zero-based chopper 2, and choosing it opens the level in
			// preview.
			Assert.Equal(2, SuperCore.instance().getChosenChopper());
		}
	}

	[Fact]
	public void Options_MusicTurnsOffAndOn_AndIsSaved_BackGoesToTheMenu()
	{
		using (Game g = new Game())
		{
			g.Run(ToMenu);
			string options = g.Run("click 320 360", "wait 1", "screen");
			Shows(options, "OPTIONS", "MUSIC");
			Assert.Contains("playing: Music", options);

			// The same button turns the music off and then back on. Each change is written to the
			// prefs file at once, and "playing:" reports what audio runs.
			string off = g.Run("click 680 144", "wait 0.5", "screen");
			Assert.Contains("playing: nothing", off);
			Assert.Contains("int\tmusic\t0", g.SavedPrefs());
			Assert.False(SuperCore.instance().isMusicOn());

			string on = g.Run("click 680 144", "wait 0.5", "screen");
			Assert.Contains("playing: Music", on);
			Assert.Contains("int\tmusic\t1", g.SavedPrefs());

			Shows(g.Run("click 640 660", "wait 1", "screen"), "GAME PROGRESS");
		}
	}

	[Fact]
	public void Stats_ShowTheSavedFigures_BackGoesToOptions()
	{
		string[] prefs = { Version, "int\tStatsCompleted\t3", "int\tStatsPerfect\t2", "int\tStatsTargets\t1", "int\tStatsGems\t12", "float\tStatsPlayTime\t3723.5" };
		using (Game g = new Game(prefs))
		{
			g.Run(ToMenu);
			string stats = g.Run("click 320 360", "wait 1", "click 640 252", "wait 1", "screen");
			// The figures are drawn as saved. The play time of 3723.5 s is 1 h, 2 min and 3.5 s,
			// drawn as minutes, seconds and hundredths: 02"03'50.
			Assert.Equal(new[] { "STATS", "Levels Completed", "3", "Levels Perfect", "2", "Targets Beaten", "1", "Gems Collected", "12", "Total Play Time", "1hrs 02\"03'50" }, Labels(stats));
			Shows(g.Run("click 640 660", "wait 1", "screen"), "OPTIONS");
		}
	}

	[Fact]
	public void Reset_DeclinedKeepsProgress_ConfirmedClearsItAndRestartsAtTheSplash()
	{
		string[] prefs = { Version, "int\tEA1star\t7", "float\tEA1time\t5", "int\tStatsCompleted\t1", "int\tCU_UFO\t1", "int\tCU_UFOp\t1" };
		using (Game g = new Game(prefs))
		{
			Shows(g.Run(ToMenu.Concat(new[] { "screen" }).ToArray()), "1 of 48 Complete Stars");
			// The reset button opens a warning, and the back button declines it, leaving progress
			// intact.
			Shows(g.Run("click 320 360", "wait 1", "click 640 504", "wait 1.5", "screen"), "RESET GAME", "WARNING!!");
			Shows(g.Run("click 640 660", "wait 1", "screen"), "OPTIONS");
			Assert.True(SuperCore.instance().getLevelStarComplete(0));

			// Confirming loads the splash scene and clears stars, completion counts and unlocks.
			string reset = g.Run("click 640 504", "wait 1.5", "click 640 468", "wait 1");
			Assert.Equal(new[] { "SplashScene" }, ScenesLoaded(reset));
			Assert.False(SuperCore.instance().getLevelStarComplete(0));
			Assert.Equal(0, SuperCore.instance().GetNumberOfLevelsCompleted());
			Assert.False(SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.UFO));
			// Only the version line remains in the file.
			Assert.Equal(new[] { Version }, g.SavedPrefs());
			Shows(g.Run(ToMenu.Concat(new[] { "screen" }).ToArray()), "0 of 48 Complete Stars");
		}
	}

	[Fact]
	public void HowToPlay_PagesGoInOrder_ByArrowsAndButtons_BackGoesToTheMenu()
	{
		using (Game g = new Game())
		{
			g.Run(ToMenu);
			Shows(g.Run("click 320 279", "wait 1", "screen"), "1 of 11", "Press Power Button To Climb.");
			Shows(g.Run("click 1088 360", "wait 0.5", "screen"), "2 of 11", "Arrow Keys Control Direction.");
			Shows(g.Run("key RightArrow", "wait 0.5", "screen"), "3 of 11");
			Shows(g.Run("click 192 360", "wait 0.5", "screen"), "2 of 11");
			// Paging stops at the ends rather than wrapping: two lefts from page 2 stay on page 1.
			Shows(g.Run("key LeftArrow", "wait 0.5", "key LeftArrow", "wait 0.5", "screen"), "1 of 11");
			// Twelve presses from page 1 stop on page 11, where no next button is drawn.
			string last = g.Run(Enumerable.Repeat("key RightArrow", 12).Concat(new[] { "wait 0.5", "screen" }).ToArray());
			Shows(last, "11 of 11");
			Assert.DoesNotContain("texture g_unpressedNextTexture", last);

			string menu = g.Run("key Escape", "wait 1", "screen");
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(menu));
			Shows(menu, "GAME PROGRESS");
		}
	}

	[Fact]
	public void Credits_ScreensChangeOverTime_LinksOpen_BackGoesToTheOptions()
	{
		using (Game g = new Game())
		{
			g.Run(ToMenu);
			string first = g.Run("click 320 360", "wait 1", "click 640 360", "wait 1", "screen");
			Assert.Equal(new[] { "CreditsScene" }, ScenesLoaded(first));
			Shows(first, "CREDITS", "Sam Carter");
			// Each link button prints an "open" line with its address.
			Assert.Contains("open http://www.twitter.com/samcarterdev", g.Run("click 640 660", "wait 0.2"));
			Assert.Contains("open http://VelsaNor.com", g.Run("click 960 660", "wait 0.2"));

			// Six seconds later a second credits screen replaces the first, and the first screen's
			// name is gone.
			string second = g.Run("wait 6", "screen");
			Shows(second, "Mira Jane Holt");
			Assert.DoesNotContain("Sam Carter", Labels(second));

			// Escape from the credits loads the menu scene and lands on the options, the screen
			// the credits were opened from.
			string back = g.Run("key Escape", "wait 1", "screen");
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(back));
			Shows(back, "OPTIONS");
		}
	}

	[Fact]
	public void Unlock_UnshownChopperIsPresentedOnce_AndMarkedShown()
	{
		using (Game g = new Game(Version, "int\tCU_UFO\t1"))
		{
			string unlock = g.Run(ToMenu.Concat(new[] { "screen" }).ToArray());
			// The UFO is unlocked but not yet marked shown, so the title leads to the unlock scene
			// instead of the menu.
			Assert.Equal(new[] { "SplashScene", "TitleScreen", "UnlockScene" }, ScenesLoaded(unlock));
			Shows(unlock, "UNLOCK", "UFO Unlocked!");

			Assert.Equal(new[] { "TitleScreen" }, ScenesLoaded(g.Run("key Return", "wait 1")));
			// Leaving the unlock scene writes the shown mark, so after a restart the title leads
			// to the menu again.
			Assert.Contains("int\tCU_UFOp\t1", g.SavedPrefs());
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(g.Run("key Return", "wait 1")));
			// The menu the unlock asked for is cleared: the credits go back to the options.
			Shows(g.Run("click 320 360", "wait 1", "click 640 360", "wait 1", "key Escape", "wait 1", "screen"), "OPTIONS");

			g.Restart();
			Assert.Equal(new[] { "SplashScene", "TitleScreen", "MenuScene" }, ScenesLoaded(g.Run(ToMenu)));
		}
	}

	[Fact]
	public void GameComplete_ShownOnceWhenEveryStarIsEarned_ThenTheCredits_WhoseBackGoesToTheTitle()
	{
		using (Game g = new Game(GameCompletePrefs()))
		{
			string complete = g.Run(ToMenu.Concat(new[] { "screen" }).ToArray());
			// With every star earned and the game-complete mark unset, the title leads to the
			// game-complete scene.
			Assert.Equal(new[] { "SplashScene", "TitleScreen", "GameCompleteScene" }, ScenesLoaded(complete));
			Shows(complete, "Congratulations!", "You Beat The Game!");

			Assert.Equal(new[] { "CreditsScene" }, ScenesLoaded(g.Run("key Return", "wait 1")));
			Assert.Contains("int\tCompletep\t1", g.SavedPrefs());
			// Credits opened from here go back to the title, not to the options.
			Assert.Equal(new[] { "TitleScreen" }, ScenesLoaded(g.Run("key Escape", "wait 1")));
			string menu = g.Run("key Return", "wait 1", "screen");
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(menu));
			// The total of the best times is 48 × 10 s = 480 s, which is 8 minutes, drawn as
			// 08"00'00.
			Shows(menu, "All Complete Stars Awarded!", "08\"00'00");

			g.Restart();
			Assert.Equal(new[] { "SplashScene", "TitleScreen", "MenuScene" }, ScenesLoaded(g.Run(ToMenu)));
		}
	}

	[Fact]
	public void Player_ReportsUnknownCommandsKeysAndBadArguments_AndGoesOn()
	{
		using (Game g = new Game())
		{
			// Each bad command prints one error and is skipped. A "hold" with no key reports an
			// empty key name.
			string errors = g.Run("fly 3", "key Q", "hold", "wait soon", "click 10", "wait 7");
			Assert.Equal(new[]
			{
				"error: unknown command 'fly'",
				"error: no key named 'Q' in KeyCode",
				"error: no key named '' in KeyCode",
				"error: bad argument in 'wait soon'",
				"error: bad argument in 'click 10'",
			}, Lines(errors).Where(l => l.StartsWith("error:")).ToArray());
			// The final "wait 7" still runs after the errors, so the splash gives way to the
			// title.
			Assert.Equal(new[] { "SplashScene", "TitleScreen" }, ScenesLoaded(errors));
		}
	}
}
