/*
 * Runs the paused-game menu with resume, restart and exit buttons, plus keyboard and controller
 * shortcuts for the same actions. Initialise builds the buttons from PauseMenuSystem.Instance
 * textures and finds the GameMonitor object; it must run before Enter starts the buttons. Update
 * checks the shortcuts first, then the buttons. Any action notifies GameMonitorScript, asks every
 * button to exit and turns m_active off. The buttons then keep updating until the resume button
 * reports isInactive, and m_returnMenu is handed back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMainMenu : BaseMenu
{
    Texture m_dropShadow512x128;

    dalberenButton m_resumeButton;
    dalberenButton m_restartButton;
    dalberenButton m_exitButton;
    List<dalberenButton> m_buttons = null;

    bool m_active = false;
    BaseMenu m_returnMenu = null;

    GameMonitorScript m_gameMonitorScript;

    public override void Initialise()
    {
        // Mark when spawned (when the level was started).
        ScreenHandler.poke();


        // Spacings are in scale-1 pixels multiplied by the screen scale. At scale 2 the edge gap
        // is 128, the shadow offset 32 and the pressed offset 16.
        float screenScale = ScreenHandler.getScale();
        int buttonEdgeSpace = (int)(64 * screenScale);
        int dropShadowDistance = (int)(16 * screenScale);
        int pressedOffset = (int)(8 * screenScale);
        float dropShadowAlpha = 0.3f;


        m_dropShadow512x128 = PauseMenuSystem.Instance.g_dropShadow512x128;

        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

        m_buttons = new List<dalberenButton>();

        float buttonHeight = PauseMenuSystem.Instance.g_resumeUnpressedTexture.height;
        buttonHeight *= screenScale;

        // Resume sits on the bottom row at three quarters of the width. With a 1080-high screen,
        // 128-pixel buttons and scale 1, its Y is 1080 - (64 + 64) = 952.
        m_resumeButton = new dalberenButton(PauseMenuSystem.Instance.g_resumeUnpressedTexture, m_dropShadow512x128,
                                          Screen.width*3/4,
                                          (int)(ScreenHandler.getScreenHeight() - (buttonHeight*0.5f + buttonEdgeSpace)),
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_resumeButton);

        // Only resume has m_triggerOnTouch set. All three buttons get a doubled vertical hit
        // scale.
        m_resumeButton.m_triggerOnTouch = true;
        m_resumeButton.m_hitScaleX = 1.1f;
        m_resumeButton.m_hitScaleY = 2f;


        // Restart stacks one row above exit at a quarter of the width. In the same example its Y
        // is 1080 - (192 + 128) = 760, one button height plus one edge gap above the 952 row.
        m_restartButton = new dalberenButton(PauseMenuSystem.Instance.g_restartUnpressedTexture, m_dropShadow512x128,
                                          Screen.width*1/4,
                                          (int)(ScreenHandler.getScreenHeight() - ((buttonHeight*1.5f) + (buttonEdgeSpace*2))),
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_restartButton);
        m_restartButton.m_hitScaleX = 1.1f;
        m_restartButton.m_hitScaleY = 2f;


        m_exitButton = new dalberenButton(PauseMenuSystem.Instance.g_exitUnpressedTexture, m_dropShadow512x128,
                                          Screen.width*1/4,
                                          (int)(ScreenHandler.getScreenHeight() - (buttonHeight*0.5f + buttonEdgeSpace)),
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_exitButton);
        m_exitButton.m_hitScaleX = 1.1f;
        m_exitButton.m_hitScaleY = 2f;


        // SCALE OUR BUTTONS
        m_resumeButton.m_scale = screenScale;
        m_restartButton.m_scale = screenScale;
        m_exitButton.m_scale = screenScale;
    }

    public override void Enter()
    {
        foreach (dalberenButton button in m_buttons)
        {
            if(button!=null) button.Start();
        }

        m_returnMenu = null;
        m_active = true;
    }

    public override BaseMenu Update(float timeDelta)
    {
        BaseMenu nextMenu = this;
        if(m_active)
        {
            bool requestExit = false;
            bool breakout = false;

            bool pauseKeyDown = false;
            bool rKeyDown = false;
            bool bkeyDown = false;
            // PC //
            pauseKeyDown |= Input.GetKeyDown(KeyCode.P);
            // The named buttons Pause, Proceed, Restart and Back must be defined in Unity's Input
            // Manager, because GetButtonDown throws for unknown names.
            pauseKeyDown |= Input.GetButtonDown("Pause");
            pauseKeyDown |= Input.GetButtonDown("Proceed");

            rKeyDown |= Input.GetKeyDown(KeyCode.R);
            rKeyDown |= Input.GetButtonDown("Restart");

            bkeyDown |= Input.GetButtonDown("Back");
            bkeyDown |= Input.GetKeyDown(KeyCode.Escape);
            bkeyDown |= Input.GetKeyDown(KeyCode.Backspace);

            // Shortcuts are checked in the order restart, back, resume, so only one acts per
            // frame, and breakout skips the button loop.
            if(rKeyDown)
            {
                m_gameMonitorScript.notifyRestart();
                breakout = true;
                requestExit = true;
            }
            else
                // Backing out
                if ((bkeyDown))
            {
                m_gameMonitorScript.notifyExit();
                breakout = true;
                requestExit = true;
            }
            else
            if ( (pauseKeyDown) )
            {
                // Only the resume paths set m_returnMenu, to the in-game pause menu. After restart
                // or exit it stays null from Enter, so null is returned once the buttons finish.
                m_returnMenu = PauseMenuSystem.Instance.getPauseMenu();
                m_gameMonitorScript.notifyUnpause();
                breakout = true;
                requestExit = true;
            }

            if(!breakout)
            {
                // The first button in list order whose Update returns true decides the action, and
                // any such press requests the exit.
                foreach (dalberenButton b in m_buttons)
                {
                    if(b!=null) if (b.Update(timeDelta))
                    {
                        if (b == m_resumeButton)
                        {
                            m_returnMenu = PauseMenuSystem.Instance.getPauseMenu();
                            m_gameMonitorScript.notifyUnpause();
                        }

                        if (b == m_restartButton)
                        {
                            m_gameMonitorScript.notifyRestart();
                        }

                        if (b == m_exitButton)
                        {
                            m_gameMonitorScript.notifyExit();
                        }

                        requestExit = true;
                        break;
                    }
                }
            }

            if(requestExit)
            {
                foreach (dalberenButton button in m_buttons)
                {
                    if(button!=null) button.RequestExit();
                }

                m_active = false;
            }
        }
        else
        {
            foreach (dalberenButton button in m_buttons)
            {
                if(button!=null) button.Update(timeDelta);
            }

            // Entry 0 is the resume button; its state stands for the whole set when deciding that
            // the exit has finished.
            if (m_buttons[0].isInactive())
            {
                nextMenu = m_returnMenu;
            }
        }

        return nextMenu;
    }

    public override void Draw()
    {
        // BUTTONS
        foreach (dalberenButton button in m_buttons)
        {
            if(button!=null) button.OnGUI();
        }
    }
}
