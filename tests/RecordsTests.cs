// The game's rules: stars, best times, stats, unlocks and saved records (SuperCore), the worlds and levels
// (LevelHandler) and the time display (dalberenUtility).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RecordsTests : IDisposable
{
	// SuperCore is a static singleton that loads the saved records only when it is first made, and the game has no
	// way to reload it: the tests drop the instance so that the next instance() reads the prefs file again.
	static readonly FieldInfo s_instance = typeof(SuperCore).GetField("m_superCore", BindingFlags.NonPublic | BindingFlags.Static);

	readonly string m_path = Path.Combine(Path.GetTempPath(), "superchopper-prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	public RecordsTests()
	{
		// xUnit builds a new RecordsTests for every test, so this constructor runs before each
		// test.
		LevelHandler.poke();
	}

	public void Dispose()
	{
		// Clearing the singleton means the next test's Load() builds a SuperCore from its own
		// file, not one that still holds this test's records in memory.
		s_instance.SetValue(null, null);
		File.Delete(m_path);
	}

	// A SuperCore as the game starts one, reading the test's prefs file.
	SuperCore Load()
	{
		// The prefs file must be chosen before the instance is dropped and rebuilt, since the new
		// SuperCore reads its records while it is being made.
		PlayerPrefs.Use(m_path);
		s_instance.SetValue(null, null);
		return SuperCore.instance();
	}

	static void Run(SuperCore core, int level, float time, bool collisions, int gems = 0)
	{
		core.setChosenLevel(level);
		// The last argument asks for the run to be written to the prefs file;
		// Run_SubmittedWithoutSave_IsNotWrittenToTheFile shows what happens with false.
		core.submitTime(time, collisions, gems, true);
	}

	static int Stars(SuperCore core, int level)
	{
		// Packs the three stars into one number: complete is 1, perfect is 2 and fastest is 4, so
		// complete plus perfect gives 3 and all three give 7, the same values the prefs file
		// stores under the star keys.
		return (core.getLevelStarComplete(level) ? 1 : 0) | (core.getLevelStarPerfect(level) ? 2 : 0) | (core.getLevelStarFastest(level) ? 4 : 0);
	}

	[Fact]
	public void CleanRunWithinTarget_EarnsAllThreeStars_WhichLaterRunsNeverTakeBack()
	{
		SuperCore core = Load();
		// A clean run at 9.5s beats level 0's 10s target, so the complete, perfect and fastest
		// stars all come at once.
		Run(core, 0, 9.5f, false); // target 10s

		Assert.Equal(7, Stars(core, 0));
		Assert.True(core.didLastEarnStars() && core.didLastEarnCompleteStar() && core.didLastEarnPerfectStar() && core.didLastEarnFastStar());
		Assert.True(core.getLastWasFast());
		Assert.True(core.getLastWasBest());
		Assert.Equal(9.5f, core.getLevelTime(0));

		// A slower run with collisions keeps every star already held, but it earns nothing new, so
		// each "last" flag reads false.
		Run(core, 0, 30f, true);
		Assert.Equal(7, Stars(core, 0));
		Assert.False(core.didLastEarnStars() || core.didLastEarnCompleteStar() || core.didLastEarnPerfectStar() || core.didLastEarnFastStar());
		Assert.False(core.getLastWasFast());
		Assert.False(core.getLastWasBest());
	}

	[Fact]
	public void Stars_ComeFromCleanRunsAndTheTarget_EachAnnouncedOnce()
	{
		SuperCore core = Load();
		Run(core, 0, 5f, true); // under the 10s target, but with collisions
		Assert.Equal(1, Stars(core, 0));
		Assert.True(core.didLastEarnCompleteStar());
		Assert.False(core.didLastEarnPerfectStar() || core.didLastEarnFastStar() || core.getLastWasFast());

		// Only the perfect star is new here; the complete star was already held, so it is not
		// announced a second time.
		Run(core, 0, 10.01f, false); // shows 00"10'01 against a 00"10'00 target
		Assert.Equal(3, Stars(core, 0));
		Assert.True(core.didLastEarnPerfectStar());
		Assert.False(core.didLastEarnCompleteStar() || core.getLastWasFast());

		// 10.009s shows as 1000 hundredths, equal to the target's 1000, so it counts as the
		// fastest star.
		Run(core, 0, 10.009f, false); // shows 00"10'00: matches the target
		Assert.Equal(7, Stars(core, 0));
		Assert.True(core.didLastEarnFastStar());
		Assert.False(core.didLastEarnCompleteStar() || core.didLastEarnPerfectStar());
	}

	[Fact]
	public void BestTime_IsReplacedOnlyByARunFasterOnTheDisplay()
	{
		SuperCore core = Load();
		Run(core, 40, 12.349f, true);
		Assert.True(core.getLastWasBest());

		Run(core, 40, 12.341f, true); // faster, but shows the same 00"12'34
		Assert.False(core.getLastWasBest());
		Assert.Equal(12.349f, core.getLevelTime(40));

		// Slower than the held 12.349s, so it is no best time.
		Run(core, 40, 13f, true);
		Assert.False(core.getLastWasBest());

		// 12.339 shows as 00"12'33, one hundredth below the held 12'34, so it replaces the best
		// time.
		Run(core, 40, 12.339f, true);
		Assert.True(core.getLastWasBest());
		Assert.Equal(12.339f, core.getLevelTime(40));
	}

	[Fact]
	public void Stats_CountEveryRun()
	{
		SuperCore core = Load();
		Run(core, 0, 9f, false, 2);
		Run(core, 0, 5f, true, 1); // beats the target despite collisions
		Run(core, 1, 50f, false, 0);

		// Three runs, so three completions; the two runs without collisions count as perfect; on
		// level 0, 9s and 5s both beat the 10s target, but 50s is not counted as beating level 1's
		// target.
		Assert.Equal(3, core.GetNumberOfLevelsCompleted());
		Assert.Equal(2, core.GetNumberOfPerfectLevels());
		Assert.Equal(2, core.GetNumberOfTargetsBeaten());
		// Gems are summed as 2 + 1 + 0 = 3, and play time as 9 + 5 + 50 = 64 seconds.
		Assert.Equal(3, core.GetNumberOfGemsCollected());
		Assert.Equal(64f, core.GetTotalPlayTime());
	}

	[Fact]
	public void Records_AreSaved_AndAFreshSuperCoreReadsThemBack()
	{
		SuperCore core = Load();
		core.setChosenChopper(1);
		Run(core, 20, 6f, false, 3); // Normal 5, target 6.5s

		// A second Load() reads only what the first SuperCore saved, so every assert below checks
		// the file and not the memory.
		core = Load();
		Assert.Equal(20, core.getChosenLevel());
		Assert.Equal(1, core.getChosenChopper());
		Assert.Equal(6f, core.getLevelTime(20));
		Assert.Equal(7, Stars(core, 20));
		// A level never played reports a time of -1.
		Assert.Equal(-1f, core.getLevelTime(19));
		Assert.Equal(0, Stars(core, 21));
		Assert.Equal(1, core.GetNumberOfLevelsCompleted());
		Assert.Equal(3, core.GetNumberOfGemsCollected());
		Assert.Equal(6f, core.GetTotalPlayTime());
		Assert.Equal(1, core.getNumberOfCompletedCoreLevels());
	}

	[Fact]
	public void Run_SubmittedWithoutSave_IsNotWrittenToTheFile()
	{
		SuperCore core = Load();
		core.setChosenLevel(3);
		// With save set to false, the record is held in memory only.
		core.submitTime(7f, false, 0, false);
		Assert.Equal(7f, core.getLevelTime(3));

		core = Load();
		Assert.Equal(-1f, core.getLevelTime(3));
		Assert.Equal(0, Stars(core, 3));
		Assert.Equal(0, core.GetNumberOfLevelsCompleted());
	}

	[Fact]
	public void SaveFromAnotherVersion_IsWipedOnLoad()
	{
		// Each line of the prefs file is a type, a key and a value, split by tabs.
		File.WriteAllLines(m_path, new string[] { "int\tsaveversion\t1975", "float\tEA1time\t5", "int\tEA1star\t7", "int\tCU_UFO\t1" });

		SuperCore core = Load();
		Assert.Equal(-1f, core.getLevelTime(0));
		Assert.Equal(0, Stars(core, 0));
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));

		core = Load();
		Assert.Equal(-1f, core.getLevelTime(0));
		// After the wipe, the file holds the version that a fresh load writes.
		Assert.Equal(1976, PlayerPrefs.GetInt("saveversion", -1));
	}

	[Fact]
	public void Reset_ClearsRecordsStatsAndUnlocks_InTheFileToo()
	{
		SuperCore core = Load();
		Run(core, 5, 8f, false, 4);
		core.UnlockChopper(ChopperHandler.ChopperType.UFO);

		core.reset(); // what the reset menu does
		Assert.Equal(-1f, core.getLevelTime(5));
		Assert.Equal(0, Stars(core, 5));
		Assert.Equal(0, core.GetNumberOfLevelsCompleted());
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
		// The Pro chopper stays unlocked after a reset, unlike UFO.
		Assert.True(core.isChopperUnlocked(ChopperHandler.ChopperType.Pro));

		core = Load();
		Assert.Equal(-1f, core.getLevelTime(5));
		Assert.Equal(0, core.GetNumberOfGemsCollected());
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
	}

	[Fact]
	public void Ufo_UnlocksWhenEveryEasyLevelIsComplete_AndStaysUnlocked()
	{
		SuperCore core = Load();
		// Levels 0 to 14 make only 15 of the Easy world's 16 levels, so UFO stays locked and the
		// world has no time yet.
		for (int level = 0; level < 15; level++)
			Run(core, level, 100f, true);
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
		Assert.Equal(-1f, core.getWorldTime(0));

		Run(core, 15, 100f, true);
		Assert.True(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.Attack));
		Assert.True(core.getWorldStarComplete(0));
		Assert.False(core.getWorldStarPerfect(0));
		// The world time is the sum of its levels' best times: 16 × 100 = 1600.
		Assert.Equal(1600f, core.getWorldTime(0));
		// The unlock counts as unshown until NotifyUnlockChopperPresentation is called for it, and
		// that call is also saved to the file.
		Assert.Equal(1, core.getUnshownUnlockCount());

		core.NotifyUnlockChopperPresentation(ChopperHandler.ChopperType.UFO);
		core = Load();
		Assert.True(core.isChopperUnlocked(ChopperHandler.ChopperType.UFO));
		Assert.True(core.hasChopperUnlockBeenShown(ChopperHandler.ChopperType.UFO));
		Assert.Equal(0, core.getUnshownUnlockCount());
	}

	[Fact]
	public void Attack_UnlocksOnPerfectEasyAndNormal_SuperProAndGameCompleteOnEveryStar()
	{
		SuperCore core = Load();
		// Levels 0 to 31 are Easy and Normal; runs with collisions complete them but earn no
		// perfect star, so Attack stays locked.
		for (int level = 0; level < 32; level++)
			Run(core, level, 99f, true);
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.Attack));

		for (int level = 0; level < 32; level++)
			Run(core, level, 99f, false); // perfect, never fast
		Assert.True(core.isChopperUnlocked(ChopperHandler.ChopperType.Attack));
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.SuperPro));
		Assert.False(core.getGamePerfectStar());
		Assert.Equal(-1f, core.getCoreGameTime());

		// 1s beats every level's target (the lowest, level 32, is 2.03s), so all three stars are
		// held on each of the first 47 levels.
		for (int level = 0; level < 47; level++)
			Run(core, level, 1f, false);
		Assert.False(core.isChopperUnlocked(ChopperHandler.ChopperType.SuperPro));
		Assert.False(core.isGameComplete());

		Run(core, 47, 1f, false);
		Assert.True(core.isChopperUnlocked(ChopperHandler.ChopperType.SuperPro));
		Assert.True(core.getGameCompleteStar() && core.getGamePerfectStar() && core.getGameFastStar());
		Assert.True(core.isGameComplete());
		// The core game time is 48 levels × 1s.
		Assert.Equal(48f, core.getCoreGameTime());
		Assert.Equal(48, core.getNumberOfFastCoreLevels());
	}

	[Fact]
	public void WorldStars_AreThoseEveryLevelHolds()
	{
		List<string> prefs = new List<string> { "int\tsaveversion\t1976" };
		for (int i = 1; i <= 16; i++)
		{
			// Level 1 stores 3 (no fastest star) and level 2 stores 5 (no perfect star).
			prefs.Add("int\tEA" + i + "star\t" + (i == 1 ? 3 : i == 2 ? 5 : 7)); // complete + perfect, complete + fast
			prefs.Add("float\tEA" + i + "time\t10");
		}
		File.WriteAllLines(m_path, prefs);
		SuperCore core = Load();
		// A world gets a star only when every level holds it, so here only the complete star
		// survives.
		Assert.True(core.getWorldStarComplete(0));
		Assert.False(core.getWorldStarPerfect(0) || core.getWorldStarFastest(0));
	}

	[Fact]
	public void Worlds_HoldSixteenLevelsEachInOrder()
	{
		Assert.Equal(3, LevelHandler.getNumberOfWorlds());
		Assert.Equal(48, LevelHandler.getNumberOfLevels());
		string[] names = { "Easy", "Normal", "Expert" };
		SuperCore core = Load();
		for (int w = 0; w < 3; w++)
		{
			Assert.Equal(names[w], LevelHandler.getWorldName(w));
			Assert.Equal(16, LevelHandler.worldGetLevelCount(w));
			for (int i = 0; i < 16; i++)
			{
				// Level numbers run world by world: world 1, index 3 is level 19.
				Assert.Equal(w * 16 + i, LevelHandler.worldGetLevel(w, i));
				Assert.Equal(i, LevelHandler.worldGetLevelIndex(w, w * 16 + i));
				Assert.Equal(w, core.getWorldForLevel(w * 16 + i));
			}
		}

		// Out-of-range worlds or indices give -1 rather than throwing.
		Assert.Equal(-1, LevelHandler.worldGetLevelIndex(0, 16));
		Assert.Equal(-1, LevelHandler.worldGetLevelIndex(3, 0));
		Assert.Equal(-1, LevelHandler.worldGetLevel(1, 16));
		Assert.Equal(-1, LevelHandler.worldGetLevel(-1, 0));
		Assert.Equal(-1, LevelHandler.worldGetLevelCount(3));
		Assert.Equal(-1, core.getWorldForLevel(48));
	}

	[Fact]
	public void Levels_HaveTheirScenesTargetsAndDistinctSaveCodes()
	{
		Assert.Equal("Level_Core", LevelHandler.getLevelSceneName(0));
		Assert.Equal("Easy Test", LevelHandler.getLevelName(15));
		Assert.Equal("Level_UpDown1", LevelHandler.getLevelSceneName(16));
		Assert.Equal("Level_ComboFinishExpert", LevelHandler.getLevelSceneName(47));
		// The scene name is clamped to the last level above the range and to the first level below
		// it.
		Assert.Equal("Level_ComboFinishExpert", LevelHandler.getLevelSceneName(60)); // clamped
		Assert.Equal("Level_Core", LevelHandler.getLevelSceneName(-1));

		Assert.Equal(10f, LevelHandler.getFastTimeForLevel(0));
		Assert.Equal(72f, LevelHandler.getFastTimeForLevel(15));
		Assert.Equal(55f, LevelHandler.getFastTimeForLevel(31));
		Assert.Equal(2.03f, LevelHandler.getFastTimeForLevel(32));
		Assert.Equal(95f, LevelHandler.getFastTimeForLevel(47));
		// Unlike the scene name, the target time is not clamped and gives -1 out of range.
		Assert.Equal(-1f, LevelHandler.getFastTimeForLevel(48));
		Assert.Equal(-1f, LevelHandler.getFastTimeForLevel(-1));

		Assert.Equal("EA1", LevelHandler.getLevelMicroCodeName(0));
		// A code is the world's prefix plus the 1-based index, so level 31 (world 1, index 15) is
		// NO16.
		Assert.Equal("NO16", LevelHandler.getLevelMicroCodeName(31));
		Assert.Equal("EX16", LevelHandler.getLevelMicroCodeName(47));
		HashSet<string> codes = new HashSet<string>();
		for (int level = 0; level < 48; level++)
		{
			// HashSet.Add returns false on a repeat, so this checks that no two levels share a
			// save code.
			Assert.True(codes.Add(LevelHandler.getLevelMicroCodeName(level)));
			Assert.False(string.IsNullOrEmpty(LevelHandler.getLevelSceneName(level)));
			Assert.True(LevelHandler.getFastTimeForLevel(level) > 0f);
		}
	}

	[Fact]
	public void TimeStrings_ShowMinutesSecondsAndHundredths()
	{
		// 83.456s is 1 minute and 23.456 seconds; the hundredths show 45, not 46, so they are cut
		// off rather than rounded.
		Assert.Equal("01\"23'45", dalberenUtility.timeToString(83.456f));
		// 6061.5s is 101 minutes and 1.5 seconds, but the minutes show 99.
		Assert.Equal("99\"01'50", dalberenUtility.timeToString(6061.5f)); // minutes stop at 99
		// 3723.5s is 1 hour, 2 minutes and 3.5 seconds.
		Assert.Equal("1hrs 02\"03'50", dalberenUtility.timeToStringLong(3723.5f));
		// 12345 hundredths is 123.45 seconds, or 2 minutes and 3.45 seconds.
		Assert.Equal("02\"03'45", dalberenUtility.hundredthsToString(12345));
	}

	[Fact]
	public void CompareDisplayTimes_IgnoresWhatTheDisplayDoesNotShow()
	{
		// Both times show as 1234 hundredths, so they compare equal.
		Assert.Equal(0, dalberenUtility.CompareDisplayTimes(12.341f, 12.349f));
		Assert.Equal(-1, dalberenUtility.CompareDisplayTimes(12.339f, 12.341f));
		// The result is the difference in shown hundredths: 6100 − 5999 = 101.
		Assert.Equal(101, dalberenUtility.CompareDisplayTimes(61f, 59.99f));
		Assert.Equal(1234, dalberenUtility.CalculateDisplayHundredths(12.349f));
	}
}
