/*
 * Runs the credits screen by owning one CreditsMenu and switching to it. Start builds and
 * initialises the menu, then queues it as the next menu. Each Update, once no delay is left, exits
 * the old menu and enters the new one when they differ, then updates the current menu. OnGUI draws
 * the current menu on repaint events only, and Deactivate stops both updating and drawing.
 */
using UnityEngine;

public class CreditsMenuSystem : MonoBehaviour 
{
	private bool m_active = false;
	private float m_delay = 0.0f;
	private float m_lastTime = 0;
	public Texture g_unpressedBackTexture;
	public Texture g_unpressedLinkTexture;
	public Texture g_unpressedTwitterTexture;
	
	public Texture g_dropShadow512x128;
	public Texture g_dropShadow256x128;
	public Texture g_dropShadowTwitter;
	
	public Texture g_blankTexture;
	
	public Texture g_VelsaNorTexture;
	public Texture g_iFightBearsTexture;
	public Texture g_mivoNorTexture;
	
	private BaseMenu g_creditsMenu;
	
	private BaseMenu m_currentMenu = null;
	private BaseMenu m_nextMenu = null;

	public BaseMenu getCreditsMenu()
	{
		return g_creditsMenu;
	}

	private static CreditsMenuSystem instance;
	public static CreditsMenuSystem Instance
	{
		get { return instance; }
	}
	
	public void OnApplicationQuit() 
	{
		instance = null;
	}	
	
	private void Start() 
	{
		LevelHandler.poke();
		
		m_active = true;

		instance = this;
		
		g_creditsMenu = new CreditsMenu();
		g_creditsMenu.Initialise();
		
		m_currentMenu = null;
		m_nextMenu = g_creditsMenu;
		
		m_delay = 0.0f;
		
		m_lastTime = Time.realtimeSinceStartup;
		
		
	}
	
	
	private void Update() 
	{
		// Real time since startup is used, so the delay countdown and menu updates do not depend
		// on Time.timeScale.
		float currentFrameTime = Time.realtimeSinceStartup;
		
		float timeDelta = currentFrameTime - m_lastTime;
		m_lastTime = currentFrameTime;
		
		if(m_active)
		{
			if(m_delay > 0.0f)
			{
				m_delay -= timeDelta;
			}
			else
			{
				if(m_currentMenu != m_nextMenu)
				{
					if(m_currentMenu != null)
					{
						m_currentMenu.Exit();
					}
					
					m_currentMenu = m_nextMenu;
					
					if(m_currentMenu != null)
					{
						m_currentMenu.Enter();
					}
				}
				
				if(m_currentMenu != null)
				{
					// Whatever the menu returns becomes the next menu: returning itself keeps it
					// current, and returning null exits it on the next frame so nothing is drawn.
					m_nextMenu = m_currentMenu.Update(timeDelta);
				}
			}
		}
	
	} //function update
	
	
	
	private void OnGUI() 
	{
		if (!Event.current.type.Equals(EventType.Repaint)) 
		{
			return;
		}	
		
		if(m_active)
		{
			if(m_currentMenu != null)
			{
				m_currentMenu.Draw();
			}			
		}

	} //function OnGUI
	
	
	public void Activate()
	{
		m_active = true;
	}
	
	public void Deactivate()
	{
		m_active = false;
	}
}
