/*
 * Runs the in-game overlay: a pause button in the top-left corner, a restart button beside it, and
 * keyboard and controller shortcuts. Initialise builds both buttons from PauseMenuSystem.Instance
 * textures and finds GameMonitor, and it must run before Enter. Pausing by button or shortcut
 * notifies GameMonitorScript and asks the buttons to exit. Once the pause button reports
 * isInactive, control passes to PauseMenuSystem's main menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMenu : BaseMenu
{
    Texture m_pauseUnpressedTexture;
    Texture m_pausePressedTexture;
    Texture m_dropShadow512x128;
    Texture m_dropShadow128x128;

    dalberenButton m_pauseButton;
    dalberenButton m_restartButton;
    List<dalberenButton> m_buttons;

    bool m_active = false;
    BaseMenu m_returnMenu = null;

    GameMonitorScript m_gameMonitorScript;

    public override void Initialise()
    {
        // Mark when spawned (when the level was started).
        ScreenHandler.poke();

        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

        m_pauseUnpressedTexture = PauseMenuSystem.Instance.g_pauseUnpressedTexture;
        m_dropShadow512x128 = PauseMenuSystem.Instance.g_dropShadow512x128;
        m_dropShadow128x128 = PauseMenuSystem.Instance.g_dropShadow128x128;
        
        m_buttons = new List<dalberenButton>();

        float screenScale = ScreenHandler.getScale();
        // The edge gap here is 10 scaled pixels, smaller than the 64 used by the other menus,
        // which keeps the overlay close to the corner.
        int buttonEdgeSpace = (int)(10 * screenScale);
        int dropShadowDistance = (int)(16 * screenScale);
        int pressedOffset = (int)(8 * screenScale);
        float dropShadowAlpha = 0.3f;

        int pauseWidth = (int)((float)m_pauseUnpressedTexture.width * screenScale);
        int pauseHeight = (int)((float)m_pauseUnpressedTexture.height * screenScale);

        // Pause is offset by half its scaled size plus the gap. At scale 1 with a 128-pixel square
        // texture, it is placed at 74, 74.
        int pauseX = pauseWidth / 2 + buttonEdgeSpace;
        int pauseY = pauseHeight / 2 + buttonEdgeSpace;
        m_pauseButton = new dalberenButton(m_pauseUnpressedTexture, m_dropShadow128x128, pauseX, pauseY, dropShadowDistance,
                                            dropShadowAlpha, pressedOffset);

        m_buttons.Add(m_pauseButton);
        m_pauseButton.m_scale = screenScale;
        m_pauseButton.m_hitScaleX = 1.1f;
        m_pauseButton.m_hitScaleY = 2f;

        int restartWidth = (int)((float)PauseMenuSystem.Instance.g_restartUnpressedTexture.width * screenScale);
        int restartHeight = (int)((float)PauseMenuSystem.Instance.g_restartUnpressedTexture.height * screenScale);

        // Restart goes right of pause with the gap repeated. With a 512-wide restart texture, X =
        // 20 + 128 + 256 = 404, so its left side at 148 is 10 pixels past the pause button's right
        // side at 138.
        int restartX = 2 * buttonEdgeSpace + pauseWidth + restartWidth / 2;
        int restartY = restartHeight / 2 + buttonEdgeSpace;

        m_restartButton = new dalberenButton(PauseMenuSystem.Instance.g_restartUnpressedTexture, m_dropShadow512x128, restartX, restartY, dropShadowDistance,
                                          dropShadowAlpha, pressedOffset);

        m_buttons.Add(m_restartButton);
        m_restartButton.m_scale = screenScale;
        m_restartButton.m_hitScaleX = 1.1f;
        m_restartButton.m_hitScaleY = 2f;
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
            pauseKeyDown |= Input.GetButtonDown("Pause");

            rKeyDown |= Input.GetKeyDown(KeyCode.R);
            rKeyDown |= Input.GetButtonDown("Restart");

            bkeyDown |= Input.GetButtonDown("Back");
            bkeyDown |= Input.GetKeyDown(KeyCode.Escape);
            bkeyDown |= Input.GetKeyDown(KeyCode.Backspace);

            // Shortcut priority is restart, then back, then pause. Any of them skips the button
            // loop and requests the exit.
            if (rKeyDown)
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
                // Both pause paths set m_returnMenu to PauseMenuSystem's main menu, which Update
                // returns after the exit finishes. Restart and back leave it null from Enter.
                m_returnMenu = PauseMenuSystem.Instance.getMainMenu();
                m_gameMonitorScript.notifyPause();
                breakout = true;
                requestExit = true;
            }

            if (!breakout)
            {
                foreach (dalberenButton b in m_buttons)
                {
                    if (b!=null) if (b.Update(timeDelta))
                    {
                        if (b==m_pauseButton)
                        {
                            m_returnMenu = PauseMenuSystem.Instance.getMainMenu();
                            m_gameMonitorScript.notifyPause();
                            requestExit = true;
                        }

                        // The restart button only notifies the monitor. requestExit stays false,
                        // so the menu remains active and the buttons are not told to exit.
                        if (b == m_restartButton)
                        {
                            m_gameMonitorScript.notifyRestart();
                        }

                        break;
                    }
                }
            }

            if (requestExit)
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

            // Entry 0 is the pause button; its isInactive state stands for both buttons when
            // deciding the handoff.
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
