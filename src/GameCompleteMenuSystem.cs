/*
 * Hosts the game-complete menu. Start publishes the static instance, then builds and initialises a
 * GameCompleteMenu and queues it as the next menu. Update measures time with realtimeSinceStartup,
 * so menus keep running when timeScale is zero. It swaps menus with Exit and Enter whenever the
 * current menu's Update returns a different one. OnGUI draws the current menu on repaint events
 * only.
 */
using UnityEngine;

public class GameCompleteMenuSystem : MonoBehaviour 
{
	//manage menus
	
	private bool m_active;

	private float m_delay = 0.0f;

	private float m_lastTime = 0.0f;
	
	//menu textures
	
	public Texture g_unpressedBackTexture;
	
	public Texture g_dropShadow512x128;
	
	public Texture g_dropShadow256x128;
	
	public Texture g_blankTexture;

	public Texture g_vamflaxTexture;
	
	//menu
	
	//state menus
	BaseMenu g_gameCompleteMenu;
	
	BaseMenu m_currentMenu;
	BaseMenu m_nextMenu;

	//public us to bounce the title mode
	public AnimationCurve g_TitleBounceCurve;
	public AnimationCurve g_appearAlphaCurve;
	
	public BaseMenu getGameCompleteMenu()
	{
		return g_gameCompleteMenu;
	}
	
	
	
	//instance
	private static GameCompleteMenuSystem instance = null;
	public static GameCompleteMenuSystem Instance
	{
		get
		{
			return instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		instance = null;
	}
	
	void Start () 
	{
		//poke the level handler so we set the rendering target once we start the menu up
		LevelHandler.poke();
		
		m_active = true;
		// Must be set before Initialise, because GameCompleteMenu reads its textures through
		// Instance.
		instance = this;
		
		g_gameCompleteMenu = new GameCompleteMenu();
		g_gameCompleteMenu.Initialise();
		
		m_currentMenu = null;
		m_nextMenu = g_gameCompleteMenu;

		m_delay = 0.0f;
		
		m_lastTime = Time.realtimeSinceStartup;

		SuperCore.instance().notifyRequireMainMenu();
	}
	
	void Update () 
	{
		float time = Time.realtimeSinceStartup;
		float timeDelta = time - m_lastTime;
		m_lastTime = time;
		
		if (m_active)
		{
			if (m_delay > 0.0f)
			{
				m_delay -= timeDelta;
			}
			else
			{
				if (m_currentMenu != m_nextMenu)
				{
					if (m_currentMenu != null)
					{
						m_currentMenu.Exit();
					}
					
					m_currentMenu = m_nextMenu;
					if (m_currentMenu != null)
					{
						m_currentMenu.Enter();
					}
				}
				
				if (m_currentMenu != null)
				{
					m_nextMenu = m_currentMenu.Update(timeDelta);
				}
			}
		}
	}
	
	void OnGUI()
	{
		// Skipping layout and input events means Draw runs once per frame.
		if (!Event.current.type.Equals(EventType.Repaint)) 
			return;

		
		if (m_active && m_currentMenu != null)
		{
			m_currentMenu.Draw();
		}
	}
	
	public void Activate()
	{
		m_active = true;
	}
	
	public void Deactivate()
	{
		m_active = false;
	}
}
