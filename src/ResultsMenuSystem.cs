/*
 * Runs the end-of-level results screens as a small state machine over five menus. Start builds and
 * initialises every menu once, and Activate later picks the first menu from the death,
 * out-of-bounds and star state. Each frame Update waits out a short delay, swaps menus with Exit
 * then Enter, and takes the current menu's Update result as the menu to show next. OnGUI draws
 * that menu only on repaint events while active.
 */
using UnityEngine;

public class ResultsMenuSystem : MonoBehaviour
{
	#region Resolution Settings / Public
	// results tweaks for transitions
	public float m_resultsSectionTransitionDuration = 0.3f;
	public float m_resultsSectionActiveDuration = 1.0f;		// how long to stay active for before switching

	public float getResultsSectionTransitionDuration() { return m_resultsSectionTransitionDuration; }
	public float getResultsSectionActiveDuration() { return m_resultsSectionActiveDuration; }
	#endregion

	#region Semi Public
	/// <summary>
	/// Menus return these from their own Update to hand control to another results screen.
	/// </summary>
	public BaseMenu getResultsMenu(){ return g_resultsMenu; }
	public BaseMenu getResultsStarMenu(){ return g_resultsStarMenu; }
	public BaseMenu getResultsLevelStarMenu(){ return g_resultsLevelStarMenu; }
	public BaseMenu getResultsPerfectStarMenu(){ return g_resultsPerfectStarMenu; }
	public BaseMenu getResultsFastStarMenu(){ return g_resultsFastStarMenu; }
	#endregion

	#region Private
	// system initialisation
	private bool m_active = false;
	/// <summary>
	/// Seconds to wait before the first menu is entered; it is set once in Start and counted down
	/// only while active.
	/// </summary>
	private float m_delay = 0;
	/// <summary>
	/// Real-time stamp of the previous frame, so each delta ignores Time.timeScale.
	/// </summary>
	private float m_lastTime = 0;

	// GUI textures
	public Texture g_labelRestartTexture;
	public Texture g_labelExitUnpressedTexture;
	public Texture g_nextLVLUnpressedTexture;
	public Texture g_coolUnpressedTexture;
	public Texture g_starTexture;
	public Texture g_starMissingTexture;
	public Texture g_activeCompleteTexture;
	public Texture g_activePerfectTexture;
	public Texture g_activeFastTexture;
	public Texture g_dropShadow512x128;
	public Texture g_dropShadow256x128;
	public Texture g_blankTexture;
	public GameObject g_awardStingGO;

	public AnimationCurve m_starAppearCurve;
	public AnimationCurve m_starAppearAlphaCurve;
	public AnimationCurve m_titleAppearCurve;

	// Game Over Menu
	private BaseMenu g_resultsLevelStarMenu;
	private BaseMenu g_resultsPerfectStarMenu;
	private BaseMenu g_resultsFastStarMenu;
	private BaseMenu g_resultsStarMenu;
	private BaseMenu g_resultsMenu;

	// Menu Navigation
	private BaseMenu m_currentMenu;
	private BaseMenu m_nextMenu;

	public GUISkin m_customSkinSmall;
	public GUISkin m_customSkinMedium;
	public GUISkin m_customSkinLarge;

	private float m_startTime;
	private float m_timer;
	#endregion

	#region Singleton
	private static ResultsMenuSystem instance;
	public static ResultsMenuSystem Instance
	{
		get
		{
			if( instance == null )
			{
				// Reached only if no component has run Awake yet, and the new object has none of
				// the inspector-assigned textures, curves or skins.
				instance = new GameObject( "ResultsMenuSystem" ).AddComponent<ResultsMenuSystem>();
			}
			return instance;
		}
	}

	public void OnApplicationQuit()
	{
		instance = null;
	}


	/// <summary>
	/// Claiming the instance here makes the getter return this scene component instead of building
	/// a new one.
	/// </summary>
	void Awake()
	{
		// Forced prior initialisation
		instance = this;
	}
	#endregion

	#region Game Flow
	GameMonitorScript m_gameMonitorScript;
	// Use this for initialization
	void Start ()
	{
		m_active = false;

		// Requires a GameMonitor object in the scene, and Activate calls this script without a
		// null check.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

		// Create the menus
		g_resultsMenu = new ResultsMenu();
		g_resultsStarMenu = new ResultsStarMenu();
		g_resultsLevelStarMenu = new ResultsLevelStarMenu ();
		g_resultsPerfectStarMenu = new ResultsPerfectStarMenu ();
		g_resultsFastStarMenu = new ResultsFastStarMenu();

		// Initialise the menus
		g_resultsMenu.Initialise();
		g_resultsStarMenu.Initialise ();
		g_resultsLevelStarMenu.Initialise ();
		g_resultsPerfectStarMenu.Initialise();
		g_resultsFastStarMenu.Initialise ();

		// Reset the menus
		m_currentMenu = null;
		m_nextMenu = g_resultsMenu;

		// Initialise the timers
		m_delay = 0.3f;
		m_lastTime = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update ()
	{
		// Update the timer inputs
		float currentTime = Time.realtimeSinceStartup;
		float timeDelta = currentTime - m_lastTime;
		// This is refreshed even while inactive, so the first delta after Activate is one frame
		// long rather than the whole idle time.
		m_lastTime = currentTime;
		m_timer += timeDelta;

		// Is the system active?
		if (m_active) {
			// Is it in a delayed state?
			if(m_delay > 0){
				// Delayed frames update no menu; with the 0.3 s from Start at 60 fps, about 18
				// frames pass before the first Enter.
				m_delay -= timeDelta;
			}
			else{

				// Update the active menu
				if( m_currentMenu != m_nextMenu ){
					// A switch runs Exit before Enter. A menu that returns null leaves no current
					// menu, and nothing runs until Activate queues another.
					if( m_currentMenu != null ){
						m_currentMenu.Exit();
					}
					m_currentMenu = m_nextMenu;
					if( m_currentMenu != null ){
						m_currentMenu.Enter();
					}
				}
				// The returned menu takes effect next frame: returning this keeps it, and any
				// other menu is swapped in by the block above.
				if( m_currentMenu != null ){
					// update the menu
					m_nextMenu = m_currentMenu.Update(timeDelta);
				}
			}
		}
	}
	#endregion

	#region Graphics
	void OnGUI ()
	{
		// Confirm the paint event
		if (!Event.current.type.Equals(EventType.Repaint)) {
			// OnGUI also fires for layout and input events, so skipping them draws each menu once
			// per frame.
			return;
		}

		// Should we draw anything?
		if (m_active && m_currentMenu != null) {
			m_currentMenu.Draw();
		}
	}
	#endregion

	#region Public
	public void Activate()
	{
		m_active = true;
		// The timer restarts here but keeps counting whenever Update runs, active or not.
		m_timer = 0.0f;
		if(m_gameMonitorScript.isDead()){
			m_nextMenu = g_resultsMenu;
		}
		else if(m_gameMonitorScript.isOutOfBounds()){
			m_nextMenu = g_resultsMenu;
		}
		else{
			// Any one of the three stars opens the star menu first; death or leaving bounds skips
			// it even if a star flag is set.
			if(SuperCore.instance().didLastEarnCompleteStar() || SuperCore.instance().didLastEarnPerfectStar() || SuperCore.instance().didLastEarnFastStar()){
				m_nextMenu = g_resultsStarMenu;
			}
			else{
				m_nextMenu = g_resultsMenu;
			}
		}
	}

	public void Deactivate()
	{
		m_active = false;
	}

	public float GetTimer()
	{
		return m_timer;
	}
	#endregion
}
