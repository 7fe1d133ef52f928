using System;
using UnityEngine;

//--------------------------------------------------------------------------------------------------

public class MainMenuSystem : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------
    // Private Variables

    private bool m_active;
    private float m_delay;
    private float m_lastTime;

    //----------------------------------------------------------------------------------------------
    // Public Texture Variables

    // Unpressed arrows
    public Texture g_unpressedNextTexture;
    public Texture g_unpressedPreviousTexture;

    // Unpressed buttons
    public Texture g_unpressedStartTexture;
    public Texture g_unpressedSelectTexture;
    public Texture g_unpressedResetTexture;

    public Texture g_unpressedOnTexture;
    public Texture g_unpressedOffTexture;

    public Texture g_unpressedBackTexture;

    public Texture g_unpressedCreditsTexture;
    
    public Texture g_unpressedStatsTexture;

    public Texture g_unpressedPlayTexture;
    public Texture g_unpressedPreviewTexture;
    public Texture g_unpressedHowToPlayTexture;

    public Texture g_unpressedShopTexture;
    public Texture g_unpressedOptionsTexture;
    public Texture g_unpressedGameCenterTexture;
    public Texture g_gameCenterShadowTexture;
    
    public Texture g_activeCompleteTexture;
    public Texture g_inactiveCompleteTexture;
    
    public Texture g_activePerfectTexture;
    public Texture g_inactivePerfectTexture;
    
    public Texture g_activeFastTexture;
    public Texture g_inactiveFastTexture;

    public Texture g_starTexture;
    public Texture g_starMissingTexture;

    public Texture g_dropShadow512x128;
    public Texture g_dropShadow256x128;
    public Texture g_dropShadow512x256;
    public Texture g_blankTexture;

    public Material g_lockedChopperMaterial;

    //----------------------------------------------------------------------------------------------
    // Private Menu Variables

    private BaseMenu g_mainMenu;
    private BaseMenu g_worldSelectMenu;
    private BaseMenu g_difficultySelectMenu;
    private BaseMenu g_levelSelectMenu;
    private BaseMenu g_chopperSelectMenu;
    private BaseMenu g_optionsMenu;
    private BaseMenu g_resetMenu;
    private BaseMenu g_statsMenu;
    private BaseMenu g_shopMenu;

    private BaseMenu m_currentMenu;
    private BaseMenu m_nextMenu;

    //----------------------------------------------------------------------------------------------
    // Public Menu Functions

    public BaseMenu getMainMenu()
    {
        return g_mainMenu;
    }

    public BaseMenu getWorldSelectMenu()
    {
        return g_worldSelectMenu;
    }

    public BaseMenu getDifficultySelectMenu()
    {
        return g_difficultySelectMenu;
    }

    public BaseMenu getLevelSelectMenu()
    {
        return g_levelSelectMenu;
    }

    public BaseMenu getChopperSelectMenu()
    {
        return g_chopperSelectMenu;
    }


    public BaseMenu getShopMenu()
    {
        return g_shopMenu;
    }

    public BaseMenu getOptionsMenu()
    {
        return g_optionsMenu;
    }

    public BaseMenu getResetMenu()
    {
        return g_resetMenu;
    }

    public BaseMenu getStatsMenu()
    {
        return g_statsMenu;
    }
        
    //----------------------------------------------------------------------------------------------
    // This parameter allows global access to functions and texture variables and scale variable
    // Defined in the assets directory script system in the unity interface

    private static MainMenuSystem instance;

    public static MainMenuSystem Instance
    {
        get
        {
            if (instance == null)
            {
                // Built on demand only when no instance exists yet. A component added this way has
                // none of the inspector textures assigned, so every texture field on it starts
                // null.
                instance = new GameObject("MainMenuSystem").AddComponent<MainMenuSystem>();
            }
            return instance;
        }
    }

    //----------------------------------------------------------------------------------------------

    public void OnApplicationQuit()
    {
        // Drops the static reference on quit. Any Instance access after this builds a fresh
        // object.
        instance = null;
    }

    //----------------------------------------------------------------------------------------------
    // Start is called on the first frame update
    // It builds and initialises all the menus and picks the first one to show

    private void Start()
    {
        LevelHandler.poke();

        m_active = true;
        // This must come before the Initialise calls below. Menus read their textures through
        // Instance during Initialise, and only this scene component carries the assigned textures.
        instance = this;

        // Create and initialise the menus, which will incorporate game logic then hand control
        // of the update to the next menu or menu, all from the following lines

        g_mainMenu = new MainMenu();
        g_worldSelectMenu = new WorldSelectMenu();
        g_difficultySelectMenu = new DifficultySelectMenu();

        g_levelSelectMenu = new LevelSelectMenu();
        g_chopperSelectMenu = new ChopperSelectMenu();
        g_shopMenu = new ShopMenu();
        g_optionsMenu = new OptionsMenu();
        g_resetMenu = new ResetMenu();
        g_statsMenu = new StatsMenu();

        // Every menu is constructed before any is initialised, so an Initialise can fetch any
        // other menu through the getters and get a non-null result.
        g_mainMenu.Initialise();
        g_worldSelectMenu.Initialise();
        g_difficultySelectMenu.Initialise();
        g_levelSelectMenu.Initialise();
        g_chopperSelectMenu.Initialise();
        g_shopMenu.Initialise();
        g_optionsMenu.Initialise();
        g_resetMenu.Initialise();
        g_statsMenu.Initialise();

        // Starting from null makes the first Update see a change. It then calls Enter on the
        // chosen menu without an Exit.
        m_currentMenu = null;

        // First entry takes priority over the main-menu and options requests. Each branch reports
        // the choice back to SuperCore.
        if (SuperCore.instance().isFirstEntry())
        {
            m_nextMenu = g_mainMenu;
            SuperCore.instance().notifyFirstEntry();
            SuperCore.instance().notifyReturnToMainMenu();
        }
        else if (SuperCore.instance().isMainMenuRequired())
        {
            m_nextMenu = g_mainMenu;
            SuperCore.instance().notifyReturnToMainMenu();
       }
        else if (SuperCore.instance().isOptionsMenuRequired())
        {
            m_nextMenu = g_optionsMenu;
            SuperCore.instance().notifyReturnToOptionsMenu();
        }
        else
        {
            // The default for return is the level select menu
            m_nextMenu = g_levelSelectMenu;
        }

        // Seeds the clock so the first Update's delta is measured from Start. Real time is used,
        // so Time.timeScale does not affect menu timing.
        m_delay = 0.0f;
        m_lastTime = Time.realtimeSinceStartup;
    }

    //----------------------------------------------------------------------------------------------
    // Updates this class on the menu system as a whole and defers to menu classes as required

    private void Update()
    {
        // The clock advances every frame, even while inactive or delaying. After Activate the
        // first delta is therefore one frame, not the whole paused span.
        float currentTime = Time.realtimeSinceStartup;
        float timeDelta = currentTime - m_lastTime;
        m_lastTime = currentTime;

        if (m_active)
        {
            // While positive, menu switching and updates pause. The delay counts down in real
            // seconds.
            if (m_delay > 0.0f)
            {
                m_delay -= timeDelta;
            }
            else
            {
                // A switch happens only when the last Update returned a different menu. The old
                // menu always exits before the new one enters.
                if (m_currentMenu != m_nextMenu)
                {
                    if (m_currentMenu != null)
                    {
                        m_currentMenu.Exit();
                    }
                    m_currentMenu = m_nextMenu;
                    // If a menu returned null, there is no current menu afterwards. Nothing is
                    // updated or drawn until m_nextMenu changes.
                    if (m_currentMenu != null)
                    {
                        m_currentMenu.Enter();
                    }
                }

                if (m_currentMenu != null)
                {
                    // A menu returns itself to stay current, or another menu to be switched to on
                    // the next frame.
                    m_nextMenu = m_currentMenu.Update(timeDelta);
                }
            }
        }
    }

    //----------------------------------------------------------------------------------------------

    // Called for drawing, separate from the update cycle so called automatically by the unity gui function, 
    // hence its standard names and not requiring maintenance in the unity gui function

    private void OnGUI()
    {
        // Below check from http://answers.unity3d.com/questions/15177/how-do-i-block-gui-clicks-on-buttons-being-passed-.html
        // To ensure the GUI drawing is only done once per time around, or some odd combination of
        // Both GUI draw functions being triggered would occur per loop

        if (!Event.current.type.Equals(EventType.Repaint))
            return;

        // Drawing is skipped while deactivated, as is updating, but the clock keeps running.
        if (m_active && m_currentMenu != null)
        {
            m_currentMenu.Draw();
        }
    }

    //----------------------------------------------------------------------------------------------
    // Public class functions

    public void Activate()
    {
        m_active = true;
    }

    public void Deactivate()
    {
        m_active = false;
    }
}

//--------------------------------------------------------------------------------------------------
