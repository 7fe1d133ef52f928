/*
 * Shows a shop screen titled "Shop" whose only control is a back button that returns to the main
 * menu. Initialise picks a title font by screen size and places the button, and Enter restarts the
 * buttons and arms input. Update watches for a press, then keeps returning this menu while the
 * buttons play their exit, and hands over the chosen menu once the first button reports inactive.
 * Draw renders the title and then the buttons on each GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopMenu : BaseMenu {
    Texture m_unpressedBackTexture;

    dalberenButton m_backButton;

    List<dalberenButton> m_buttons;
    bool m_active;
    BaseMenu m_returnMenu;
    Font m_bigText;


    public ShopMenu() {
    }

    public override void Initialise() {
        ScreenHandler.poke();
        
        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall) {
            m_bigText = (Font) Resources.Load("Fonts/Asap20/Asap20");
        } else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge) {
            m_bigText = (Font) Resources.Load("Fonts/Asap60/Asap60");
        } else {
            m_bigText = (Font) Resources.Load("Fonts/Asap40/Asap40");
        }

        m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;

        m_buttons = new List<dalberenButton>();

        float scale = ScreenHandler.getScale();

        // The y passed to the button is the screen height minus half the scaled texture height
        // minus spaceTop: on a 1080-pixel screen at scale 1 with a 128-pixel texture, that gives
        // 1080 - (64 + 64) = 952.
        int spaceTop = (int) (64f * scale);
        int scaledButtonHeight = (int) (m_unpressedBackTexture.height * scale);

        m_backButton = new dalberenButton(m_unpressedBackTexture, ScreenHandler.getScreenWidth() / 2, ScreenHandler.getScreenHeight() - (scaledButtonHeight / 2 + spaceTop));
        m_buttons.Add(m_backButton);
        m_backButton.m_scale = scale;
    }

    public override void Enter() {
        foreach (var button in m_buttons) {
            if (button != null)
                button.Start();
        }

        m_returnMenu = null;

        m_active = true;
    }

    public override BaseMenu Update(float timeDelta) {
        BaseMenu result = this;

        if (m_active) {
            bool selected = false;

            foreach (var button in m_buttons) {
                if (button != null) {
                    // The first button to report a press ends the scan, and only the back button
                    // chooses a destination.
                    if (button.Update(timeDelta)) {
                        if (button == m_backButton) {
                            selected = true;
                            result = MainMenuSystem.Instance.getMainMenu();
                        }

                        break;
                    }
                }
            }

            // The chosen menu is parked in m_returnMenu so the exit animation can finish first,
            // and returning this keeps the shop current until then.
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

            // Only the first button's state decides when the exit is over, and here that is the
            // back button.
            if (m_buttons[0].isInactive()) {
                result = m_returnMenu;
            }
        }

        return result;
    }

    public override void Draw() {
        GUIStyle btextStyle = GUI.skin.GetStyle("Label");
        btextStyle.alignment = TextAnchor.MiddleCenter;
        btextStyle.font = m_bigText;

        float width = Screen.width * 0.5f;
        float height = Screen.height * 0.2f;

        // The title box is half the screen wide and a fifth of it tall, centred horizontally on a
        // point 10% down the screen.
        GUI.Label(new Rect(Screen.width * 0.5f - width * 0.5f, Screen.height * 0.1f - 0.5f * height, width, height), "Shop");

        foreach (var button in m_buttons) {
            if (button != null)
                button.OnGUI();
        }
    }
}
