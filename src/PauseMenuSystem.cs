/*
 * Runs a simple menu state machine over the scene. Start builds three menus, picks the pause or
 * preview menu as the first target by play mode, and picks a GUI skin by screen size. Each Update
 * measures real elapsed time and, once no delay is pending, swaps menus (Exit on the old one, then
 * Enter on the new one). It then lets the current menu's Update return the menu to show next.
 * OnGUI draws only on repaint events, dimming the screen behind every menu except pause and
 * preview.
 */
using System;

using UnityEngine;

public class PauseMenuSystem : MonoBehaviour
{
    #region Members
    bool m_active;
    
    /// <summary>
    /// Seconds to hold off switching and updating menus; Start sets it to zero and this class never
    /// raises it.
    /// </summary>
    float m_delay;
    float m_lastTime;
    
    public Texture g_pauseUnpressedTexture;
    public Texture g_resumeUnpressedTexture;
    public Texture g_restartUnpressedTexture;
    public Texture g_exitUnpressedTexture;
    public Texture g_playUnpressedTexture;
    public Texture g_nextUnpressedTexture;
    public Texture g_previousUnpressedTexture;
    
    public Texture g_dropShadow512x128;
    public Texture g_dropShadow256x128;
    public Texture g_dropShadow128x128;
    
    public Texture g_blankTexture;

    BaseMenu g_pauseMenu;
    BaseMenu g_mainMenu;
    BaseMenu g_previewMenu;    
    
    BaseMenu m_currentMenu;
    /// <summary>
    /// Target menu, fed back from the current menu's Update: returning itself keeps it, another
    /// menu switches on the next frame, and null leaves no menu shown.
    /// </summary>
    BaseMenu m_nextMenu;
        
    public GUISkin m_customSkinSmall;
    public GUISkin m_customSkinMedium;
    GUISkin m_customSkin;

    float m_startTime;
    #endregion
    // singleton pattern
    private static PauseMenuSystem instance;
    #region Methods
    
    public BaseMenu getPauseMenu()
    {
        return g_pauseMenu;
    }
    public BaseMenu getMainMenu()
    {
        return g_mainMenu;
    }
    public BaseMenu getPausePreviewMenu()
    {
        return g_previewMenu;
    }
    /// <summary>
    /// Lazily creates a host GameObject carrying this component if none exists yet; Start also
    /// assigns itself here.
    /// </summary>
    public static PauseMenuSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("PauseMenuSystem").AddComponent<PauseMenuSystem>();
            }
            return instance;
        }
    }

    public void OnApplicationQuit()
    {
        instance = null;
    }

    void Start()
    {
        m_active = true;

        instance = this;
        g_pauseMenu = new PauseMenu();
        g_mainMenu = new PauseMainMenu();
        g_previewMenu = new PausePreviewMenu();
        g_pauseMenu.Initialise();
        g_mainMenu.Initialise();
        g_previewMenu.Initialise();

        m_currentMenu = null;
        // For example, in play mode the first Update enters the pause menu; otherwise it enters
        // the preview menu.
        if (SuperCore.instance().isPlayMode())
        {
            m_nextMenu = g_pauseMenu;
        }
        else
        {
            m_nextMenu = g_previewMenu;
        }
        m_delay = 0.0f;
        m_lastTime = Time.realtimeSinceStartup;


        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
        {
            m_customSkin = m_customSkinSmall;
        }
        else
        {
            m_customSkin = m_customSkinMedium;
        }
        
    }
    void Update()
    {
        // Calculate time delta
        float fTime = Time.realtimeSinceStartup;
        // Real time keeps advancing when Time.timeScale is zero, so menus still get nonzero deltas
        // while the game is paused. The sample is taken even when inactive, so reactivating gives
        // no large jump.
        float fDelta = fTime - m_lastTime;
        m_lastTime = fTime;

        if (m_active)
        {                            
            // With m_delay 0.5 and 0.2-second frames it goes 0.3, 0.1, -0.1, so menus resume on
            // the fourth frame.
            if (m_delay > 0.0f)
            {
                m_delay -= fDelta;
            }
            else
            {
                // Exit runs before Enter, so the old menu is torn down before the new one starts.
                if (m_currentMenu != m_nextMenu)
                {
                    if(m_currentMenu != null)
                    {
                        m_currentMenu.Exit();
                    }
                    m_currentMenu = m_nextMenu;
                    // can be Exit back to null so need to check for null
                    // before call Enter
                    if(m_currentMenu != null)
                    {
                        m_currentMenu.Enter();
                    }
                }
            
                // can be Exit back to null so need to check for null
                // before call Update
                if(m_currentMenu != null)
                {
                    m_nextMenu = m_currentMenu.Update(fDelta);
                }
            }
        }
    }
    
    void OnGUI()
    {
        // OnGUI fires for several event types per frame; drawing only on Repaint calls each menu's
        // Draw once per frame.
        if (!(Event.current.type.Equals(EventType.Repaint))) return;
        
        if (m_active)
        {
            if (m_currentMenu != null && g_pauseMenu != m_currentMenu && g_previewMenu != m_currentMenu)
            {
                GUI.skin = m_customSkin;
                // Black at 30% alpha tints the stretched blank texture into a full-screen dimming
                // layer.
                GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.3f);

                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),
                                g_blankTexture,
                                ScaleMode.StretchToFill,
                                true,
                                0.0f);

            }
            
            
            
            
            
            if (m_currentMenu != null)
            {
                m_currentMenu.Draw();
            }
            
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
    
    #endregion
}
