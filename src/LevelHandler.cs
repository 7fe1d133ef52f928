/*
 * Holds the fixed tables of levels and worlds and answers lookups on them through static methods.
 * initialiseSystem fills one description per Level enum value, in enum order, then gives each a
 * short per-world code and builds three worlds whose level lists are consecutive runs of that
 * enum. poke runs that setup once and must come before any getter, since the getters index the
 * arrays it builds. Name getters clamp bad indices, while world lookups and the fast-time getter
 * return -1. The gem count is separate state, written per scene and read back.
 */
using UnityEngine;


/// <summary>
/// One world's display name and the Level values (as ints) it contains; the constructor leaves both
/// arrays null until initialiseSystem fills them.
/// </summary>
public class WorldDescription
{
	public string m_name;
	public int	  m_numberOfLevels;
	public int[]  m_levelNumbers;
	public bool	  m_bonusLevel;
	
	public WorldDescription()
	{
		m_name = null;
		m_numberOfLevels = 0;
		m_levelNumbers = null;
		
		m_bonusLevel = false;
	}
}


public class LevelHandler
{
	/// <summary>
	/// numberOfWorlds is a count used for array sizes and range checks, not a playable world.
	/// </summary>
	public enum World
	{
		Easy = 0,
		Normal,
		Expert,
		
		numberOfWorlds
	}
	
	/// <summary>
	/// Levels sit in blocks of 16 per world, and each int value is the index into
	/// m_levelDescriptions. World ranges are derived from where each block starts, so a new level
	/// must go inside its block and numberOfLevels must stay last.
	/// </summary>
	public enum Level
	{
		Easy_01,
		Easy_02,
		Easy_03,
		Easy_04,
		Easy_05,
		Easy_06,
		Easy_07,
		Easy_08,
		Easy_09,
		Easy_10,
		Easy_11,
		Easy_12,
		Easy_13,
		Easy_14,
		Easy_15,
		Easy_16,

		Normal_01,
		Normal_02,
		Normal_03,
		Normal_04,
		Normal_05,
		Normal_06,
		Normal_07,
		Normal_08,
		Normal_09,
		Normal_10,
		Normal_11,
		Normal_12,
		Normal_13,
		Normal_14,
		Normal_15,
		Normal_16,
		
		Expert_01,
		Expert_02,
		Expert_03,
		Expert_04,
		Expert_05,
		Expert_06,
		Expert_07,
		Expert_08,
		Expert_09,
		Expert_10,
		Expert_11,
		Expert_12,
		Expert_13,
		Expert_14,
		Expert_15,
		Expert_16,

		numberOfLevels
	}
	
	static string m_levelCodeName;
	
	/// <summary>
	/// Set by poke after the first initialiseSystem, so later pokes do nothing.
	/// </summary>
	static bool m_systemInitialised = false;
	
	/// <summary>
	/// Count of the current scene only; each new scene overwrites it through setGemCount.
	/// </summary>
	static int m_currentLevelGemCount = 0;

	/// <summary>
	/// Static data for one level. The micro code name starts empty and is filled by the loops in
	/// initialiseSystem after every entry exists.
	/// </summary>
	private class LevelDescription
	{
		public string m_levelMicroCodeName;
		public string m_levelSceneName;
		public string m_levelName;
		public string m_shotName;
		public float m_levelFastTime;
		
		public LevelDescription (string shotName, string sceneName, string levelName, float fastTime)
		{
			m_shotName = shotName;
			m_levelMicroCodeName = string.Empty;
			m_levelSceneName = sceneName;
			m_levelName = levelName;
			m_levelFastTime = fastTime;
		}
	}
	
	/// <summary>
	/// Both equal numberOfLevels (48), so getNumberOfLevels and getNumberOfCoreLevels return the
	/// same value.
	/// </summary>
	static int m_numberOfLevels = (int) Level.numberOfLevels;
	static int m_numberOfCoreLevels = (int) Level.numberOfLevels;
	
	static WorldDescription [] m_worldDescriptions;
	
	static LevelDescription[] m_levelDescriptions;

	static public void initialiseSystem()
	{
		// One slot per Level value (48). The entries below must appear in exactly enum order,
		// because the running index i is the Level value; a missing line shifts every later level,
		// and an extra one throws IndexOutOfRangeException.
		m_levelDescriptions = new LevelDescription[(int)Level.numberOfLevels];
		
		int i = 0;
		
		// Arguments are shot name, scene name, display name, fast time; Easy block fills indices 0
		// to 15.
		m_levelDescriptions[i++] = new LevelDescription ("Singularity", "Level_Core", "Singularity", 10.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Triple", "Level_Core2", "Triple", 11.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Gentle S", "Level_Core3", "Gentle S", 15.0f);
		
		m_levelDescriptions[i++] = new LevelDescription ("Obstacular", "Level_Elevation1", "Obstacular", 8.0f);
		m_levelDescriptions[i++] = new LevelDescription ("GentleHill", "Level_GentleHill", "Gentle Hill", 15.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Floater", "Level_MovingPlatform", "Floater", 10.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Valley", "Level_Elevation2", "Valley", 14.0f);
		m_levelDescriptions[i++] = new LevelDescription ("90Left", "Level_Turn", "90 Left", 14.0f);
		m_levelDescriptions[i++] = new LevelDescription ("TripleFloater", "Level_MultiMove", "Triple Floater", 14.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Square", "Level_Circle", "Square", 21.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Flipper", "Level_Flipper", "Flipper", 16.0f);
		m_levelDescriptions[i++] = new LevelDescription ("HereWeGo", "Level_Elevation3", "Here We Go!", 25.0f);
		m_levelDescriptions[i++] = new LevelDescription ("SwitchHitter", "Level_FlipperSwitch", "Switch Hitter", 14.0f);
		m_levelDescriptions[i++] = new LevelDescription ("StringHill", "Level_String_HillStraight", "String Hill", 33.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Slalom", "Level_SlalomStraight", "Slalom", 21.0f);
		m_levelDescriptions[i++] = new LevelDescription ("ComboFinishEasy", "Level_ComboFinishEasy", "Easy Test", 72.0f);
		
		
		// Normal block starts here at index 16.
		m_levelDescriptions[i++] = new LevelDescription ("HighValley", "Level_UpDown1", "High Valley", 8.5f);
		m_levelDescriptions[i++] = new LevelDescription ("Gates", "Level_SlalomGated", "Gates", 9.9f);
		m_levelDescriptions[i++] = new LevelDescription ("Matrix", "Level_MovingMatrix", "Matrix", 9.0f);
		m_levelDescriptions[i++] = new LevelDescription ("DoubleFlopper", "Level_FlipperSwitchSequence", "Double Flopper", 9.2f);
		m_levelDescriptions[i++] = new LevelDescription ("Gaps", "Level_GreenGaps", "Gaps", 6.5f);
		m_levelDescriptions[i++] = new LevelDescription ("BendyString", "Level_String_HillBendy", "Bendy String", 12.5f);
		m_levelDescriptions[i++] = new LevelDescription ("RoundAndRound", "Level_IslandRotator1", "Round And Round", 7.0f);
		m_levelDescriptions[i++] = new LevelDescription ("FlipFlop", "Level_UpDown3-2", "Flip Flop", 23.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Piston", "Level_Piston", "Piston", 5.6f);
		m_levelDescriptions[i++] = new LevelDescription ("Spiral", "Level_String_Spiral", "Spiral", 28.3f);
		m_levelDescriptions[i++] = new LevelDescription ("Relay", "Level_FlipperSwitchRelay", "Relay", 22.2f);
		
		m_levelDescriptions[i++] = new LevelDescription ("BossSaw", "Level_TableSaw", "Boss Saw", 13.0f);
		m_levelDescriptions[i++] = new LevelDescription ("Divebomb", "Level_Divebomb", "Divebomb", 11.2f);
		m_levelDescriptions[i++] = new LevelDescription ("Hole", "Level_Hole", "Hole", 5.8f);
		m_levelDescriptions[i++] = new LevelDescription ("Infinity", "Level_String_Infinity", "Infinity", 23.0f);
		m_levelDescriptions[i++] = new LevelDescription ("ComboFinishNormal", "Level_ComboFinishNormal", "Normal Test", 55.0f );
		
		// Expert block starts here at index 32 and runs to 47.
		m_levelDescriptions[i++] = new LevelDescription ("RedObstacular", "Level_RedPlatform", "Red Obstacular", 2.03f );
		m_levelDescriptions[i++] = new LevelDescription ("RedAlert", "Level_RedAlert", "Red Alert!", 11.3f );
		m_levelDescriptions[i++] = new LevelDescription ("Expander", "Level_Expander", "Expander", 30.0f );
		m_levelDescriptions[i++] = new LevelDescription ("HyperionScrew", "Level_Crank", "Hyperion Screw", 11.7f );
		m_levelDescriptions[i++] = new LevelDescription ("Flyover", "Level_UpDown4", "Flyover", 8.42f );
		m_levelDescriptions[i++] = new LevelDescription ("SnakeSlalom", "Level_SlalomWide", "Snake Slalom", 12.42f );
		m_levelDescriptions[i++] = new LevelDescription ("HoleEX", "Level_HoleEX", "Hole EX", 8.15f );
		m_levelDescriptions[i++] = new LevelDescription ("GiantSlalom", "Level_GiantSlalom", "Giant Slalom", 13.54f );
		m_levelDescriptions[i++] = new LevelDescription ("AssaultEX", "Level_AssaultEX", "Assault EX", 11.6f);
		m_levelDescriptions[i++] = new LevelDescription ("Domino", "Level_Domino", "Domino", 15.0f);
		m_levelDescriptions[i++] = new LevelDescription ("SpinnerEX", "Level_RotatingRed", "Spinner EX", 14.5f);
		m_levelDescriptions[i++] = new LevelDescription ("Machine", "Level_MovingRedGaps", "Machine", 16.32f);
		m_levelDescriptions[i++] = new LevelDescription ("SquareEX", "Level_Circle2", "Square EX", 22.22f);
		m_levelDescriptions[i++] = new LevelDescription ("DivebombEX", "Level_DivebombEX", "Divebomb EX", 15.7f);
		m_levelDescriptions[i++] = new LevelDescription ("HyperionScrewEX", "Level_CrankEX", "Hyperion Screw EX", 26.3f);
		m_levelDescriptions[i++] = new LevelDescription ("ComboFinishExpert", "Level_ComboFinishExpert", "Expert Test", 95.0f );
		
		
		// j restarts for each block, so codes count within a world: Easy_01 gets "EA1", Normal_03
		// (index 18) gets "NO3", Expert_16 gets "EX16". These loops need the entries above to
		// exist already.
		int j = 1;
		for (i = 0; i <=(int)Level.Easy_16;i++)
		{
			m_levelDescriptions[i].m_levelMicroCodeName =  "EA" + j;
			j++;
		}
		
		j = 1;
		for (i = (int) Level.Normal_01; i <=(int)Level.Normal_16;i++)
		{
			m_levelDescriptions[i].m_levelMicroCodeName =  "NO" + j;
			j++;
		}
		
		j = 1;
		for (i = (int)Level.Expert_01; i <=(int)Level.Expert_16;i++)
		{
			m_levelDescriptions[i].m_levelMicroCodeName =  "EX" + j;
			j++;
		}

		
		Level level;
		
		// Each world's level count is the gap between its first level and the next world's first,
		// or numberOfLevels for the last: Easy 16-0=16, Normal 32-16=16, Expert 48-32=16.
		m_worldDescriptions = new WorldDescription [(int) World.numberOfWorlds];
		
		
		m_worldDescriptions[(int)World.Easy] = new WorldDescription();
		
		m_worldDescriptions[(int)World.Easy].m_name = "Easy";
		
		m_worldDescriptions[(int)World.Easy].m_numberOfLevels = (int)Level.Normal_01 - (int)Level.Easy_01;
		
		m_worldDescriptions[(int)World.Easy].m_levelNumbers = new int [m_worldDescriptions[(int)World.Easy].m_numberOfLevels];
		
		level = Level.Easy_01;
		
		for (i = 0; i < m_worldDescriptions[(int)World.Easy].m_numberOfLevels;i++)
		{
			// Entries are first level plus i, so Easy holds 0..15, Normal 16..31 and Expert
			// 32..47.
			m_worldDescriptions[(int)World.Easy].m_levelNumbers[i] = (int)level + i;
		}
		

		m_worldDescriptions[(int)World.Normal] = new WorldDescription();
		
		m_worldDescriptions[(int)World.Normal].m_name = "Normal";
		
		m_worldDescriptions[(int)World.Normal].m_numberOfLevels = (int)Level.Expert_01 - (int)Level.Normal_01;
		
		m_worldDescriptions[(int)World.Normal].m_levelNumbers = new int [m_worldDescriptions[(int)World.Normal].m_numberOfLevels];
		
		level = Level.Normal_01;
		
		for (i = 0; i < m_worldDescriptions[(int)World.Normal].m_numberOfLevels;i++)
		{
			m_worldDescriptions[(int)World.Normal].m_levelNumbers[i] = (int)level + i;
		}
		
		
		m_worldDescriptions[(int)World.Expert] = new WorldDescription();
		
		m_worldDescriptions[(int)World.Expert].m_name = "Expert";
		
		m_worldDescriptions[(int)World.Expert].m_numberOfLevels = (int)Level.numberOfLevels - (int)Level.Expert_01;
		
		m_worldDescriptions[(int)World.Expert].m_levelNumbers = new int [m_worldDescriptions[(int)World.Expert].m_numberOfLevels];
		
		level = Level.Expert_01;
		
		for (i = 0; i < m_worldDescriptions[(int)World.Expert].m_numberOfLevels;i++)
		{
			m_worldDescriptions[(int)World.Expert].m_levelNumbers[i] = (int)level + i;
		}
	}
	
	/// <summary>
	/// Lazy one-time setup; every getter indexes arrays built by initialiseSystem, so poke has to
	/// run first. Calling initialiseSystem directly rebuilds the tables without touching the flag.
	/// </summary>
	static public void poke()
	{
		if (!m_systemInitialised)
		{
			initialiseSystem();
			
			m_systemInitialised = true;
		}
	}
	
	static public string getLevelMicroCodeName (int level)
	{
		// Clamps instead of rejecting: -5 gives level 0's code and 100 gives level 47's. The next
		// three getters clamp the same way.
		level = Mathf.Clamp(level, 0, m_numberOfLevels - 1);
		

		return m_levelDescriptions[level].m_levelMicroCodeName;
	}
	
	static public string getLevelShotName (int level)
	{
		level = Mathf.Clamp(level, 0, m_numberOfLevels - 1);
		
		
		return m_levelDescriptions[level].m_shotName;
	}

	static public string getLevelName (int level)
	{
		level = Mathf.Clamp(level, 0, m_numberOfLevels - 1);
		

		return m_levelDescriptions[level].m_levelName;
	}

	static public string getLevelSceneName (int level)
	{
		level = Mathf.Clamp(level, 0, m_numberOfLevels - 1);
		
		return m_levelDescriptions[level].m_levelSceneName;
	}
	
	static public string getWorldName (int world)
	{
		// Clamped to 0..2, so any bad world number still yields Easy or Expert.
		world = Mathf.Clamp(world, 0, (int)World.numberOfWorlds - 1);
		
		return m_worldDescriptions[world].m_name;
	}

	static public int getNumberOfLevels ()
	{
		return m_numberOfLevels;
	}

	static public int getNumberOfCoreLevels ()
	{
		return m_numberOfCoreLevels;
	}

	static public string getLevelCode()
	{
		return m_levelCodeName;
	}
	
	static public int getNumberOfWorlds()
	{
		return (int)World.numberOfWorlds;
	}
	
	/// <summary>
	/// Linear search of the world's list, returning the position inside that world: world 1
	/// (Normal) with level 18 gives 2. Returns -1 when the world is out of range or the level
	/// belongs elsewhere.
	/// </summary>
	static public int worldGetLevelIndex (int world, int level)
	{
		if (world >= 0 && world < (int) World.numberOfWorlds)
		{
			for (int i = 0; i < m_worldDescriptions[world].m_numberOfLevels;i++)
			{
				if (level == m_worldDescriptions[world].m_levelNumbers[i])
				{
					return i;
				}
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Inverse of worldGetLevelIndex: world 1, index 2 gives level 18. Returns -1 for a bad world
	/// or an index past that world's count.
	/// </summary>
	static public int worldGetLevel (int world, int levelIndex)
	{
		if (world >= 0 && world < (int) World.numberOfWorlds)
		{
			if (levelIndex >= 0 && levelIndex < m_worldDescriptions[world].m_numberOfLevels)
			{
				return m_worldDescriptions[world].m_levelNumbers[levelIndex];
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Returns -1 for an invalid world, so a loop bounded by the result runs zero times.
	/// </summary>
	static public int worldGetLevelCount (int world)
	{
		if (world >= 0 && world < (int) World.numberOfWorlds)
		{
			return m_worldDescriptions[world].m_numberOfLevels;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Unlike the name getters this does not clamp; any out-of-range level yields -1.0f.
	/// </summary>
	static public float getFastTimeForLevel (int level)
	{
		if (level >= 0 && level < m_numberOfLevels)
		{
			return m_levelDescriptions[level].m_levelFastTime;
		}
		
		return -1.0f;
	}
	
	static public void setGemCount (int count)
	{
		m_currentLevelGemCount = count;
	}
	
	static public int getGemCount ()
	{
		return m_currentLevelGemCount;
	}
}
