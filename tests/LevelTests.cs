// A level played from the boot scene through the player: typed keys, clicks and contacts.
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Each test opens its own Game, which drops SuperCore and uses a new prefs file, so no progress
/// carries from one test to the next. The arrays below are command scripts, each built by extending
/// the one before.
/// </summary>
public class LevelTests
{
	// Boot, title, menu, difficulty, level and chopper select: the chosen level opens in preview.
	static readonly string[] ToPreview = { "wait 7", "key Return", "wait 1", "key Return", "wait 1", "key Return", "wait 1", "key Return", "wait 1", "key Return", "wait 2" };
	// Proceed from the preview: the level restarts in play mode and waits for a key.
	static readonly string[] ToStart = ToPreview.Concat(new[] { "key Return", "wait 1" }).ToArray();
	// The level running.
	static readonly string[] ToFlight = ToStart.Concat(new[] { "key Space", "wait 0.3" }).ToArray();
	/// <summary>
	/// These are the three gems of the first Easy level. Touching all of them is what lights the
	/// landing pad.
	/// </summary>
	static readonly string[] AllGems = { "touch Gem1", "touch Gem2", "touch Gem3" };

	/// <summary>
	/// This is looked up on every call rather than kept, because restarting a level loads the scene
	/// again and replaces the object.
	/// </summary>
	static GameMonitorScript Monitor() { return GameObject.Find("GameMonitor").GetComponent<GameMonitorScript>(); }
	static GameObject Heli() { return HeliSpawnerScript.getHeli(); }
	/// <summary>
	/// The space before the sound's name keeps "PickupSFXer" from matching a "LastPickupSFXer"
	/// line, since in that line the name is preceded by "t" rather than a space.
	/// </summary>
	static bool Playing(string output, string sound) { return Lines(output).Any(l => l.StartsWith("playing:") && l.Contains(" " + sound)); }

	[Fact]
	public void Preview_ShowsTheChosenLevel_ProceedPlaysIt_BackExitsToTheMenu()
	{
		using (Game g = new Game())
		{
			// "screen" is appended so that one output holds both the scenes loaded and the labels
			// drawn.
			string preview = g.Run(ToPreview.Concat(new[] { "screen" }).ToArray());
			// Last() is used because the output also lists the scenes loaded earlier on the way to
			// the level.
			Assert.Equal("Level_Core", ScenesLoaded(preview).Last());
			Assert.True(SuperCore.instance().isPreviewMode());
			Assert.Contains(Labels(preview), l => l.StartsWith("Easy 1  /  Singularity  /  TARGET"));
			// In preview the view comes from a camera tagged PreviewCamera, Camera.main is absent
			// and the chopper's controller is disabled.
			Assert.NotNull(GameObject.FindGameObjectWithTag("PreviewCamera"));
			Assert.Null(Camera.main);
			Assert.False(Heli().GetComponent<HeliController>().enabled);

			// Proceeding from the preview loads Level_Core again, and it is the only scene loaded
			// by these two commands.
			Assert.Equal(new[] { "Level_Core" }, ScenesLoaded(g.Run("key Return", "wait 1")));
			Assert.True(SuperCore.instance().isPlayMode());
			Assert.NotNull(Camera.main);
		}
		// A second, fresh Game starts again from the boot scene to check the other way out of the
		// preview.
		using (Game g = new Game())
		{
			g.Run(ToPreview);
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(g.Run("key Escape", "wait 1")));
		}
	}

	[Fact]
	public void Start_WaitsShowingTheGoal_WithTheTimerHidden_AnyKeyStartsIt()
	{
		using (Game g = new Game())
		{
			// The goal and the target are shown. The best is "NOT SET" because the prefs are
			// empty.
			string waiting = g.Run(ToStart.Concat(new[] { "screen" }).ToArray());
			Shows(waiting, "Complete Level", "Collect All Gems, Then Land On Pad!!");
			Assert.Contains(Labels(waiting), l => l.Contains("TARGET: 00\"10'00  /  BEST: NOT SET"));
			Assert.DoesNotContain(Labels(waiting), l => l.StartsWith("Time :"));
			// Over a full second of waiting the chopper's height does not change, so nothing moves
			// it before the start key.
			Vector3 before = Heli().transform.position;
			g.Run("wait 1");
			Assert.Equal(before.y, Heli().transform.position.y);
			Assert.False(Monitor().isActive());

			// X, a key with no other role here, starts the level too.
			string started = g.Run("key X", "wait 1", "screen");
			Assert.True(Monitor().isActive());
			Assert.Contains(Labels(started), l => l.StartsWith("Time : "));
		}
	}

	[Fact]
	public void Flight_PowerLiftsTheChopperAndSpeedsTheRotor_ArrowsSteerIt()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			// The chopper's height and the rotor's static flag are both read before any power is
			// applied.
			float low = Heli().transform.position.y;
			Assert.False(RotorRotate.powered);
			// Holding LeftShift is the power: within one second it must lift the chopper by more
			// than one unit and set the rotor flag.
			string powered = g.Run("hold LeftShift", "wait 1", "screen");
			Assert.True(Heli().transform.position.y > low + 1f);
			Assert.True(RotorRotate.powered);
			// The x coordinate stays 0.0 while only power is held.
			Assert.Contains(Lines(powered), l => l.StartsWith("chopper at (0.0, "));

			Vector3 before = Heli().transform.position;
			// Both keys are released, and the 0.1 s wait lets the rotor flag fall back to false.
			// Only the horizontal part of the move, x and z, is measured.
			g.Run("hold RightArrow", "wait 1", "release RightArrow", "release LeftShift", "wait 0.1");
			Vector3 moved = Heli().transform.position - before;
			Assert.True(new Vector2(moved.x, moved.z).magnitude > 0.5f);
			Assert.False(RotorRotate.powered);
		}
	}

	[Fact]
	public void Gems_EachIsCountedSoundedAndHidden_AllLightThePad_WhichOnlyThenEndsTheLevel()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			// Landing before any gem is collected does not end the level.
			g.Run("touch landingpad", "wait 0.1");
			Assert.False(Monitor().isLevelOver());

			// A collected gem is removed from the scene, so a second touch of the same gem fails
			// the name lookup in Contacts.Send.
			string first = g.Run("touch Gem1", "screen");
			Assert.Equal(1, Monitor().getPickupCount());
			Assert.Null(GameObject.Find("Gem1"));
			Assert.True(Playing(first, "PickupSFXer"));
			// With one of the three gems collected, the pad stays black.
			Assert.Contains("landing pad colour (0.00, 0.00, 0.00, 1.00)", Lines(first));
			Assert.Contains("error: the scene has no object named 'Gem1'", Lines(g.Run("touch Gem1")));

			// The last gem plays its own sound and turns the pad yellow (1, 1, 0).
			string all = g.Run("touch Gem2", "touch Gem3", "screen");
			Assert.Equal(3, Monitor().getPickupCount());
			Assert.True(Playing(all, "LastPickupSFXer"));
			Assert.Contains("landing pad colour (1.00, 1.00, 0.00, 1.00)", Lines(all));

			// Only now does landing end the level; the 0.1 s wait gives the game time to register
			// it.
			g.Run("touch landingpad", "wait 0.1");
			Assert.True(Monitor().isLevelOver());
		}
	}

	[Fact]
	public void Collisions_ObstacleAddsAPenalty_TheSwitchFlipsTheFlipper_DeadlyObstacleDisqualifies()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			// The obstacle is counted once, shown with a one-second penalty label and sounded.
			string hit = g.Run("touch Obstacle", "wait 0.2", "screen");
			Assert.Equal(1, Monitor().getCollisionCount());
			Shows(hit, "+1s Penalty!");
			Assert.True(Playing(hit, "CollisionSFXer"));

			// The flipper starts upright. A second after the switch is touched it is upside down.
			Transform flipper = GameObject.Find("Flipper").transform;
			Assert.True(flipper.up.y > 0.99f);
			g.Run("touch Switch", "wait 1");
			Assert.True(flipper.up.y < -0.99f);
			// Touching the switch is not counted as a collision, so the count stays at 1.
			Assert.Equal(1, Monitor().getCollisionCount());

			// A deadly obstacle disqualifies. The results then offer a restart but no next level,
			// and R loads the level again.
			string dead = g.Run("touch DeadlyObstacle", "wait 2", "screen");
			Assert.True(Monitor().isDead());
			Shows(dead, "DISQUALIFIED!!", "Easy 1  /  Singularity  /  Disqualified");
			Assert.Contains(Lines(dead), l => l.StartsWith("texture g_labelRestartTexture"));
			Assert.DoesNotContain(Lines(dead), l => l.StartsWith("texture g_nextLVLUnpressedTexture"));
			Assert.Equal(new[] { "Level_Core" }, ScenesLoaded(g.Run("key R", "wait 1")));
		}
	}

	[Fact]
	public void Bounds_LeavingTheWarningVolumeWarns_ReturningHidesIt_LeavingTheLevelEndsIt()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			// Leaving a trigger sends OnTriggerExit and touching it sends OnTriggerEnter. Leaving
			// the warning volume draws the warning texture, and entering it again removes it.
			Assert.Contains(Lines(g.Run("leave OutOfBoundsWarning", "screen")), l => l.StartsWith("texture m_warningTexture"));
			Assert.DoesNotContain(Lines(g.Run("touch OutOfBoundsWarning", "screen")), l => l.StartsWith("texture m_warningTexture"));

			// Leaving the outer volume ends the level as out of bounds, with no next-level button.
			// Escape then returns to the menu.
			string gone = g.Run("leave OutOfBounds", "wait 0.5", "screen");
			Assert.True(Monitor().isOutOfBounds());
			Shows(gone, "OUT OF BOUNDS!!", "Stay in the Level!");
			Assert.True(Playing(gone, "OOBSFXer"));
			Assert.DoesNotContain(Lines(gone), l => l.StartsWith("texture g_nextLVLUnpressedTexture"));
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(g.Run("key Escape", "wait 1")));
		}
	}

	[Fact]
	public void Pause_StopsTheGameWithItsMenu_ResumeRestartAndExit()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			// P pauses with Time.timeScale at 0, and a further second of waiting leaves the level
			// time unchanged.
			string paused = g.Run("key P", "wait 1", "screen");
			Assert.Contains(Lines(paused), l => l.StartsWith("texture g_resumeUnpressedTexture"));
			Assert.Equal(0f, Time.timeScale);
			float time = Monitor().getLevelTime();
			g.Run("wait 1");
			Assert.Equal(time, Monitor().getLevelTime());

			// The click resumes play: the time scale is back at 1 and the timer moves on.
			g.Run("click 960 659", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Monitor().getLevelTime() > time);

			// The Pause input button pauses as well as the P key, and R restarts from the pause
			// menu.
			Assert.Equal(new[] { "Level_Core" }, ScenesLoaded(g.Run("button Pause", "wait 1", "key R", "wait 1")));
			// After a restart the level again waits for a key, so Space starts it before P pauses
			// and Escape exits to the menu.
			Assert.Equal(new[] { "MenuScene" }, ScenesLoaded(g.Run("key Space", "wait 0.5", "key P", "wait 1", "key Escape", "wait 1")));
		}
	}

	[Fact]
	public void Results_AFirstCleanFastLanding_EarnsEveryStar_SavesTheRecords_AndLeadsToTheNextLevel()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			// All gems, no collision and a quick landing earn the new-highscore sound rather than
			// the plain completion sound.
			Assert.True(Playing(g.Run(AllGems.Concat(new[] { "touch landingpad", "wait 0.1", "screen" }).ToArray()), "LevelCompleteNewHighscoreSFXer"));
			Shows(g.Run("wait 2", "screen"), "You Won All The Stars!");
			// The star record is already saved to the prefs file once the stars are announced.
			Assert.Contains("int\tEA1star\t7", g.SavedPrefs());

			string results = g.Run("key Return", "wait 1", "screen");
			Shows(results, "TIME", "New Fastest Time!!");
			// Next level loads Level_Core2, and the zero-based chosen level moves from 0 to 1.
			Assert.Equal(new[] { "Level_Core2" }, ScenesLoaded(g.Run("key Return", "wait 1")));
			Assert.Equal(1, SuperCore.instance().getChosenLevel());

			// Restart saves, drops SuperCore and boots again, so the menu's counts come back from
			// the file.
			g.Restart();
			Shows(g.Run("wait 7", "key Return", "wait 1", "screen"), "1 of 48 Complete Stars", "1 of 48 Perfect Stars", "1 of 48 Fast Stars");
			string stats = g.Run("click 320 360", "wait 1", "click 640 252", "wait 1", "screen");
			// The one-character labels are the stats figures in order: completed 1, perfect 1,
			// targets beaten 1 and gems 3.
			Assert.Equal(new[] { "1", "1", "1", "3" }, Labels(stats).Where(l => l.Length == 1).ToArray());
		}
	}

	[Fact]
	public void Results_ASlowerBumpyRunKeepsTheBest_AWorldsLastLevelOffersNoNext_OrLeadsToItsUnlock()
	{
		// Easy 16 chosen, with a best of half a second; in the second game Easy 1 to 15 are complete too.
		string[] prefs = { "int\tsaveversion\t1976", "int\tworld\t0", "int\tlevel\t15", "float\tEA16time\t0.5" };
		// Hitting the obstacle first makes the run imperfect. The run also cannot beat the stored
		// best of 0.5 s.
		string[] bumpyLanding = new[] { "touch Obstacle" }.Concat(AllGems).Concat(new[] { "wait 0.1", "touch landingpad", "wait 0.1", "screen" }).ToArray();
		using (Game g = new Game(prefs))
		{
			g.Run(ToFlight);
			// Only the plain completion sound plays, and the best time of 0.5 stays in the file
			// unchanged.
			Assert.True(Playing(g.Run(bumpyLanding), "LevelCompleteSFXer"));
			Shows(g.Run("wait 2", "screen"), "You Won The 'Complete' Star!");
			Assert.Contains("float\tEA16time\t0.5", g.SavedPrefs());
			string results = g.Run("key Return", "wait 1", "screen");
			Assert.Contains(Lines(results), l => l.StartsWith("texture g_labelRestartTexture"));
			// Easy 16 is the last level of its world, so no next-level button is drawn.
			Assert.DoesNotContain(Lines(results), l => l.StartsWith("texture g_nextLVLUnpressedTexture"));
		}
		// Easy 1 to 15 are marked complete, with star 1 and a time of 20 s each; completing Easy
		// 16 then unlocks the UFO, as asserted below.
		string[] easyDone = Enumerable.Range(1, 15).SelectMany(i => new[] { "int\tEA" + i + "star\t1", "float\tEA" + i + "time\t20" }).ToArray();
		using (Game g = new Game(prefs.Concat(easyDone).ToArray()))
		{
			g.Run(ToFlight);
			g.Run(bumpyLanding);
			Assert.True(SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.UFO));
			string results = g.Run("wait 2", "key Return", "wait 1", "screen");
			// Here the results show no restart texture, and Return leads to the unlock scene.
			Assert.DoesNotContain(Lines(results), l => l.StartsWith("texture g_labelRestartTexture"));
			Assert.Equal(new[] { "UnlockScene" }, ScenesLoaded(g.Run("key Return", "wait 1")));
		}
	}

	[Fact]
	public void LevelPieces_RunWhileTheLevelIsActive_AndFollowTheChopper()
	{
		using (Game g = new Game())
		{
			g.Run(ToFlight);
			string[] moving = { "BobbingPlatform", "CirclingPlatform", "Expander" };
			Vector3[] before = moving.Select(n => GameObject.Find(n).transform.position).ToArray();
			string[] turning = { "Rocker", "Rotator", "SimpleRotator" };
			Quaternion[] turned = turning.Select(n => GameObject.Find(n).transform.rotation).ToArray();
			// A 1.3 s hold of Space keeps the level running long enough for each piece to move by
			// more than 0.1 or to turn.
			g.Run("hold Space", "wait 1.3");
			for (int i = 0; i < moving.Length; i++)
				Assert.True((GameObject.Find(moving[i]).transform.position - before[i]).magnitude > 0.1f, moving[i]);
			for (int i = 0; i < turning.Length; i++)
				Assert.True(Mathf.Abs(GameObject.Find(turning[i]).transform.rotation.w - turned[i].w) > 0.001f, turning[i]);

			// The shadow and the camera follow in Update, a physics step behind the chopper.
			Vector3 heli = Heli().transform.position;
			// The shadow must be within 0.3 of the chopper's height.
			Assert.True(Mathf.Abs(heli.y - GameObject.Find("Shadow").transform.position.y) < 0.3f);
			Vector3 view = heli - Camera.main.transform.position;
			// The camera must sit about 4.65 from the chopper and face it: the normalised dot
			// product above 0.99 means an angle of roughly eight degrees or less.
			Assert.True(Mathf.Abs(view.magnitude - 4.65f) < 0.3f);
			Assert.True(Vector3.Dot(Camera.main.transform.forward, view) / view.magnitude > 0.99f);

			// The pieces are solid: touching each is a collision.
			string[] pieces = moving.Concat(turning).Append("Flipper").ToArray();
			// There are seven pieces, six plus the flipper, and each touch must add exactly one
			// collision.
			g.Run(pieces.Select(n => "touch " + n).ToArray());
			Assert.Equal(pieces.Length, Monitor().getCollisionCount());
		}
	}

	[Fact]
	public void Contacts_NameAnObjectOfTheScene_AndAChopperToMeetIt()
	{
		using (Game g = new Game())
		{
			// The title scene has objects but no chopper.
			Assert.Contains("error: there is no chopper in this scene", Lines(g.Run("wait 7", "touch TitleScreen")));
			g.Run("key Return", "wait 1");
			// Skip(3) drops the boot commands already run: "wait 7", "key Return" and "wait 1".
			g.Run(ToFlight.Skip(3).ToArray());
			// A bare "touch" passes a null name, which is concatenated as empty, so the error
			// quotes ''.
			string[] errors = Lines(g.Run("touch Nowhere", "leave Obstacle", "touch"));
			Assert.Contains("error: the scene has no object named 'Nowhere'", errors);
			Assert.Contains("error: 'Obstacle' is solid: only a trigger volume can be left", errors);
			Assert.Contains("error: the scene has no object named ''", errors);
			// None of the failed contacts reached a script, so the collision count is still 0.
			Assert.Equal(0, Monitor().getCollisionCount());

			// No contacts while time is stopped.
			string[] paused = Lines(g.Run("key P", "wait 1", "touch Obstacle", "leave OutOfBounds"));
			// Both a touch and a leave are refused while paused, giving two identical errors.
			Assert.Equal(2, paused.Count(l => l == "error: time is stopped: no contacts while the game is paused"));
			Assert.Equal(0, Monitor().getCollisionCount());
		}
	}
}
