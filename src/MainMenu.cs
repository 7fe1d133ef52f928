/*
 * Runs the main menu screen as one BaseMenu stage driven by MainMenuSystem. Initialise must run
 * first: it copies shared textures from the MainMenuSystem singleton, picks fonts for the screen
 * size and builds the buttons, stacking four of them vertically in the left quarter and placing
 * one more near the top right. Update takes keyboard, pad and button presses, asks every button to
 * exit, and keeps returning itself until the first button reports inactive; only then does it hand
 * back the menu chosen at exit. Draw runs on each repaint and shows progress text and three star
 * icons from SuperCore's counts.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------------------------------------------

public class MainMenu : BaseMenu
{
    /// <summary>
    /// These textures are copied from MainMenuSystem in Initialise. They stay null until then, and
    /// both Initialise and Draw read their sizes.
    /// </summary>
    private Texture m_unpressedPlayTexture;
    private Texture m_unpressedHowToPlayTexture;
    private Texture m_unpressedOptionsTexture;

    private Texture m_unpressedBackTexture;

    private Texture m_dropShadow512x128;
    private Texture m_dropShadow512x256;
    private dalberenButton m_playButton;
    private dalberenButton m_howToPlayButton;
    private dalberenButton m_shopButton;
    private dalberenButton m_optionsButton;
    private dalberenButton m_backButton;
    private dalberenButton m_gameCentreButton;

    private Texture m_starTexture;
    private Texture m_starMissingTexture;

    /// <summary>
    /// Holds every button in the order it was created. Enter, Update and Draw all loop over it.
    /// Update checks index 0, the play button, to tell when the exit animation has finished, so the
    /// play button must stay first.
    /// </summary>
    private List<dalberenButton> m_buttons;
    /// <summary>
    /// True while the menu accepts input. It is cleared once an exit is requested, after which
    /// Update only animates the buttons out.
    /// </summary>
    private bool m_active;
    /// <summary>
    /// Menu picked at the moment of exit. Update returns it only once the buttons have finished
    /// exiting.
    /// </summary>
    private BaseMenu m_returnMenu;

    private Font m_bigText;
    private Font m_smallText;

    /// <summary>
    /// Resolution scale from ScreenHandler, applied to every texture size, gap and offset. It stays
    /// 1 until Initialise runs.
    /// </summary>
    private float m_scale = 1.0f;

    //----------------------------------------------------------------------------------------------
    // Constructor

    public MainMenu() : base()
    {
    }

    //----------------------------------------------------------------------------------------------
    // Functions

    public override void Initialise()
    {
        // Get the screen handler to update it's values

        ScreenHandler.poke();

        // Load the textures from the manager scene
        MainMenuSystem mms = MainMenuSystem.Instance;
        m_unpressedPlayTexture = mms.g_unpressedPlayTexture;
        m_unpressedHowToPlayTexture = mms.g_unpressedHowToPlayTexture;
        m_unpressedOptionsTexture = mms.g_unpressedOptionsTexture;
        m_unpressedBackTexture = mms.g_unpressedBackTexture;
        m_starTexture = mms.g_starTexture;
        m_starMissingTexture = mms.g_starMissingTexture;
        m_dropShadow512x128 = mms.g_dropShadow512x128;
        m_dropShadow512x256 = mms.g_dropShadow512x256;

        m_buttons = new List<dalberenButton>();

        ScreenHandler.poke();
        m_scale = ScreenHandler.getScale();

        // Each font pair has a big face twice the size of the small one. Small screens use 40/20,
        // large screens 80/40, and any other type falls back to 60/30.
        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
        {
            m_bigText = Resources.Load("Fonts/Asap40/Asap40") as Font;
            m_smallText = Resources.Load("Fonts/Asap20/Asap20") as Font;
        }
        else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
        {
            m_bigText = Resources.Load("Fonts/Asap80/Asap80") as Font;
            m_smallText = Resources.Load("Fonts/Asap40/Asap40") as Font;
        }
        else
        {
            m_bigText = Resources.Load("Fonts/Asap60/Asap60") as Font;
            m_smallText = Resources.Load("Fonts/Asap30/Asap30") as Font;
        }

        // Calculate the gap we need between each graphic
        // The graphics are scaled to the current resolution
        // Calculate the total height of the graphics at the current scale (in pixels)

        float minGap = 64.0f * m_scale;

        int dropShadowDistance = (int) ((16.0f) * m_scale);
        int pressedOffset = (int) ((8.0f) * m_scale);

        float dropShadowAlpha = 0.3f;

        // Combined scaled height of the four stacked buttons, not counting any spacing.
        float height = (m_unpressedPlayTexture.height + m_unpressedHowToPlayTexture.height + m_unpressedOptionsTexture.height + m_unpressedBackTexture.height) * m_scale;
        float totalHeight = height + minGap * 2.0f;
        float gap = totalHeight - (m_unpressedPlayTexture.height * m_scale);
        float surplusScreenHeight = ScreenHandler.getScreenHeight() - totalHeight;
        float extraGap = surplusScreenHeight / 4.0f;
        // Keeps the spacing between buttons within ±64 scaled pixels. On short screens a negative
        // value pulls the buttons closer together, and on tall screens the stack does not spread
        // further apart.
        extraGap = Mathf.Clamp(extraGap, -64.0f * m_scale, 64.0f * m_scale);
        // Worked example at scale 1, with four 128 px textures on a 768 px screen: height 512,
        // totalHeight 640, gap 512, surplus 128, extraGap 32 (inside the clamp), totalScreenUsed
        // 640.
        float totalScreenUsed = gap + (extraGap * 4.0f);

        // Calculate the play button position relative to the top of the screen
        // This is the 50% point
        // From here subtract HALF the height used by all the buttons
        // Then add HALF the height of the play graphic

        float posY = Screen.height / 2;
        // Screen.height / 2 is integer division done before the float conversion. In the example,
        // 384 - 320 = 64, and adding half the play height puts the play button's centre at 128.
        posY -= totalScreenUsed * 0.5f;
        posY += (m_unpressedPlayTexture.height * 0.5f * m_scale);

        // All four stacked buttons share an x of a quarter of the screen width and the same shadow
        // distance, shadow alpha and press offset. posY is truncated to int.
        m_playButton = new dalberenButton(m_unpressedPlayTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() / 4, (int) posY, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_playButton);
        m_playButton.m_scale = m_scale;
        // Hit-area factors: 1.1 across and 1.5 down for the 512x128-shadowed buttons.
        m_playButton.m_hitScaleX = 1.1f;
        m_playButton.m_hitScaleY = 1.5f;

        // Each step moves from one button centre to the next: half the current height, then the
        // extra gap, then half the next height. In the example that is 128 + 64 + 32 + 64 = 288.
        posY += (m_unpressedPlayTexture.height * 0.5f * m_scale);
        posY += extraGap;
        posY += (m_unpressedHowToPlayTexture.height * 0.5f * m_scale);

        // How-to-play uses the taller 512x256 shadow and a smaller vertical hit factor (1.25) than
        // the other buttons.
        m_howToPlayButton = new dalberenButton(m_unpressedHowToPlayTexture, m_dropShadow512x256, ScreenHandler.getScreenWidth() / 4, (int) posY, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_howToPlayButton);
        m_howToPlayButton.m_scale = m_scale;
        m_howToPlayButton.m_hitScaleX = 1.1f;
        m_howToPlayButton.m_hitScaleY = 1.25f;

        posY += (m_unpressedHowToPlayTexture.height * 0.5f * m_scale);
        posY += extraGap;
        posY += (m_unpressedOptionsTexture.height * 0.5f * m_scale);

        m_optionsButton = new dalberenButton(m_unpressedOptionsTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() / 4, (int) posY, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_optionsButton);
        m_optionsButton.m_scale = m_scale;
        m_optionsButton.m_hitScaleX = 1.1f;
        m_optionsButton.m_hitScaleY = 1.5f;

        posY += (m_unpressedOptionsTexture.height * 0.5f * m_scale);
        posY += extraGap;
        posY += (m_unpressedBackTexture.height * 0.5f * m_scale);

        m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() / 4, (int) posY, dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_backButton);
        m_backButton.m_scale = m_scale;
        m_backButton.m_hitScaleX = 1.1f;
        m_backButton.m_hitScaleY = 1.5f;

        // Placed by raw Screen size, 90% across and 25% down, rather than by the stacked layout.
        // It is drawn at 80% of the menu scale.
        m_gameCentreButton = new dalberenButton(MainMenuSystem.Instance.g_unpressedGameCenterTexture, MainMenuSystem.Instance.g_gameCenterShadowTexture, (int) (Screen.width*0.9f), (int) ((Screen.height*0.25f)), dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_gameCentreButton);
        m_gameCentreButton.m_scale = m_scale*0.8f;
        m_gameCentreButton.m_hitScaleX = 1.1f;
        m_gameCentreButton.m_hitScaleY = 1.5f;
        m_gameCentreButton.m_multiPress = true;
        // Kill is called straight after setup. The button stays in m_buttons, so Enter still calls
        // Start on it and Update and Draw still visit it.
        m_gameCentreButton.Kill();
    }

    //----------------------------------------------------------------------------------------------

    public override void Enter()
    {
        // Restarts every button each time the menu is entered, so re-entering after an exit brings
        // them back. Null entries are skipped.
        foreach (dalberenButton button in m_buttons)
        {
            if (button != null)
            {
                button.Start();
            }
        }
        // Clears any menu left over from a previous exit and reopens the menu to input.
        m_returnMenu = null;
        m_active = true;
    }

    //----------------------------------------------------------------------------------------------

    public override BaseMenu Update(float timeDelta)
    {
        // Returning this keeps the menu current. MainMenuSystem switches menus only when a
        // different menu comes back.
        BaseMenu nextMenu = this;

        if (m_active)
        {
            bool requestExit = false;
            bool skip = false;

            bool proceed = false;
            bool back = false;

            // Any of these keys, or the Proceed input button, acts like pressing play and leads to
            // the difficulty select menu.
            proceed |= Input.GetKeyDown(KeyCode.A);
            proceed |= Input.GetKeyDown(KeyCode.Z);
            proceed |= Input.GetKeyDown(KeyCode.X);
            proceed |= Input.GetKeyDown(KeyCode.C);
            proceed |= Input.GetKeyDown(KeyCode.V);
            proceed |= Input.GetKeyDown(KeyCode.B);
            proceed |= Input.GetKeyDown(KeyCode.N);
            proceed |= Input.GetKeyDown(KeyCode.M);
            proceed |= Input.GetKeyDown(KeyCode.Space);
            proceed |= Input.GetKeyDown(KeyCode.Return);
            proceed |= Input.GetKeyDown(KeyCode.D);
            proceed |= Input.GetButtonDown("Proceed");

            // Back input reverses to the title scene.
            back |= Input.GetButtonDown("Back");
            back |= Input.GetKeyDown(KeyCode.Escape);
            back |= Input.GetKeyDown(KeyCode.Backspace);

            // Keyboard and pad input take priority over on-screen buttons. Proceed is checked
            // before back, and skip stops the button loop for this frame.
            if (proceed)
            {
                nextMenu = MainMenuSystem.Instance.getDifficultySelectMenu();
                requestExit = true;
                skip = true;
            }
            else if (back)
            {
                // Resets SuperCore's first-entry state and then loads the title scene. nextMenu
                // stays this, so m_returnMenu becomes this menu.
                SuperCore.instance().resetFirstEntry();
                Application.LoadLevel("TitleScreen");
                requestExit = true;
                skip = true;
            }

            if (!skip)
            {
                foreach (dalberenButton button in m_buttons)
                {
                    // Only the first button whose Update reports true is acted on. The break stops
                    // later buttons in the list from being updated this frame.
                    if (button != null && button.Update(timeDelta))
                    {
                        if (button == m_playButton)
                        {
                            requestExit = true;
                            nextMenu = MainMenuSystem.Instance.getDifficultySelectMenu();
                        }

                        if (button == m_howToPlayButton)
                        {
                            requestExit = true;
                            Application.LoadLevel("HowToPlayScene");
                        }

                        if (button == m_shopButton)
                        {
                            requestExit = true;
                            nextMenu = MainMenuSystem.Instance.getShopMenu();
                        }

                        if (button == m_optionsButton)
                        {
                            requestExit = true;
                            nextMenu = MainMenuSystem.Instance.getOptionsMenu();
                        }

                        if (button == m_backButton)
                        {
                            // Unlike the other buttons, this one loads the title scene directly
                            // and does not set requestExit, so the menu stays active.
                            SuperCore.instance().resetFirstEntry();
                            Application.LoadLevel("TitleScreen");
                        }
                        break;
                    }
                }
            }

            // Every button is told to exit. The chosen menu is held in m_returnMenu while this
            // menu keeps returning itself, so the exit animation can play.
            if (requestExit)
            {
                foreach (dalberenButton button in m_buttons)
                {
                    if (button != null)
                    {
                        button.RequestExit();
                    }
                }
                m_returnMenu = nextMenu;
                nextMenu = this;
                m_active = false;
            }
        }
        else
        {
            // While inactive, buttons keep updating so their exit animation progresses. Presses
            // are not handled here.
            foreach (dalberenButton button in m_buttons)
            {
                if (button != null)
                    button.Update(timeDelta);
            }

            // The hand-off waits only for the first button in the list to become inactive; the
            // state of the other buttons is not checked.
            if ((m_buttons[0]).isInactive())
            {
                nextMenu = m_returnMenu;
            }
        }

        return nextMenu;
    }

    //----------------------------------------------------------------------------------------------

    public override void Draw()
    {
        // Stars are drawn at half the menu scale, with padding equal to 10% of a star's width.
        float imageScale = m_scale * 0.5f;
        float starUnitX = m_starTexture.width * imageScale;
        float starUnitXPadding = starUnitX*0.1f;
        float starUnitY = m_starTexture.height * imageScale;

        // The star row is centred at two thirds of the screen width and half its height.
        float centreX = ScreenHandler.getScreenWidth() * 2 / 3;
        float centreY = ScreenHandler.getScreenHeight() * 0.5f;

        // Level completion display

        // Draw statistics
        GUIStyle style = GUI.skin.GetStyle("Label");
        // Changes the skin's shared Label style in place, so the alignment and font changes carry
        // over to any later label that uses it.
        style.alignment = TextAnchor.MiddleCenter;
        style.font = m_bigText;
        // Each label rect spans the full screen width and is centred on 66% of the width, so the
        // centred text sits around that point. Each rect is 20% of the screen height.
        float statWidth = Screen.width*1.0f;
        float statHeight = Screen.height*0.2f;

        string completeString = string.Format("{0} of {1} Complete Stars", SuperCore.instance().getNumberOfCompletedCoreLevels(), SuperCore.instance().getNumberOfCoreLevels());
        string perfectString = string.Format("{0} of {1} Perfect Stars", SuperCore.instance().getNumberOfPerfectCoreLevels(), SuperCore.instance().getNumberOfCoreLevels());
        string fastString = string.Format("{0} of {1} Fast Stars", SuperCore.instance().getNumberOfFastCoreLevels(), SuperCore.instance().getNumberOfCoreLevels());
        // When a count equals the total, the fraction is replaced by "All" wording. With zero core
        // levels and zero completed, the counts are also equal.
        if (SuperCore.instance().getNumberOfCompletedCoreLevels() == SuperCore.instance().getNumberOfCoreLevels())
        {
            completeString = "All Complete Stars Awarded!";
        }
        if (SuperCore.instance().getNumberOfPerfectCoreLevels() == SuperCore.instance().getNumberOfCoreLevels())
        {
            perfectString = "All Perfect Stars Awarded!";
        }
        if (SuperCore.instance().getNumberOfFastCoreLevels() == SuperCore.instance().getNumberOfCoreLevels())
        {
            fastString = "All Fast Stars Awarded!";
        }

        GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, ScreenHandler.getScreenHeight() * 0.12f - statHeight * 0.5f, statWidth, statHeight), "GAME PROGRESS");

        // Best times
        float totalTime = SuperCore.instance().getCoreGameTime();
        float offsetValueY = 0.26f;

        // Vertical positions as fractions of Screen.height: the caption at 0.195, the value at
        // 0.26 and the hint at 0.32.
        float offsetTextY1 = offsetValueY - (0.065f);
        float offsetTextY2 = offsetValueY + (0.06f);

        style.font = m_smallText;
        // GUI.color is global GUI state. Captions are drawn at 60% alpha and values opaque, so
        // each label sets the colour it needs.
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, Screen.height * offsetTextY1 - statHeight * 0.5f, statWidth, statHeight), "Total Time");

        string timeString;

        // Any time above zero counts as set. Zero or a negative value shows placeholder text
        // instead.
        if (totalTime > 0)
        {
            timeString = dalberenUtility.timeToString(totalTime);
            style.font = m_bigText;
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, Screen.height * offsetValueY - statHeight * 0.5f, statWidth, statHeight), timeString);
            style.font = m_smallText;
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
            GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, Screen.height * offsetTextY2 - statHeight * 0.5f, statWidth, statHeight), "Beat Best Times To Improve!");
        }
        else
        {
            style.font = m_bigText;
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.8f);
            GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, Screen.height * offsetValueY - statHeight * 0.5f, statWidth, statHeight), "No Time Set");
            style.font = m_smallText;
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
            GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, Screen.height * offsetTextY2 - statHeight * 0.5f, statWidth, statHeight), "(Complete All Levels)");
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        // The three star-count lines start at 75% of the screen height and are 5% apart.
        float offsetY = ScreenHandler.getScreenHeight() * 0.75f;
        float offsetStep = ScreenHandler.getScreenHeight() * 0.05f;
        style.font = m_smallText;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
        GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, offsetY  - statHeight * 0.5f, statWidth, statHeight), completeString);
        offsetY += offsetStep;
        GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, offsetY - statHeight * 0.5f, statWidth, statHeight), perfectString);
        offsetY += offsetStep;
        GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.66f - statWidth * 0.5f, offsetY - statHeight * 0.5f, statWidth, statHeight), fastString);
        // Reset to opaque so the buttons drawn next are not tinted by the caption alpha.
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        foreach (dalberenButton button in m_buttons)
        {
            if (button != null)
            {
                button.OnGUI();
            }
        }

        bool completeStar = SuperCore.instance().getGameCompleteStar();
        bool perfectStar = SuperCore.instance().getGamePerfectStar();
        bool fastStar = SuperCore.instance().getGameFastStar();
        bool active = completeStar;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    
        Texture texture = null;
        if (active)
        {
            texture = m_starTexture;
        }
        else
        {
            texture = m_starMissingTexture;
        }

        // The three stars sit side by side around centreX with padding gaps. At scale 1 with a 128
        // px star, the unit is 64 and padding 6.4, so the left, middle and right stars start at
        // centreX - 102.4, centreX - 32 and centreX + 38.4.
        float xPos1 = centreX - starUnitX * 0.5f - starUnitXPadding - starUnitX;
        float yPos = centreY - starUnitY * 0.5f;
        Rect rect = new Rect(xPos1, yPos, starUnitX, starUnitY);
        GUI.DrawTexture(rect, texture, UnityEngine.ScaleMode.StretchToFill);

        // Draw undergraphic of level description
        if (active)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            // The label graphic is dimmed to 40% alpha when its star has not been earned, while
            // the star itself switches to the missing texture.
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
        }
        Texture undergraphic = MainMenuSystem.Instance.g_activeCompleteTexture;
        // Label graphics scale with the full menu scale, not the halved star scale. Each is
        // centred under its star's centre and sits 16 scaled pixels below the star.
        float undergraphicSizeX = undergraphic.width * m_scale;
        float undergraphicSizeY = undergraphic.height * m_scale;
        float undergraphicX = centreX - starUnitX - starUnitXPadding - undergraphicSizeX * 0.5f;
        float undergraphicY = centreY + starUnitY * 0.5f + (16.0f * m_scale);

        GUI.DrawTexture(new Rect(undergraphicX, undergraphicY, undergraphicSizeX, undergraphicSizeY), undergraphic, UnityEngine.ScaleMode.StretchToFill);

        // Second star icon
        active = perfectStar;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        texture = null;
        if (active)
        {
            texture = m_starTexture;
        }
        else
        {
            texture = m_starMissingTexture;
        }

        float xPos2 = centreX  - starUnitX * 0.5f;
        rect = new Rect(xPos2, yPos, starUnitX, starUnitY);
        GUI.DrawTexture(rect, texture, UnityEngine.ScaleMode.StretchToFill);
        
        // Draw undergraphic of level description

        if (active)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
        }
        undergraphic = MainMenuSystem.Instance.g_activePerfectTexture;
        undergraphicSizeX = undergraphic.width * m_scale;
        undergraphicSizeY = undergraphic.height * m_scale;
        // Centred under the middle star, whose centre is centreX.
        undergraphicX = centreX - undergraphicSizeX * 0.5f;
        undergraphicY = centreY + starUnitY * 0.5f + (16.0f * m_scale);
        
        GUI.DrawTexture(new Rect(undergraphicX, undergraphicY, undergraphicSizeX, undergraphicSizeY), undergraphic, UnityEngine.ScaleMode.StretchToFill);

        // Third star icon
        active = fastStar;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        texture = null;
        if (active)
        {
            texture = m_starTexture;
        }
        else
        {
            texture = m_starMissingTexture;
        }

        float xPos3 = centreX + starUnitX * 0.5f  + starUnitXPadding;
        rect = new Rect(xPos3, yPos, starUnitX, starUnitY);
        GUI.DrawTexture(rect, texture, UnityEngine.ScaleMode.StretchToFill);
        
        if (active)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
        }
        undergraphic = MainMenuSystem.Instance.g_activeFastTexture;
        undergraphicSizeX = undergraphic.width * m_scale;
        undergraphicSizeY = undergraphic.height * m_scale;
        // Centred under the right star, whose centre is centreX + one unit + padding.
        undergraphicX = centreX + starUnitX + starUnitXPadding - undergraphicSizeX * 0.5f;
        undergraphicY = centreY + starUnitY * 0.5f + (16.0f * m_scale);
        
        GUI.DrawTexture(new Rect(undergraphicX, undergraphicY, undergraphicSizeX, undergraphicSizeY), undergraphic, UnityEngine.ScaleMode.StretchToFill);
    }
 }

//--------------------------------------------------------------------------------------------------
