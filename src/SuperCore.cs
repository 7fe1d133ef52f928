/*
 * Keeps one shared record of player progress and settings and mirrors most of it into PlayerPrefs.
 * instance() builds the object on first use: coreInitialise sets defaults and empty records, then
 * RebuildFromSystem either loads saved values (when the stored save version matches) or wipes
 * PlayerPrefs. submitTime is the main write path. It scores a run into a star mask (bit 1
 * complete, 2 perfect, 4 fast), updates the chosen level's record and the lifetime stats, then
 * calls calculateData to rebuild the world and game totals. It compares world stars before and
 * after that rebuild to unlock choppers. The last-run flags it leaves behind are read by the
 * didLast and getLast getters.
 */
using UnityEngine;

public class SuperCore {

	/// <summary>
	/// The one shared instance, created and initialised by instance().
	/// </summary>
	private static SuperCore m_superCore;
	
	private int m_chosenChopper;
	
	private bool m_requireMainMenu;	
	private bool m_requireOptionsMenu;

	/// <summary>
	/// Stays -1 only until coreInitialise sets it to 0; a loaded value is clamped into range.
	/// </summary>
	private int m_chosenLevel = -1;
	private int m_chosenWorld = -1;
	private bool m_firstEntry = true;

	/// <summary>
	/// One record per level, indexed by level number; each record holds the fastest time (-1 when
	/// loaded with no save) and a star mask.
	/// </summary>
	private LevelRecord[] m_levelRecords;

	/// <summary>
	/// Set by each submitTime call and read by the getters after it; these flags are not persisted.
	/// </summary>
	private bool m_lastWasFastest;
	private bool m_lastWasFast;
	private bool m_lastEarnedStars;
	
	private bool m_lastEarnedCompleteStar;
	private bool m_lastEarnedPerfectStar;
	private bool m_lastEarnedFastStar;

	/// <summary>
	/// Derived counts rebuilt from the level records by calculateData; they are never saved.
	/// </summary>
	private int m_numberOfCompletedCoreLevels;
	private int m_numberOfPerfectCoreLevels;
	private int m_numberOfFastCoreLevels;
	
	private int m_numberOfCompleteEasyLevels;
	private int m_numberOfCompleteNormalLevels;
	private int m_numberOfCompleteExpertLevels;
	
	/// <summary>
	/// Stays -1 unless every core level has its complete star; otherwise it is the sum of their
	/// fastest times.
	/// </summary>
	private float m_coreGameTime = -1f;
	
	/// <summary>
	/// Bitwise AND of all world star masks, so a game star needs that star in every world.
	/// </summary>
	private int m_gameStarMask;
	
	/// <summary>
	/// The active mode only changes in processMode, which copies the pending request.
	/// </summary>
	private bool m_previewMode;
	private bool m_previewModeRequest;
	
	private bool m_musicOn = true;
	
	/// <summary>
	/// Best collision-free Pro times on levels 15, 31 and 47, held in memory only; -1 means none
	/// yet.
	/// </summary>
	private float m_redSquirrelEasyTestTime = -1f;
	private float m_redSquirrelNormalTestTime = -1f;
	private float m_redSquirrelExpertTestTime = -1f;
	
	/// <summary>
	/// Both arrays are indexed by chopper type; Presented records whether the unlock screen for
	/// that chopper has been shown.
	/// </summary>
	private bool [] m_unlockedChoppers;
	private bool [] m_unlockedChopperPresented;
	
	/// <summary>
	/// Lifetime totals that every submitTime call adds to, saved under the Stats keys.
	/// </summary>
	private int m_numberOfLevelsCompleted;
	private int m_numberOfPerfectLevels;
	private int m_numberOfTargetsBeaten;
	private int m_numberOfGemsCollected;
	private float m_totalPlayTime;
	
	private bool m_gameComplete;
	private bool m_gameCompletePresented;
	private bool m_hasGameCompleteBeenVisited;
	
	public enum StarType
	{
		Complete,
		Perfect,
		Fast,
		All
	};
	
	/// <summary>
	/// Compared with the saved "saveversion" key; a mismatch makes RebuildFromSystem wipe all saved
	/// data.
	/// </summary>
	private int m_thisSaveVersion = 1976;
	
	/// <summary>
	/// Per-world totals, overwritten only when every level in the world has a positive time.
	/// </summary>
	private WorldRecord[] m_worldRecords;

	public SuperCore()
	{

	}

	
	/// <summary>
	/// The first call builds the state and loads saves; submitTime's unlock calls go through here
	/// too.
	/// </summary>
	public static SuperCore instance()
	{
		if (m_superCore == null) {
			m_superCore = new SuperCore();
			m_superCore.initialise();
		}

		return m_superCore;	
	}
	
	/////////////////////////////
	// INITIALISE
	/////////////////////////////
	private void initialise()
	{
		// Defaults must come first so the arrays exist before saved values are written into them.
		coreInitialise();
		RebuildFromSystem();
	}

	private void coreInitialise()
	{
		LevelHandler.poke();
		
		m_chosenLevel = 0;
		m_chosenWorld = 0;
		m_chosenChopper = 0;
		m_firstEntry = true;
		
		m_requireMainMenu = false;
		m_requireOptionsMenu = false;
		
		m_musicOn = true;
		
		m_numberOfCompletedCoreLevels = 0;
		m_numberOfPerfectCoreLevels = 0;
		m_numberOfFastCoreLevels = 0;
		
		m_numberOfCompleteEasyLevels = 0;
		m_numberOfCompleteNormalLevels = 0;
		m_numberOfCompleteExpertLevels = 0;
		
		m_numberOfLevelsCompleted = 0;
		m_numberOfPerfectLevels = 0;
		m_numberOfTargetsBeaten = 0;
		m_numberOfGemsCollected = 0;
		m_totalPlayTime = 0f;

		m_gameStarMask = 0;
		
		m_coreGameTime = -1f;

		m_gameComplete = false;
		m_gameCompletePresented = false;
		m_hasGameCompleteBeenVisited = false;
		
		// Chopper unlocks and 'I told you so' screens 
		// for unlocking them.
		m_unlockedChoppers = new bool[(int)ChopperHandler.ChopperType.NumberOfChopperTypes];
		m_unlockedChopperPresented = new bool[(int)ChopperHandler.ChopperType.NumberOfChopperTypes];
		for(int i = 0; i < (int)ChopperHandler.ChopperType.NumberOfChopperTypes; i++)
		{
			// These three start unlocked and already shown, so they never have save keys and never
			// count in getUnshownUnlockCount.
			if(i == (int)ChopperHandler.ChopperType.Beginner ||
				i == (int)ChopperHandler.ChopperType.DualRotor ||
					i == (int)ChopperHandler.ChopperType.Pro)
			{
				m_unlockedChoppers[i] = true;
				m_unlockedChopperPresented[i] = true;
			}
			else
			{
				m_unlockedChoppers[i] = false;
				m_unlockedChopperPresented[i] = false;				
			}
		}
		
		// Sized from LevelHandler, so every level index passed to the getters must be below this
		// count.
		m_levelRecords = new LevelRecord [LevelHandler.getNumberOfLevels()];
		for(int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
		{
			m_levelRecords[i] = new LevelRecord();
		}

		// Create the world records
		m_worldRecords = new WorldRecord[LevelHandler.getNumberOfWorlds()];
		for(int i = 0; i < LevelHandler.getNumberOfWorlds(); i++)
		{
			m_worldRecords[i] = new WorldRecord();
		}

	}
	

	/////////////////////////////
	// XUNLOCK CHOPPERS
	/////////////////////////////
	public void UnlockChopper(ChopperHandler.ChopperType chopper)
	{
		// Acts only on the first unlock; only UFO, Attack and SuperPro have save keys, so other
		// types unlock in memory only.
		if(m_unlockedChoppers[(int)chopper] == false)
		{
			m_unlockedChoppers[(int)chopper] = true;
			if(chopper == ChopperHandler.ChopperType.UFO)
				PlayerPrefs.SetInt("CU_UFO", 1);
			if(chopper == ChopperHandler.ChopperType.Attack)
				PlayerPrefs.SetInt("CU_Attack", 1);
			if(chopper == ChopperHandler.ChopperType.SuperPro)
				PlayerPrefs.SetInt("CU_SuperPro", 1);
			PlayerPrefs.Save();
		}
	}
	
	/////////////////////////////
	// XPRESENT CHOPPERS
	/////////////////////////////
	public void NotifyUnlockChopperPresentation(ChopperHandler.ChopperType chopper)
	{
		// Sets the flag and saves on every call, even when it is already set.
		m_unlockedChopperPresented[(int)chopper] = true;
		if(chopper == ChopperHandler.ChopperType.UFO)
			PlayerPrefs.SetInt("CU_UFOp", 1);
		if(chopper == ChopperHandler.ChopperType.Attack)
			PlayerPrefs.SetInt("CU_Attackp", 1);
		if(chopper == ChopperHandler.ChopperType.SuperPro)
			PlayerPrefs.SetInt("CU_SuperProp", 1);
		PlayerPrefs.Save();
	}
	
	/////////////////////////////
	// GAME COMPLETE
	/////////////////////////////
	public bool isGameComplete()
	{
		return m_gameComplete;
	}
	
	public bool hasGameCompleteBeenShown()
	{
		return m_gameCompletePresented;	
	}
	
	public void notifyGameCompletePresented()
	{
		PlayerPrefs.SetInt("Completep",1);
		PlayerPrefs.Save();
		m_gameCompletePresented = true;
	}
	
	/////////////////////////////
	// REBUILD FROM SYSTEM
	/////////////////////////////	
	private void RebuildFromSystem()
	{
		// A missing key returns -1, which never equals the version, so a first launch takes the
		// wipe branch.
		if(PlayerPrefs.GetInt("saveversion", -1) == m_thisSaveVersion)
		{
			/////////////////////////////
			// WORLD AND LEVEL
			/////////////////////////////
			m_chosenWorld = PlayerPrefs.GetInt("world", -1);
			m_chosenLevel = PlayerPrefs.GetInt("level", -1);
			
			m_chosenChopper = PlayerPrefs.GetInt("chopper", 0);
			m_musicOn = PlayerPrefs.GetInt("music", 1) > 0;
			
			/////////////////////////////
			// CHOPPER UNLOCKS
			/////////////////////////////
			// Unlocks
			m_unlockedChoppers[(int)ChopperHandler.ChopperType.UFO] = (PlayerPrefs.GetInt("CU_UFO", 0) > 0);
			m_unlockedChoppers[(int)ChopperHandler.ChopperType.Attack] = (PlayerPrefs.GetInt("CU_Attack", 0) > 0);
			m_unlockedChoppers[(int)ChopperHandler.ChopperType.SuperPro] = (PlayerPrefs.GetInt("CU_SuperPro", 0) > 0);
			// Presentation unlocks
			m_unlockedChopperPresented[(int)ChopperHandler.ChopperType.UFO] = (PlayerPrefs.GetInt("CU_UFOp", 0) > 0);
			m_unlockedChopperPresented[(int)ChopperHandler.ChopperType.Attack] = (PlayerPrefs.GetInt("CU_Attackp", 0) > 0);
			m_unlockedChopperPresented[(int)ChopperHandler.ChopperType.SuperPro] = (PlayerPrefs.GetInt("CU_SuperProp", 0) > 0);
			// Ending I-told-you-so presentation
			m_gameCompletePresented = (PlayerPrefs.GetInt("Completep", 0) > 0);
			

			m_numberOfLevelsCompleted = 	PlayerPrefs.GetInt("StatsCompleted",0);
			m_numberOfPerfectLevels =		PlayerPrefs.GetInt("StatsPerfect",0);
			m_numberOfTargetsBeaten = 		PlayerPrefs.GetInt("StatsTargets",0);
			m_numberOfGemsCollected = 		PlayerPrefs.GetInt("StatsGems" ,0);
			m_totalPlayTime = 				PlayerPrefs.GetFloat("StatsPlayTime" ,0.0f);
			
			/////////////////////////////
			// LEVELS
			/////////////////////////////		
			for(int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
			{
				// A level with no saved time gets -1, which calculateData treats as unplayed.
				m_levelRecords[i].m_fastestTime = PlayerPrefs.GetFloat(getSaveCodeForLevelTime(i), -1f);
				m_levelRecords[i].m_starMask = PlayerPrefs.GetInt(getSaveCodeForLevelStars(i), 0);
			}
		
			// Clamp settings
			m_chosenWorld = Mathf.Clamp(m_chosenWorld, 0, LevelHandler.getNumberOfWorlds()-1);
			m_chosenLevel = Mathf.Clamp(m_chosenLevel, 0, LevelHandler.getNumberOfLevels()-1);
		}
		else
		{
			// We need to reset our state
			PlayerPrefs.DeleteAll();
		}
		
		// Written on both paths so the next launch takes the load branch.
		PlayerPrefs.SetInt("saveversion",m_thisSaveVersion);
		PlayerPrefs.Save();
		
		// Derives world, game and count data from the records just loaded.
		calculateData();
	}
	
	/////////////////////////////
	// RESET
	/////////////////////////////
	public void reset()
	{
		// Clears the save but keeps the version key, so the next launch loads an empty save
		// instead of wiping again.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("saveversion",m_thisSaveVersion);
		PlayerPrefs.Save();
		coreInitialise();
	}

	/////////////////////////////
	// WORLD AND LEVEL SETTINGS
	/////////////////////////////	
	public void setChosenWorld(int world)
	{	
		// No range check here; the raw value is saved and only clamped at the next load.
		m_chosenWorld = world;
		PlayerPrefs.SetInt("world", world);
		PlayerPrefs.Save();
	}
	
	public int getChosenWorld()
	{
		return m_chosenWorld;	
	}
	
		
	public void setChosenLevel(int level)
	{		
		m_chosenLevel = level;
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.Save();
	}
	
	
	public int getChosenLevel()
	{
		return m_chosenLevel;
	}
	
	
	public void setChosenChopper(int chopper)
	{	
		m_chosenChopper = chopper;
		PlayerPrefs.SetInt("chopper", chopper);
		PlayerPrefs.Save();
	}
	
	
	public int getChosenChopper()
	{
		return m_chosenChopper;
	}

	
	/// <summary>
	/// Not persisted, so it is true again on every launch.
	/// </summary>
	public bool isFirstEntry()
	{
		return m_firstEntry;
	}
	
	
	public void resetFirstEntry()
	{
		m_firstEntry = true;
	}
	
	public void notifyFirstEntry()
	{
		m_firstEntry = false;
	}

	/// <summary>
	/// The menu request flags live in memory only and are cleared by the notifyReturn methods.
	/// </summary>
	public bool isMainMenuRequired()
	{
		return m_requireMainMenu;	
	}
	
	public void notifyRequireMainMenu()
	{
		m_requireMainMenu = true; 	
	}
	
	public void notifyReturnToMainMenu()
	{
		m_requireMainMenu = false;	
	}

	
	public bool isOptionsMenuRequired()
	{
		return m_requireOptionsMenu;	
	}
	
	
	public void notifyRequireOptionsMenu()
	{
		m_requireOptionsMenu = true; 	
	}
	
	public void notifyReturnToOptionsMenu()
	{
		m_requireOptionsMenu = false;	
	}
	
	
	/////////////////////////////
	// LEVEL INFO
	/////////////////////////////
	
	public float getLevelTime(int level)
	{		
		return m_levelRecords[level].m_fastestTime;
	}
	
	public bool getLevelStarComplete(int level)
	{	
		// Bit 1 is the complete star, bit 2 perfect and bit 4 fast.
		return (m_levelRecords[level].m_starMask & 1) != 0 ? true : false;
	}
	
	public bool getLevelStarPerfect(int level)
	{
		return (m_levelRecords[level].m_starMask & 2) != 0 ? true : false;
	}
	
	public bool getLevelStarFastest(int level)
	{
		return (m_levelRecords[level].m_starMask & 4) != 0 ? true : false;
	}
	
	/// <summary>
	/// Reads world masks as of the last calculateData; returns false for any StarType value outside
	/// the switch.
	/// </summary>
	private bool isStarsComplete(LevelHandler.World world, StarType starType)
	{
		switch(starType)
		{
		case StarType.Complete:
			return getWorldStarComplete((int)world);
		case StarType.Perfect:
			return getWorldStarPerfect((int)world);		
		case StarType.Fast:
			return getWorldStarFastest((int)world);			
		case StarType.All:
			
			return (getWorldStarComplete((int)world) &&
					getWorldStarPerfect((int)world) &&
					getWorldStarFastest((int)world));
		}
		return false;
	}
	
	/// <summary>
	/// Records a finished run of m_chosenLevel with the chopper in m_chosenChopper. The save
	/// argument only controls the final flush.
	/// </summary>
	public void submitTime(float time, bool collisions, int gemCount, bool save)
	{
		m_lastWasFastest = false;
		m_lastEarnedStars = false;
		
		// Easy gold
		bool easyGoldComplete = isStarsComplete(LevelHandler.World.Easy, StarType.Complete);
		
		// Normal and Easy silver
		bool silverChopperUnlock = (isStarsComplete(LevelHandler.World.Easy, StarType.Perfect) && isStarsComplete(LevelHandler.World.Normal, StarType.Perfect));
		
		// Easy, Normal, Expert gold
		bool goldChopperUnlock = (isStarsComplete(LevelHandler.World.Easy, StarType.All) && isStarsComplete(LevelHandler.World.Normal, StarType.All) && isStarsComplete(LevelHandler.World.Expert, StarType.All));

		
		// Work out the stars earned this run
		int starMask = 0;
		starMask |= 1; // Every valid run picks up a complete star
		
		if(!collisions)
		{
			starMask |= 2; // Zero collision runs earn a perfect run star
		
			// The fast star needs a run with no collisions and a result of 0 or less (at or under
			// target). A clean run at target scores 7; a run with collisions scores 1 whatever its
			// time.
			if(dalberenUtility.CompareDisplayTimes(time, LevelHandler.getFastTimeForLevel(m_chosenLevel)) <= 0)
				starMask |= 4; // Run beat fast target
		}	

		// Figure out red squirrel progress
		if (!collisions && m_chosenChopper == (int)ChopperHandler.ChopperType.Pro)
		{
			if(m_chosenLevel == 15)
			{
				if((dalberenUtility.CompareDisplayTimes(time, m_redSquirrelEasyTestTime) < 0) || (m_redSquirrelEasyTestTime < 0))
				{
					m_redSquirrelEasyTestTime = time;
				}
			}
			
			if(m_chosenLevel == 31)
			{
				if((dalberenUtility.CompareDisplayTimes(time, m_redSquirrelNormalTestTime) < 0) || (m_redSquirrelNormalTestTime < 0))
				{
					m_redSquirrelNormalTestTime = time;
				}
			}
			
			if(m_chosenLevel == 47)
			{
				if((dalberenUtility.CompareDisplayTimes(time, m_redSquirrelExpertTestTime) < 0) || (m_redSquirrelExpertTestTime < 0))
				{
					m_redSquirrelExpertTestTime = time;
				}
			}
		}
		
		
		// Check level times beaten
		if(dalberenUtility.CompareDisplayTimes(time, m_levelRecords[m_chosenLevel].m_fastestTime) < 0 || m_levelRecords[m_chosenLevel].m_fastestTime < 0)
		{
			m_levelRecords[m_chosenLevel].m_fastestTime = time;
			PlayerPrefs.SetFloat(getSaveCodeForLevelTime(m_chosenLevel), time);
			m_lastWasFastest = true;
		}	
		
		// Check star record improvements
		int oldMask = m_levelRecords[m_chosenLevel].m_starMask;
		// The mask is replaced whole, and only when this run's mask is numerically larger: 7
		// replaces 3, but 1 never replaces 3.
		if(starMask > m_levelRecords[m_chosenLevel].m_starMask)
		{
			m_levelRecords[m_chosenLevel].m_starMask = starMask;
			PlayerPrefs.SetInt(getSaveCodeForLevelStars(m_chosenLevel), starMask);
			m_lastEarnedStars = true;
		}
		
		// Get specific star notification info
		m_lastEarnedCompleteStar = false;
		m_lastEarnedPerfectStar = false;
		m_lastEarnedFastStar = false;
		m_lastWasFast = false;
		
		// Complete star checking
		if((oldMask & 1) == 0 && (starMask & 1) != 0)
			m_lastEarnedCompleteStar = true;

		// Perfect star checking
		if((oldMask & 2) == 0 && (starMask & 2) != 0)
			m_lastEarnedPerfectStar = true;
		
		
		// Fast star checking
		if((oldMask & 4) == 0 && (starMask & 4) != 0)
			m_lastEarnedFastStar = true;
		
		// Fast star flag
		if((starMask & 4) != 0)
			m_lastWasFast = true;

		// Levels Completed
		m_numberOfLevelsCompleted++;
		
		// Perfect runs
		if(!collisions)
			m_numberOfPerfectLevels++;

		// Targets beaten
		if(dalberenUtility.CompareDisplayTimes(time, LevelHandler.getFastTimeForLevel(m_chosenLevel)) <= 0)
			m_numberOfTargetsBeaten++;
		
		// Gems
		m_numberOfGemsCollected+= gemCount;

		// Total Run Time
		m_totalPlayTime += time;
		
		// Store Data
		PlayerPrefs.SetInt("StatsCompleted", m_numberOfLevelsCompleted);
		PlayerPrefs.SetInt("StatsPerfect", m_numberOfPerfectLevels);
		PlayerPrefs.SetInt("StatsTargets", m_numberOfTargetsBeaten);
		PlayerPrefs.SetInt("StatsGems", m_numberOfGemsCollected);
		PlayerPrefs.SetFloat("StatsPlayTime", m_totalPlayTime);
		
		// Update
		calculateData();
		
		UpdateGameCenter();
		
		// Do chopper unlocks
		
		// Get Updated Stars
		bool newEasyGoldComplete = isStarsComplete(LevelHandler.World.Easy, StarType.Complete);
		
		// Normal and Easy silver
		bool newSilverChopperUnlock = (isStarsComplete(LevelHandler.World.Easy, StarType.Perfect) && isStarsComplete(LevelHandler.World.Normal, StarType.Perfect));
		
		// Easy, Normal, Expert gold
		bool newGoldChopperUnlock = (isStarsComplete(LevelHandler.World.Easy, StarType.All) && isStarsComplete(LevelHandler.World.Normal, StarType.All) && isStarsComplete(LevelHandler.World.Expert, StarType.All));

		// A chopper unlocks only on the run that turns its condition from false to true.
		if(!easyGoldComplete)
		{
			if(newEasyGoldComplete)
			{
				SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.UFO);					
			}
		}

		if(!silverChopperUnlock)
		{
			if(newSilverChopperUnlock)
			{
				SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.Attack);										
			}	
		}

		if(!goldChopperUnlock)
		{
			if(newGoldChopperUnlock)
			{
				SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.SuperPro);	
			}
		}
		
		
		// Write out all modifications
		if(save)
			PlayerPrefs.Save();
	}
	
	
	public bool getLastWasBest()
	{
		return m_lastWasFastest;
	}	
	
	public bool getLastWasFast()
	{
		return m_lastWasFast;
	}
	
	/// <summary>
	/// The save key is the level's micro code name followed by "time"; the star key uses "star".
	/// </summary>
	public string getSaveCodeForLevelTime(int level)
	{
		return string.Format(LevelHandler.getLevelMicroCodeName(level) + "time");
	}
	
	public string getSaveCodeForLevelStars(int level)
	{
		return string.Format(LevelHandler.getLevelMicroCodeName(level) + "star");	
	}


	/// <summary>
	/// Rebuilds every derived value from the level records. It is called after loading and after
	/// each submitted run.
	/// </summary>
	public void calculateData()
	{
		// Reset core game time
		m_coreGameTime = -1f;
		
		m_numberOfCompletedCoreLevels = 0;
		m_numberOfPerfectCoreLevels   = 0;
		m_numberOfFastCoreLevels      = 0;
		
		
		m_numberOfCompleteEasyLevels = 0;
		m_numberOfCompleteNormalLevels = 0;
		m_numberOfCompleteExpertLevels = 0;
		
		float sum = 0f;
		bool complete = true;
		// Every level is visited, but only indices below the core level count feed these totals.
		for(int i = 0; i < LevelHandler.getNumberOfLevels(); i++)
		{
			// Only count core campaign levels
			if(i < LevelHandler.getNumberOfCoreLevels())
			{
				if((m_levelRecords[i].m_starMask & 1) != 0)
				{
					m_numberOfCompletedCoreLevels++;
					sum += m_levelRecords[i].m_fastestTime;	
					
					// Indices 0–15, 16–31 and 32–47 feed the easy, normal and expert counters
					// respectively.
					if(i >= 0 && i <= 15)		m_numberOfCompleteEasyLevels++;
					if(i >= 16 && i <= 31)	m_numberOfCompleteNormalLevels++;
					if(i >= 32 && i <= 47)	m_numberOfCompleteExpertLevels++;
				}
				else
					complete = false;
					
				if((m_levelRecords[i].m_starMask & 2) != 0)
					m_numberOfPerfectCoreLevels++;

				if((m_levelRecords[i].m_starMask & 4) != 0)
					m_numberOfFastCoreLevels++;
			}
		}
		
		int gameStarMask = 7;

		for(int w = 0; w < LevelHandler.getNumberOfWorlds(); w++)
		{
			float worldSum = 0f;
			bool worldComplete = true;
			int worldStarMask = 7;

			// World membership comes from LevelHandler; any level without a positive time makes
			// the world incomplete.
			for(int l = 0; l < LevelHandler.worldGetLevelCount(w); l++)
			{
				int level = LevelHandler.worldGetLevel(w, l);
				float fastestTime = getLevelTime(level);
				int starMask = m_levelRecords[level].m_starMask;
				
				if(fastestTime > 0f)
				{
					worldSum += fastestTime;
				}
				else
				{
					worldComplete = false;
				}
					
				// AND across levels: masks 7, 3 and 7 give 3, so the world has the complete and
				// perfect stars but not fast.
				worldStarMask &= starMask;
			}
					
			// If the world is incomplete, the previous record is left as it was.
			if(worldComplete)
			{
				m_worldRecords[w].m_totalTime = worldSum;
				m_worldRecords[w].m_starMask = worldStarMask;
			}
			
			// An incomplete world's mask still takes part in the game mask; with no worlds, the
			// mask stays 7.
			gameStarMask &= worldStarMask;
		}

		m_gameStarMask = gameStarMask;
	
		if(complete)
			m_coreGameTime = sum;
		
		// This only ever sets the flag; it is cleared by coreInitialise.
		if(getGameCompleteStar() && getGamePerfectStar() && getGameFastStar())
			m_gameComplete = true;
	}

	public float getWorldTime(int world)
	{
		// An out-of-range world returns -1 instead of indexing the array.
		if(world >=0 && world < LevelHandler.getNumberOfWorlds())
			return m_worldRecords[world].m_totalTime;
		else
			return -1f;
	}
	
	public bool getWorldStarComplete(int world)
	{
		return (m_worldRecords[world].m_starMask & 1) == 0 ? false : true;
	}
	
	public bool getWorldStarPerfect(int world)
	{
		return (m_worldRecords[world].m_starMask & 2) == 0 ? false : true;
	}
	
	public bool getWorldStarFastest(int world)
	{
		return (m_worldRecords[world].m_starMask & 4) == 0 ? false : true;
	}

	
	public bool isFirstLevel()
	{
		// Indices 0, 16 and 32 are treated as the first levels of the three index ranges.
		if (m_chosenLevel == 0 || m_chosenLevel == 16 || m_chosenLevel == 32)
			return true;
		else
			return false;
	}

	public bool isLastLevel()
	{
		if (m_chosenLevel == 15 || m_chosenLevel == 31 || m_chosenLevel == 47)
			return true;
		else
			return false;
	}

	public bool isPlayableLevel()
	{
		return true;
	}

	public bool isPlayableLevel(int level)
	{
		return true;
	}

	public bool isRealLastLevel()
	{
		if (m_chosenLevel == 15 || m_chosenLevel == 31 || m_chosenLevel == 47 )
			return true;
		else
			return false;
		
	}
	
	public float getLevelTargetTime()
	{
		return LevelHandler.getFastTimeForLevel(m_chosenLevel);	
	}
	
	
	public bool didLastEarnStars()
	{
		return m_lastEarnedStars;	
	}
	
	public bool didLastEarnCompleteStar()
	{
		return m_lastEarnedCompleteStar;	
	}

	public bool didLastEarnPerfectStar()
	{
		return m_lastEarnedPerfectStar;
	}

	public bool didLastEarnFastStar()
	{
		return m_lastEarnedFastStar;
	}


	public int getNumberOfCoreLevels()
	{
		return LevelHandler.getNumberOfCoreLevels();	
	}

	public int getNumberOfCompletedCoreLevels()
	{
		return m_numberOfCompletedCoreLevels;	
	}

	public int getNumberOfPerfectCoreLevels()
	{
		return m_numberOfPerfectCoreLevels;	
	}

	public int getNumberOfFastCoreLevels()
	{
		return m_numberOfFastCoreLevels;	
	}

	public bool getGameCompleteStar()
	{
		return (m_gameStarMask & 1) == 0 ? false : true;
	}
	
	public bool getGamePerfectStar()
	{
		return (m_gameStarMask & 2) == 0 ? false : true;
	}
	
	public bool getGameFastStar()
	{
		return (m_gameStarMask & 4) == 0 ? false : true;
	}


	/// <summary>
	/// Linear search through the world-to-level mapping; returns the first world containing the
	/// level, or -1 if none does.
	/// </summary>
	public int getWorldForLevel(int level)
	{
		for(int w = 0; w < LevelHandler.getNumberOfWorlds(); w++)
		{
			for(int l = 0; l < LevelHandler.worldGetLevelCount(w); l++)
			{
				int test_level = LevelHandler.worldGetLevel(w, l);
				if(test_level == level)
				{
					return w;		
				}
			}
		}
	
		return -1;
	}

	public float getCoreGameTime()
	{
		return m_coreGameTime;	
	}
	
	public string getChosenLevelName()
	{
		return LevelHandler.getLevelName(m_chosenLevel);	
	}



	/// <summary>
	/// The request takes effect only when processMode is next called.
	/// </summary>
	public void requestPreviewMode()
	{
		m_previewModeRequest = true;
	}

	
	public void requestPlayMode()
	{
		m_previewModeRequest = false;
	}

	
	public void processMode()
	{
		m_previewMode = m_previewModeRequest;
	}

	
	public bool isPlayMode()
	{
		return !m_previewMode;
	}

	public bool isPreviewMode()
	{
		return m_previewMode;
	}
	
	/////////////////////////////
	// MUSIC
	/////////////////////////////
		
	public void TurnMusicOff()
	{
		m_musicOn = false;
		SaveMusicSetting();
	}
	
	public void TurnMusicOn()
	{
		m_musicOn = true;
		SaveMusicSetting();
	}
	
	public bool isMusicOn()
	{
		return m_musicOn;
	}
	
	private void SaveMusicSetting()
	{
		// Saved as 1 or 0; the loader treats any value above 0 as on.
		PlayerPrefs.SetInt("music", (m_musicOn == true) ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	public bool isChopperUnlocked(ChopperHandler.ChopperType chopperType)
	{
		return m_unlockedChoppers[(int)chopperType];			
	}
	
	public bool hasChopperUnlockBeenShown(ChopperHandler.ChopperType chopperType)
	{
		return m_unlockedChopperPresented[(int)chopperType];
	}
	
	/// <summary>
	/// Counts choppers that are unlocked but whose unlock screen has not been shown yet.
	/// </summary>
	public int getUnshownUnlockCount()
	{
		int count = 0;
		
		for(int i = 0; i < (int)ChopperHandler.ChopperType.NumberOfChopperTypes; i++)
		{
			if(m_unlockedChoppers[i] && !m_unlockedChopperPresented[i])
			{
				count++;
			}
		}
		
		return count;
	}
	
	/////////////////////////////
	// GAME COMPLETE
	/////////////////////////////
	public bool hasGameCompleteBeenVisited()
	{
		return m_hasGameCompleteBeenVisited;
	}
	
	/// <summary>
	/// Held in memory only, so it is false again after every launch.
	/// </summary>
	public void notifyGameCompleteBeenVisited()
	{
		m_hasGameCompleteBeenVisited = true;
	}
	
	/////////////////////////////
	// GAME CENTER
	/////////////////////////////
	private void UpdateGameCenter()
	{
	}

	/////////////////////////////
	// STATS
	/////////////////////////////
	public int GetNumberOfLevelsCompleted()
	{
		return m_numberOfLevelsCompleted;	
	}

	public int GetNumberOfPerfectLevels()
	{
		return m_numberOfPerfectLevels;		
	}
	
	public int GetNumberOfTargetsBeaten()
	{
		return m_numberOfTargetsBeaten;		
	}
	
	public int GetNumberOfGemsCollected()
	{
		return m_numberOfGemsCollected;		
	}
	
	public float GetTotalPlayTime()
	{
		return m_totalPlayTime;				
	}

	
};
