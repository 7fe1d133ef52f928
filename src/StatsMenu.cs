/*
 * Shows a stats screen: a translucent header bar titled "STATS", five label and value rows read
 * from SuperCore, and a back button that leads to the options menu. It follows the same flow as
 * ShopMenu. Initialise loads fonts sized to the screen and builds a back button with a drop
 * shadow. Enter restarts the buttons, and Update picks a destination on a press, then waits for
 * the first button to finish exiting before returning it. The base Enter and Update run first, and
 * Draw fades the screen with the base m_baseAlpha.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatsMenu : BaseMenu {
    Texture m_unpressedBackTexture;
    Texture m_dropShadow512x128;

    dalberenButton m_backButton;
    Texture m_blankTexture;

    List<dalberenButton> m_buttons;
    bool m_active;
    BaseMenu m_returnMenu;
    Font m_bigText;
    Font m_mediumText;

    /// <summary>
    /// Starts at 1 and is overwritten in Initialise with the scaled height of the back texture.
    /// </summary>
    int m_scaledButtonHeight = 1;

    public StatsMenu() {
    }

    public override void Initialise() {
        ScreenHandler.poke();

        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall) {
            m_bigText = (Font) Resources.Load("Fonts/Asap40/Asap40");
            m_mediumText = (Font) Resources.Load("Fonts/Asap30/Asap30");
        } else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge) {
            m_bigText = (Font) Resources.Load("Fonts/Asap80/Asap80");
            m_mediumText = (Font) Resources.Load("Fonts/Asap60/Asap60");
        } else {
            m_bigText = (Font) Resources.Load("Fonts/Asap60/Asap60");
            m_mediumText = (Font) Resources.Load("Fonts/Asap40/Asap40");
        }

        m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
        m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
        m_blankTexture = MainMenuSystem.Instance.g_blankTexture;

        m_buttons = new List<dalberenButton>();

        float scale = ScreenHandler.getScale();

        int spaceTop = (int) (64f * scale);
        // The shadow distance and press offset scale with the screen: at scale 1.5 they become 24
        // and 12 pixels, truncated by the int cast.
        int dropShadowDistance = (int) (16f * scale);
        int pressedOffset = (int) (8f * scale);

        float dropShadowAlpha = 0.3f;

        m_scaledButtonHeight = (int) (m_unpressedBackTexture.height * scale);

        m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + spaceTop), dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_backButton);
        m_backButton.m_scale = scale;
        m_backButton.m_hitScaleX = 1.1f;
        m_backButton.m_hitScaleY = 1.5f;
    }

    public override void Enter() {
        base.Enter();

        foreach (var button in m_buttons) {
            if (button != null)
                button.Start();
        }

        m_returnMenu = null;

        m_active = true;
    }

    public override BaseMenu Update(float timeDelta) {
        base.Update(timeDelta);

        BaseMenu result = this;

        if (m_active) {
            bool selected = false;

            foreach (var button in m_buttons) {
                if (button != null) {
                    if (button.Update(timeDelta)) {
                        if (button == m_backButton) {
                            selected = true;
                            // Unlike the shop, back leads to the options menu.
                            result = MainMenuSystem.Instance.getOptionsMenu();
                        }

                        break;
                    }
                }
            }

            if (selected) {
                foreach (var button in m_buttons) {
                    if (button != null)
                        button.RequestExit();
                }

                m_returnMenu = result;
                result = this;
                m_active = false;
            }
        } else {
            foreach (var button in m_buttons) {
                if (button != null)
                    button.Update(timeDelta);
            }

            // As in ShopMenu, the back button's exit state decides when the hand-over happens.
            if (m_buttons[0].isInactive()) {
                result = m_returnMenu;
            }
        }

        return result;
    }

    public override void Draw() {
        // The skin's shared Label style is changed in place, so its font and alignment carry over
        // to every later GUI.Label call.
        GUIStyle btextStyle = GUI.skin.GetStyle("Label");
        btextStyle.alignment = TextAnchor.MiddleCenter;
        btextStyle.font = m_bigText;

        // The header is 12% of the screen height, about 129.6 pixels on a 1080-pixel screen, and
        // the title is inset a quarter of that from the left.
        float height = ScreenHandler.getScreenHeight() * 0.12f;

        // The bar is drawn at 30% of the base alpha. The colour is then restored to the base
        // alpha, so the title and rows fade with the menu but stay fully visible relative to it.
        GUI.color = new Color(1f, 1f, 1f, m_baseAlpha * 0.3f);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, height), m_blankTexture, ScaleMode.StretchToFill, true);
        GUI.color = new Color(1f, 1f, 1f, m_baseAlpha);

        btextStyle.font = m_bigText;
        btextStyle.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect(height * 0.25f, 0, ScreenHandler.getScreenWidth(), height), "STATS");

        // The rows step down by 8% of the screen height from 20%. Each row box is 20% tall, so
        // neighbouring boxes overlap while their text stays vertically centred.
        DrawStat(btextStyle, 0.2f, "Levels Completed", SuperCore.instance().GetNumberOfLevelsCompleted().ToString());
        DrawStat(btextStyle, 0.28f, "Levels Perfect", SuperCore.instance().GetNumberOfPerfectLevels().ToString());
        DrawStat(btextStyle, 0.36f, "Targets Beaten", SuperCore.instance().GetNumberOfTargetsBeaten().ToString());
        DrawStat(btextStyle, 0.44f, "Gems Collected", SuperCore.instance().GetNumberOfGemsCollected().ToString());
        DrawStat(btextStyle, 0.52f, "Total Play Time", dalberenUtility.timeToStringLong(SuperCore.instance().GetTotalPlayTime()));

        foreach (var button in m_buttons) {
            if (button != null)
                button.OnGUI();
        }
    }

    /// <summary>
    /// Each label is right-aligned to end at 48% of the width, and its value is left-aligned from
    /// 52%. The label box starts at 0.48W - W so that its right edge lands at 0.48W: with W = 1000
    /// it spans -520 to 480, and the value starts at 520.
    /// </summary>
    void DrawStat(GUIStyle style, float top, string label, string data) {
        style.font = m_mediumText;
        style.alignment = TextAnchor.MiddleRight;
        GUI.Label(new Rect(Screen.width * 0.48f - Screen.width, Screen.height * top, Screen.width, Screen.height * 0.2f), label);

        style.font = m_mediumText;
        style.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect(Screen.width * 0.52f, Screen.height * top, Screen.width, Screen.height * 0.2f), data);
    }
}
