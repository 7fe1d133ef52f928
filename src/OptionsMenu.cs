/*
 * Builds and runs the options screen: a music on/off toggle, stats, credits and reset buttons, and
 * a back button, all laid out from the screen size and scale that ScreenHandler reports.
 * Initialise must run before Enter, because it creates the buttons and copies the shared textures
 * from MainMenuSystem.Instance; Enter then starts the buttons each time the screen is shown.
 * Update works in two phases set by m_active. While active, it reacts to the first button whose
 * Update returns true. Once an exit is requested, it keeps updating the buttons until the first
 * list entry reports isInactive. Draw renders the top bar, labels and buttons with Unity's
 * immediate-mode GUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionsMenu : BaseMenu
{
    /// <summary>
    /// These textures are not loaded here. They are references read from MainMenuSystem.Instance in
    /// Initialise.
    /// </summary>
    Texture m_unpressedBackTexture;
    Texture m_unpressedResetTexture;
    Texture m_unpressedMusicOnTexture;
    Texture m_unpressedMusicOffTexture;
    Texture m_unpressedCreditsTexture;
    Texture m_unpressedStatsTexture;
    Texture m_dropShadow512x128;
    Texture m_dropShadow256x128;
    Texture m_blankTexture;

    dalberenButton m_resetButton;
    dalberenButton m_backButton;
    dalberenButton m_creditsButton;
    dalberenButton m_statsButton;
    /// <summary>
    /// The on and off buttons are placed at the same position. Enter keeps only one of them, chosen
    /// from SuperCore's music state, and each press swaps them with Kill and Spawn.
    /// </summary>
    dalberenButton m_musicOnButton;
    dalberenButton m_musicOffButton;
    dalberenButton m_unlockChoppersButton;
    /// <summary>
    /// Update and Draw iterate only this list. Order matters: Update handles only the first pressed
    /// entry per frame, and the exit phase watches entry 0, the music-on button.
    /// </summary>
    List<dalberenButton> m_buttons;

    /// <summary>
    /// True while the menu accepts presses. It becomes false after an exit request; from then on
    /// the buttons are only updated until entry 0 reports isInactive.
    /// </summary>
    bool m_active = false;
    BaseMenu m_returnMenu = null;

    /// <summary>
    /// The scale from ScreenHandler is kept for Draw, which uses it to size the gap between the
    /// MUSIC label and the screen centre.
    /// </summary>
    float m_scale = 1f;
    int m_scaledButtonHeight=1;
    int m_scaledSmallButtonWidth=1;

    Font m_bigText;
    Font m_smallText;

    public override void Initialise()
    {
        ScreenHandler.poke();
        m_scale = ScreenHandler.getScale();

        // Each screen type gets a font pair where the big font is twice the small one: 40/20 on
        // small screens, 80/40 on large ones, and 60/30 for any other type.
        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
        {
            m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
            m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
        }
        else
            if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
            {
                m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
                m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
            }
            else
            {
                m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
                m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
            }

        // These reads need MainMenuSystem.Instance to exist with its textures assigned. The back
        // and music-on textures are also measured below, so they must not be null.
        m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
        m_unpressedResetTexture = MainMenuSystem.Instance.g_unpressedResetTexture;
        m_unpressedMusicOnTexture = MainMenuSystem.Instance.g_unpressedOnTexture;
        m_unpressedMusicOffTexture = MainMenuSystem.Instance.g_unpressedOffTexture;
        m_unpressedCreditsTexture = MainMenuSystem.Instance.g_unpressedCreditsTexture;
        m_unpressedStatsTexture = MainMenuSystem.Instance.g_unpressedStatsTexture;
        m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
        m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
        m_blankTexture = MainMenuSystem.Instance.g_blankTexture;

        m_buttons = new List<dalberenButton>();

        float screenScale = ScreenHandler.getScale();
        // Spacings are authored in scale-1 pixels, multiplied by the screen scale and truncated to
        // int. At scale 1.5 the edge gap is 96, the shadow offset 24 and the pressed offset 12.
        int buttonEdgeSpace = (int)(64 * screenScale);
        int dropShadowDistance = (int)(16 * screenScale);
        int pressedOffset = (int)(8 * screenScale);
        float dropShadowAlpha = 0.3f;


        // The back texture's height sets the back button's gap from the bottom. The music-on
        // texture's width offsets both music buttons from the centre.
        m_scaledButtonHeight = (int)((float)m_unpressedBackTexture.height * screenScale);
        m_scaledSmallButtonWidth = (int)((float)m_unpressedMusicOnTexture.width * screenScale);

        // X puts the toggle right of centre: on a 1000-wide screen with a scaled width of 200 and
        // an edge gap of 64, it is 500 + 100 + 32 = 632. Y at a fifth of the height is the row
        // where Draw centres the MUSIC label.
        m_musicOnButton = new dalberenButton(m_unpressedMusicOnTexture, m_dropShadow256x128,
                                           ScreenHandler.getScreenWidth()/2 + m_scaledSmallButtonWidth/2 + buttonEdgeSpace/2, 
                                          ScreenHandler.getScreenHeight()*2/10, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_musicOnButton);
        m_musicOnButton.m_scale = screenScale;
        m_musicOnButton.m_hitScaleX = 1.1f;
        m_musicOnButton.m_hitScaleY = 1.1f;

        m_musicOffButton = new dalberenButton(m_unpressedMusicOffTexture, m_dropShadow256x128,
                                          ScreenHandler.getScreenWidth() / 2 + m_scaledSmallButtonWidth / 2 + buttonEdgeSpace / 2,
                                          ScreenHandler.getScreenHeight()*2/10, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_musicOffButton);
        m_musicOffButton.m_scale = screenScale;
        m_musicOffButton.m_hitScaleX = 1.1f;
        m_musicOffButton.m_hitScaleY = 1.1f;

        m_musicOnButton.m_multiPress = true; // This is a toggle
        m_musicOffButton.m_multiPress = true; // This is a toggle


        // The stats, credits and reset buttons share the horizontal centre and are stacked at 35%,
        // 50% and 70% of the screen height.
        m_statsButton = new dalberenButton(m_unpressedStatsTexture, m_dropShadow512x128,
                                          ScreenHandler.getScreenWidth() / 2,
                                          ScreenHandler.getScreenHeight() * 35/100,
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);

        m_buttons.Add(m_statsButton);
        m_statsButton.m_scale = screenScale;
        m_statsButton.m_hitScaleX = 1.1f;
        m_statsButton.m_hitScaleY = 1.1f;

        m_creditsButton = new dalberenButton(m_unpressedCreditsTexture, m_dropShadow512x128,
                                          ScreenHandler.getScreenWidth() / 2,
                                          ScreenHandler.getScreenHeight() * 50/100,
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);

        m_buttons.Add(m_creditsButton);
        m_creditsButton.m_scale = screenScale;
        m_creditsButton.m_hitScaleX = 1.1f;
        m_creditsButton.m_hitScaleY = 1.1f;

        m_resetButton = new dalberenButton(m_unpressedResetTexture, m_dropShadow512x128,
                                          ScreenHandler.getScreenWidth() / 2,
                                          ScreenHandler.getScreenHeight() * 70/100,
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);

        m_buttons.Add(m_resetButton);
        m_resetButton.m_scale = screenScale;
        m_resetButton.m_hitScaleX = 1.1f;
        m_resetButton.m_hitScaleY = 1.1f;

        // Y leaves half the scaled button height plus the edge gap below the back button. On a
        // 1080-high screen with a 128-pixel texture at scale 1, that is 1080 - (64 + 64) = 952.
        m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128,
                                          ScreenHandler.getScreenWidth() / 2,
                                          ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + buttonEdgeSpace),
                                          dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_backButton);
        m_backButton.m_scale = screenScale;
        m_backButton.m_hitScaleX = 1.1f;
        m_backButton.m_hitScaleY = 1.1f;


        // HIDDEN BUTTON
        m_unlockChoppersButton = new dalberenButton(m_unpressedMusicOnTexture, m_dropShadow256x128,
                                   ScreenHandler.getScreenWidth() * 85/100,
                                  ScreenHandler.getScreenHeight() * 30/100, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_unlockChoppersButton.m_scale = screenScale;
        m_unlockChoppersButton.m_hitScaleX = 1.1f;
        m_unlockChoppersButton.m_hitScaleY = 1.1f;
        m_unlockChoppersButton.m_multiPress = true; // This is a toggle
    }

    /// <summary>
    /// Shows only the music button that matches the current state by killing the other. It then
    /// starts every listed button and reopens the menu for input.
    /// </summary>
    public override void Enter()
    {
        base.Enter();
         
        // When music is on, the on button stays, so pressing it turns music off; when music is
        // off, the reverse holds.
        if(SuperCore.instance().isMusicOn())
        {
            //Spawn On, Kill Off
            m_musicOffButton.Kill();
        }
        else
        {
            m_musicOnButton.Kill();
        }
        



        foreach (dalberenButton button in m_buttons)
        {
            if(button!=null) button.Start();
        }

        // Clearing the return menu and reactivating here lets the same instance be entered again
        // after an earlier exit.
        m_returnMenu = null;
        m_active = true;
    }

    /// <summary>
    /// Returns this menu to stay on the options screen, or another menu taken from MainMenuSystem
    /// or from m_returnMenu to hand over to.
    /// </summary>
    public override BaseMenu Update(float timeDelta)
    {
        base.Update(timeDelta);

        BaseMenu nextMenu = this;
        if(m_active)
        {
            bool requestExit = false;
            bool breakout = false;

            if(!breakout)
            {
                // Only the first button in list order whose Update returns true is handled each
                // frame. The break at the end also skips updating the buttons after it for that
                // frame.
                foreach (dalberenButton b in m_buttons)
                {
                    if(b!=null)
                    if (b.Update(timeDelta))
                    {
                        // Back, stats and reset return their target menu in the same frame they
                        // are pressed, while also requesting the buttons' exit.
                        if (b==m_backButton)
                        {
                            requestExit = true;
                            nextMenu = MainMenuSystem.Instance.getMainMenu();
                        }

                        // The toggles swap which button is shown, record the new state through
                        // SuperCore and stop or start the title music, all without leaving the
                        // menu.
                        if (b == m_musicOnButton)
                        {
                            m_musicOnButton.Kill();
                            m_musicOffButton.Spawn();
                            SuperCore.instance().TurnMusicOff();
                            TitleMusicScript.instance.StopMusic();
                        }

                        if (b == m_musicOffButton)
                        {
                            m_musicOffButton.Kill();
                            m_musicOnButton.Spawn();
                            SuperCore.instance().TurnMusicOn();
                            TitleMusicScript.instance.StartMusic();

                        }

                        // Credits requests the exit and calls SuperCore.notifyRequireOptionsMenu
                        // before Application.LoadLevel switches to CreditsScene. nextMenu stays as
                        // this menu.
                        if (b == m_creditsButton)
                        {
                            requestExit = true;

                            SuperCore.instance().notifyRequireOptionsMenu();
                            Application.LoadLevel("CreditsScene");
                        }
                        if (b == m_statsButton)
                        {
                            requestExit = true;
                            nextMenu = MainMenuSystem.Instance.getStatsMenu();
                        }

                        if (b == m_resetButton)
                        {
                            requestExit = true;
                            nextMenu = MainMenuSystem.Instance.getResetMenu();
                        }

                        if (b == m_unlockChoppersButton)
                        {
                            SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.UFO);
                            SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.Attack);
                            SuperCore.instance().UnlockChopper(ChopperHandler.ChopperType.SuperPro);

                            SuperCore.instance().notifyRequireOptionsMenu();
                            Application.LoadLevel("GameCompleteScene");
                        }

                        break;
                    }
                }
            }

            // Every button is told to exit at once and m_active drops, so later frames run the
            // else branch instead of reading presses.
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
            // Buttons keep updating so their exit can finish. Entry 0 stands for all of them: once
            // it reports isInactive, m_returnMenu is returned, which Enter set to null.
            foreach (dalberenButton button in m_buttons)
            {
                if(button!=null) button.Update(timeDelta);
            }

            if (m_buttons[0].isInactive())
            {
                nextMenu = m_returnMenu;
            }
        }

        return nextMenu;
    }

    /// <summary>
    /// Draws in order: the translucent top bar, the OPTIONS title, the MUSIC label, the version
    /// text and finally the buttons, so the buttons appear over the labels.
    /// </summary>
    public override void Draw()
    {
        GUIStyle nameStyle;
        // GetStyle hands back the skin's own Label style. Font and alignment changes therefore
        // persist on the skin, and each label below sets them again before drawing.
        nameStyle = GUI.skin.GetStyle ("Label");
		nameStyle.alignment = TextAnchor.MiddleCenter;
		nameStyle.font = m_bigText;

        int musicOffsetWidth = (int)(32 * m_scale);

        // squareSize, a fifth of the screen height, becomes the MUSIC label's height. On a
        // 1000-pixel screen the label spans y 100 to 300, centred on the music row at 200.
        float squareSize = UnityEngine.Screen.height * 0.20f;
        float topBarHeight = ScreenHandler.getScreenHeight() * 0.12f;


        // TOP BAR
        GUI.color = new Color(1f, 1f, 1f, m_baseAlpha * 0.3f);
        // The blank texture, stretched to full width at 30% of the menu alpha, gives a translucent
        // band over the top 12% of the screen.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, topBarHeight), m_blankTexture, ScaleMode.StretchToFill, true, 0);


        // TITLE
        GUI.color = new Color(1f, 1f, 1f, m_baseAlpha);
        nameStyle.font = m_bigText;
        nameStyle.alignment = TextAnchor.MiddleLeft;

        // The title is inset from the left by a quarter of the bar height and centred vertically
        // in the bar.
        float fabulousAmmountOffset = topBarHeight * 0.25f;

        GUI.Label(new Rect(fabulousAmmountOffset, 0, (float)ScreenHandler.getScreenWidth(), topBarHeight), "OPTIONS");

        nameStyle.font = m_bigText;

        nameStyle.alignment = TextAnchor.MiddleRight;
        // The rect is as wide as the measured text, so with MiddleRight alignment the word ends
        // musicOffsetWidth left of the screen centre, facing the music buttons on the right.
        Vector2 size = nameStyle.CalcSize(new GUIContent("MUSIC"));

        // MUSIC TEXT
        GUI.Label(new Rect(
            ScreenHandler.getScreenWidth() * 0.5f-size.x-musicOffsetWidth,
            ScreenHandler.getScreenHeight()*0.2f-squareSize/2,
            size.x,
            squareSize),
            "MUSIC");

        // The lower alpha dims the version text relative to the title.
        GUI.color = new Color(1f, 1f, 1f, m_baseAlpha*0.6f);

        nameStyle.font = m_smallText;
        nameStyle.alignment = TextAnchor.LowerRight;

        // A rect covering 99% of the screen from the top-left, with LowerRight alignment, puts the
        // version string near the bottom-right corner with a 1% margin.
        GUI.Label(new Rect(0, 0, ScreenHandler.getScreenWidth()*0.99f, ScreenHandler.getScreenHeight()*0.99f), "v1.0");



        // BUTTONS
        foreach (dalberenButton button in m_buttons)
        {
            if(button!=null) button.OnGUI();
        }
    }
}
