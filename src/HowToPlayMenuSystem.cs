using System;
using UnityEngine;







public class HowToPlayMenuSystem : MonoBehaviour
{
	// Master ON/OFF switch
	private bool						m_active;
	private float						m_delay;
	private float						m_lastTime;

	// Textures loaded once for use by all the menus
	public Texture						g_unpressedNextTexture;
	public Texture						g_unpressedPreviousTexture;
	public Texture						g_unpressedStartTexture;
	public Texture						g_unpressedSelectTexture;
	public Texture						g_unpressedResetTexture;
	public Texture						g_unpressedBackTexture;
	public Texture						g_unpressedPlayTexture;
	public Texture						g_unpressedPreviewTexture;
	public Texture						g_unpressedHowToPlayTexture;
	public Texture						g_unpressedShopTexture;
	public Texture						g_unpressedOptionsTexture;
	public Texture						g_activeCompleteTexture;
	public Texture						g_inactiveCompleteTexture;
	public Texture						g_activePerfectTexture;
	public Texture						g_inactivePerfectTexture;
	public Texture						g_activeFastTexture;
	public Texture						g_inactiveFastTexture;
	public Texture						g_starTexture;
	public Texture						g_starMissingTexture;
	public Texture						g_dropShadow512x128;
	public Texture						g_dropShadow256x128;
	public Texture						g_blankTexture;
	public Texture						g_HTPTexture001;
	public Texture						g_HTPTexture002;
	public Texture						g_HTPTexture003;
	public Texture						g_HTPTexture004;
	public Texture						g_HTPTexture005;
	public Texture						g_HTPTexture006;
	public Texture						g_HTPTexture007;
	public Texture						g_HTPTexture008;
	public Texture						g_HTPTexture009;
	public Texture						g_HTPTexture010;
	public Texture						g_HTPTexture011;
	public Texture						g_HTPTexture012;
	public Texture						g_HTPTexture013;

	// Individual menus
	private BaseMenu					g_howToPlayMenu;


	// Management data
	private BaseMenu					m_currentMenu;
	private BaseMenu					m_nextMenu;

	// Singleton
	private static HowToPlayMenuSystem	instance;

	public BaseMenu getHowToPlayMenu() {
		return g_howToPlayMenu;
	}

	public static HowToPlayMenuSystem Instance
	{
		get
		{
			// Creates a host object on first access when none exists yet.
			if (instance == null) {
				instance = new GameObject("HowToPlayMenuSystem").AddComponent<HowToPlayMenuSystem> ();
			}

			return instance;
		}
	}

	public void OnApplicationQuit()
	{
		// Forget about everything
		instance                    = null;
	}


	private void Start()
	{
		// Poke the singletons:
		LevelHandler.poke();

		m_active					= true;
		// Start claims the slot even if Instance already made another object.
		instance					= this;

		// Create the menus
		g_howToPlayMenu				= new HowToPlayMenu();
		g_howToPlayMenu.Initialise();

		// Set things up so we fade in
		m_currentMenu				= null;
		// With the current menu null and the next one set, the first Update past the delay enters
		// this menu.
		m_nextMenu					= g_howToPlayMenu;
		m_delay						= 0;
		m_lastTime					= Time.realtimeSinceStartup;

		SuperCore.instance().notifyRequireMainMenu();
	}


	private void Update()
	{
		// Real time rather than Time.deltaTime, so menu timing keeps running when Time.timeScale
		// is zero.
		float t = Time.realtimeSinceStartup;
		float timeDelta = t - m_lastTime;
		m_lastTime = t;

		if(m_active)
		{
			// Handle transitions between menu states
			if(m_delay > 0)
			{
				// If we've been asked to delay the menu then delay next frame
				m_delay -= timeDelta;
			}
			else
			{
				// Otherwise check if the current menu has changed
				if(m_currentMenu != m_nextMenu)
				{
					// The old menu always exits before the new one enters; null on either side
					// means no menu.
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


				// Update the current state
				if(m_currentMenu != null)
				{
					// Returning the same menu keeps it, and returning another switches on the next
					// frame that has no delay.
					m_nextMenu = m_currentMenu.Update(timeDelta);
				}
			}
		}
	}


	private void OnGUI()
	{
		// Draw menus on 'Repaint' pass only
		if ( !Event.current.type.Equals(EventType.Repaint) ) {
			// OnGUI runs once per event, so drawing only on Repaint avoids drawing several times a
			// frame.
			return;
		}

		// And actually draw stuff
		if(m_active)
		{
			if(m_currentMenu != null)
			{
				m_currentMenu.Draw();
			}
		}
	}


	// Basic methods
	public void Activate()
	{
		m_active = true;
	}
	public void Deactivate()
	{
		m_active = false;
	}
}
