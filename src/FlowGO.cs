using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-level state machine. A state is requested through m_nextState and takes effect at the start
/// of the next Update, where its entry actions run once.
/// </summary>
public class FlowGO : MonoBehaviour 
{
	private HeliController m_heliController;
	private GameMonitorScript m_gameMonitorScript;
	private SimpleTouchMonitor m_touchMonitor;
	private OOBWarning m_OOBWarning;
	private SuperHeliControllerScript m_superHeliController;
	private PlayAudio m_levelCompleteAudioScript;
	private PlayAudio m_levelCompleteNewHighscoreAudioScript;
	
	private bool m_beenTouched = false;
	
	private bool m_analyticsSessionInProgress = false;

	private Dictionary<string, string> m_levelDictionary;

	private bool m_playChopperSFX = false;

	void Start () 
	{
		m_levelDictionary = new Dictionary<string, string>();

		string chopperType = string.Empty;

		// A chosen chopper outside 0..4 leaves chopperType empty, and that empty value is still
		// stored under "chopper".
		if (SuperCore.instance().getChosenChopper() == 0)
		{
			chopperType = "beginner";
		}
		if (SuperCore.instance().getChosenChopper() == 1)
		{
			chopperType = "pro";
		}
		if (SuperCore.instance().getChosenChopper() == 2)
		{
			chopperType = "double_rotor";
		}
		if (SuperCore.instance().getChosenChopper() == 3)
		{
			chopperType = "super pro";
		}
		if (SuperCore.instance().getChosenChopper() == 4)
		{
			chopperType = "ufo";
		}

		// The dictionary is created fresh in Start, so Add cannot hit a duplicate key here.
		m_levelDictionary.Add("level_code", LevelHandler.getLevelCode());
		m_levelDictionary.Add("chopper", chopperType);


		//NOTE - for the moment, the GO script controls the opening state, but it can be removed
		m_currentState = gameState.kStateNull;
		
		//if play mode we want a short flash saying 'start', otherwise go straight to preview
		if (SuperCore.instance().isPlayMode())
		{
			// m_currentState starts as kStateNull, so the first Update always sees a change and
			// runs the entry actions for this state.
			m_nextState = gameState.kStatePreLevel;
		}
		else
		{
			m_nextState = gameState.kStatePreview;
		}
		
		m_touchMonitor = new SimpleTouchMonitor();
		
		GameObject heli = HeliSpawnerScript.getHeli();
		if (heli)
		{
			m_heliController = heli.GetComponent("HeliController") as HeliController;
		}
		else
		{
			m_heliController = null;
		}
		
		// The scene must contain objects named GameMonitor, SuperHeliController,
		// LevelCompleteSFXer and LevelCompleteNewHighscoreSFXer, and one tagged OOBWarning. Find
		// returns null otherwise, and the GetComponent call throws.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		
		GameObject obOOBWarning = GameObject.FindGameObjectWithTag("OOBWarning");
		m_OOBWarning = obOOBWarning.GetComponent("OOBWarning") as OOBWarning;
		
		m_superHeliController = GameObject.Find ("SuperHeliController").GetComponent("SuperHeliControllerScript") as SuperHeliControllerScript;
		
		m_levelCompleteAudioScript = GameObject.Find("LevelCompleteSFXer").GetComponent("PlayAudio") as PlayAudio;
		m_levelCompleteNewHighscoreAudioScript = GameObject.Find("LevelCompleteNewHighscoreSFXer").GetComponent("PlayAudio") as PlayAudio;
		
		m_analyticsSessionInProgress = false;

		m_playChopperSFX = false;

		//set world sky here as default
		switch (SuperCore.instance().getChosenWorld())
		{
		// getChosenWorld returns an int, so it is compared against the casted enum values. Any
		// other value gets the Default sky.
		case (int)LevelHandler.World.Easy:
			LevelColourScript.SetMaterials(LevelColourScript.SkyType.Easy);
			break;
		case (int)LevelHandler.World.Normal:
			LevelColourScript.SetMaterials(LevelColourScript.SkyType.Normal);
			break;
		case (int)LevelHandler.World.Expert:
			LevelColourScript.SetMaterials(LevelColourScript.SkyType.Expert);
			break;
		default:
			LevelColourScript.SetMaterials(LevelColourScript.SkyType.Default);
			break;
		}
	}
	
	void Update () 
	{
		if (m_currentState != m_nextState)
		{
			m_currentState = m_nextState;
			// Real time is used because several states set timeScale to zero, which would freeze
			// scaled time.
			m_stateStartTime = Time.realtimeSinceStartup;
			m_stateTimer = 0.0f;
			// Resetting here stops the tap that caused the transition from also counting in the
			// new state.
			m_touchMonitor.reset();
			switch (m_currentState)
			{
			case gameState.kStateInitialWait:
				Time.timeScale = 1.0f;
				
				m_gameMonitorScript.deactivate();
				m_heliController.deactivate();
				PauseMenuSystem.Instance.Deactivate();
				m_OOBWarning.deactivate();
				ResultsMenuSystem.Instance.Deactivate();
				m_superHeliController.deactivate();
				//note - because we now go to heli guide circles at end of previous level, this also needs to kill them for next level
				//neccessary for new heli guide system
				m_superHeliController.disableCircles();
				m_superHeliController.disableGuideCircles();
				
				break;
			case gameState.kStatePreLevel:
				// timeScale 0 freezes the level behind the start prompt. Update still runs, so
				// taps are still detected.
				Time.timeScale = 0.0f;
				
				m_gameMonitorScript.deactivate();
				m_heliController.deactivate();
				PauseMenuSystem.Instance.Deactivate();
				m_OOBWarning.deactivate();
				ResultsMenuSystem.Instance.Deactivate();
				m_superHeliController.deactivate();
				//note - because we want heli guide circles, they need to be reactivated after being killed in previous screen
				//necessary for new heli guide system
				m_superHeliController.enableGuideCircles();
				break;
			case gameState.kStatePreview:
				Time.timeScale = 1.0f;
				break;
			case gameState.kStatePlaying:
				Time.timeScale = 1.0f;
				
				m_gameMonitorScript.activate();
				m_heliController.activate();
				PauseMenuSystem.Instance.Activate();
				m_OOBWarning.activate();
				m_superHeliController.activate();
				m_superHeliController.enableCircles();

				//note - because we now want to kill them again, this goes back to false
				//necessary for new heli guide system
				m_superHeliController.disableGuideCircles();

				m_playChopperSFX = true;
				if (!SuperCore.instance().isPreviewMode())
				{
					TimerScript.instance.show();
				}
				break;
			case gameState.kStatePaused:
				Time.timeScale = 0.0f;
				
				m_gameMonitorScript.deactivate();
				m_heliController.deactivate();
				m_OOBWarning.deactivate();
				m_superHeliController.deactivate();
				//note - if the pause menu no longer on the 
				//screen with the game pausing, these need to come out too
				m_superHeliController.disableCircles();
				m_playChopperSFX = false;
				TimerScript.instance.hide();
				break;
			case gameState.kStatePostLevelResults:
				Time.timeScale = 0.0f;
				
				m_gameMonitorScript.deactivate();
				m_heliController.deactivate();
				m_OOBWarning.deactivate();
				PauseMenuSystem.Instance.Deactivate();
				m_superHeliController.deactivate();
				m_superHeliController.disableCircles();
				m_playChopperSFX = false;

				//first submit the waypoint result to the super core
				//send whether a collision was made, whether we want to count heli as always most efficient
				SuperCore.instance().submitTime(m_gameMonitorScript.getTotalLevelTime(), (m_gameMonitorScript.getCollisionCount() > 0), m_gameMonitorScript.getPickupCount(), true);
				
				//check the results from super core to see if this was a personal best time

				if (SuperCore.instance().getLastWasBest())
				{
					m_levelCompleteNewHighscoreAudioScript.TriggerSound();
				}
				else
				{
					m_levelCompleteAudioScript.TriggerSound();
				}

				ResultsMenuSystem.Instance.Activate();
				TimerScript.instance.startFade();
				break;
			case gameState.kStatePostLevelDead:
				Time.timeScale = 0.0f;
				
				m_gameMonitorScript.deactivate();
				m_heliController.deactivate();
				m_OOBWarning.deactivate();
				PauseMenuSystem.Instance.Deactivate();
				m_superHeliController.deactivate();
				m_superHeliController.disableCircles();
				m_playChopperSFX = false;
				ResultsMenuSystem.Instance.Activate();
				TimerScript.instance.startFade();
				break;
			}
		}
		else
		{
			// On the entry frame the timer stays at 0. It only grows on later frames.
			m_stateTimer = Time.realtimeSinceStartup - m_stateStartTime;
		}
		
		m_touchMonitor.update();
		
		switch (m_currentState)
		{
		case gameState.kStateNull:
			break;
		case gameState.kStateInitialWait:
			// The timer is still 0 on the entry frame, so this state lasts at least one frame
			// before moving on.
			if (m_stateTimer > 0.0f)
			{
				m_nextState = gameState.kStatePreLevel;
			}
			break;
		case gameState.kStatePreLevel:
			//on either tap or mouse down, cease the starting graphic and enter the level
			if (m_touchMonitor.anyTouch())
			{
				m_nextState = gameState.kStatePlaying;
				// Analytics begins on the tap frame, one frame before the Playing entry actions
				// run.
				startLevel();
			}
			break;
		case gameState.kStatePreview:
			// Exit is checked before restart, so exit wins if both are set.
			if (m_gameMonitorScript.isExit())
			{
				exitLevel();
			}
			else if (m_gameMonitorScript.isRestart())
			{
				restartLevel();
			}
			break;
		case gameState.kStatePlaying:
			if (m_gameMonitorScript.isExit())
			{
				exitLevel();
			}
			else if (m_gameMonitorScript.isRestart())
			{
				restartLevel();
			}
			else if (m_gameMonitorScript.isDead())
			{
				// In Playing, death and out-of-bounds are checked before level over. Dying on the
				// finishing frame therefore counts as dead, and no time is submitted.
				endAnalytics();
				m_nextState = gameState.kStatePostLevelDead;
			}
			else if (m_gameMonitorScript.isOutOfBounds())
			{
				endAnalytics();
				m_nextState = gameState.kStatePostLevelDead;
			}
			else if (m_gameMonitorScript.isLevelOver())
			{
				endAnalytics();
				m_nextState = gameState.kStatePostLevelResults;
			}
			else if (m_gameMonitorScript.isPaused())
			{
				m_nextState = gameState.kStatePaused;
			}
			break;
		case gameState.kStatePaused:
			// In Paused, restart is checked before exit, the reverse of the other states.
			if (m_gameMonitorScript.isRestart())
			{
				restartLevel();
			}
			else if (m_gameMonitorScript.isExit())
			{
				exitLevel();
			}
			else if (!m_gameMonitorScript.isPaused())
			{
				m_nextState = gameState.kStatePlaying;
			}
			break;
		case gameState.kStatePostLevelResults:
			if (m_gameMonitorScript.isRestart())
			{
				restartLevel();
			}
			break;
		case gameState.kStatePostLevelDead:
			if (m_gameMonitorScript.isRestart())
			{
				restartLevel();
			}
			break;
		}
		
		// Runs every frame, whatever the state.
		MouseCursorScript.Update();
	}
	
	//state logic
	
	private void startLevel()
	{
		beginAnalytics();
	}
	
	private void restartLevel()
	{
		endAnalytics();
		Application.LoadLevel(Application.loadedLevel);

		// RotorRotate.powered is static and outlives the scene load, so it is cleared here.
		RotorRotate.powered = false;
	}
	
	private void exitLevel()
	{
		endAnalytics();
		Application.LoadLevel("MenuScene");

		RotorRotate.powered = false;
	}
	
	private void beginAnalytics()
	{
		m_analyticsSessionInProgress = true;
	}
	
	private void endAnalytics()
	{
		// Safe to call more than once. Every exit path calls it, including paths where no session
		// was started.
		if (m_analyticsSessionInProgress)
		{
			m_analyticsSessionInProgress = false;
		}
	}

	public bool isChopperSFXEnabled()
	{
		return m_playChopperSFX;
	}
	
	//state variables
	public enum gameState
	{
		/// <summary>
		/// kStateNull is 0, which is also the default for an unassigned gameState field.
		/// </summary>
		kStateNull = 0,
		kStateInitialWait,
		kStatePreview,
		
		kStatePreLevel,
		
		kStatePlaying,
		kStatePaused,
		
		kStatePostLevelResults,
		kStatePostLevelDead
	};
	private gameState m_currentState;
	private gameState m_nextState;
	
	private float m_stateStartTime;
	private float m_stateTimer;
	
	
}
