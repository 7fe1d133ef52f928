/*
 * Runs the unlock scene's menu as a small state machine and is the singleton that UnlockMenu reads
 * its textures and curves from. Start creates and initialises the unlock menu and queues it as the
 * next menu. Each Update, when the next menu differs from the current one, it exits the old menu,
 * enters the new one, then updates it, and the menu's return value becomes the next menu. OnGUI
 * draws the current menu on Repaint only.
 */
using UnityEngine;


public class UnlockMenuSystem : MonoBehaviour
{
	private bool m_active = false;
	private float m_delay = 0.0f;
	private float m_lastTime = 0.0f;
	
	public Texture g_unpressedBackTexture = null;
	public Texture g_dropShadow512x128 = null;
	public Texture g_dropShadow256x128 = null;
	public Texture g_blankTexture = null;
	
	public AnimationCurve g_appearAlphaCurve = null;
	
	public AnimationCurve g_timeBendCurve = null;
	
	// Menus available
	private BaseMenu g_unlockMenu = null;
	
	// Menu navigation
	private BaseMenu m_currentMenu = null;
	private BaseMenu m_nextMenu = null;
	
	private static UnlockMenuSystem instance = null;
	
	public BaseMenu getUnlockMenu ()
	{
		return g_unlockMenu;
	}
	
	public static UnlockMenuSystem Instance {
		get {
			return instance;
		}
	}
	
	public void OnApplicationQuit ()
	{
		instance = null;
	}
	
	void Start ()
	{
		LevelHandler.poke();

		m_active = true;
		// Set before Initialise, because UnlockMenu.Initialise reads its assets through Instance.
		instance = this;
		
		g_unlockMenu = new UnlockMenu ();
		g_unlockMenu.Initialise ();
		
		m_currentMenu = null;
		m_nextMenu = g_unlockMenu;
		m_delay = 0.0f;
		m_lastTime = Time.realtimeSinceStartup;

		SuperCore.instance().notifyRequireMainMenu ();
	}
	
	void Update ()
	{
		// Real time is used because UnlockMenu changes Time.timeScale. The timestamp advances even
		// while inactive, so resuming does not deliver one large delta.
		float currTime = Time.realtimeSinceStartup;
		float timeDelta = currTime - m_lastTime;
		m_lastTime = currTime;
		
		if (m_active) {
			if (m_delay > 0.0f) {
				m_delay -= timeDelta;
			} else {
				// State Machine		
				if (m_currentMenu != m_nextMenu) {
					if (m_currentMenu != null) {
						m_currentMenu.Exit ();
					}
					
					m_currentMenu = m_nextMenu;
					
					if (m_currentMenu != null) {
						m_currentMenu.Enter ();
					}
				}
				
				if (m_currentMenu != null) {
					// A null return makes the next pass exit the current menu and leave no menu
					// active.
					m_nextMenu = m_currentMenu.Update (timeDelta);
				}
			}
		}
	}
	
	void OnGUI ()
	{
		if (Event.current.type != EventType.Repaint) {
			return;
		}
		
		if (m_active && m_currentMenu != null) {
			m_currentMenu.Draw ();
		}
	}
	
	public void Activate ()
	{
		m_active = true;
	}
	
	public void Deactivate ()
	{
		m_active = false;
	}
}
