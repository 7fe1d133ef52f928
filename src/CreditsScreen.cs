using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One credits page that fades in, holds, fades out, pauses, then asks to move on. Both buttons
/// must be non-null, since TransitionOut kills both whatever the URLs are.
/// </summary>
public class CreditsScreen
{
    private List<CreditsItem> m_items; //Items to be displayed on CreditsScreen

    private float m_timer;
    //States dealing with intro and exit animations for the CreditsScreen
    private State m_currentState;
    private State m_nextState;
    private enum State
    {
        Null,
        TransitionIn,
        Active,
        TransitionOut,
        Pause,
    };
    private float m_progress = 0f;

    //State progression times
    private float m_duration = 2.0f; //How long the CreditsScreen stays visible before moving to transition out stage
    private float m_transitionTime = 0.6f; //Time taken to transition objects on and off the screen

    public string m_title; //Title appearing at top of CreditsScreen
    public string m_linkURL; //Where the link button goes
    public string m_twitterURL; //Where the twitter button goes
    private dalberenButton m_linkButton; //Extra buttons
    private dalberenButton m_twitterButton;
    private Font m_titleFont;

    public CreditsScreen(string title, string linkURL, string twitterURL, float duration, dalberenButton linkButton, dalberenButton twitterButton, Font titleFont)
    {
        m_title = title;
        m_linkURL = linkURL;
        m_twitterURL = twitterURL;
        m_duration = duration;
        m_linkButton = linkButton;
        m_twitterButton = twitterButton;
        m_titleFont = titleFont; //Font given to title of CreditsScreen

        m_items = new List<CreditsItem>();
    }
    public void AddItem(CreditsItem item)
    {
        m_items.Add(item);
    }

    public void Enter()
    {
        // Going from Null to TransitionIn makes the next Update run the entry step with the timer
        // at zero.
        m_currentState = State.Null;
        m_nextState = State.TransitionIn;
    }

    public bool Update(float timeDelta) //If update returns true, we move to next screen
    {
        bool moveToNextScreen = false;

        //Declare current state
        if (m_currentState != m_nextState)
        {
            // On the frame a state starts, the timer is reset and that frame's delta is not added.
            m_currentState = m_nextState;
            m_timer = 0.0f;
            m_progress = 0.0f;

            switch (m_currentState)
            {
                case State.TransitionIn:
                    if (m_linkURL != null)
                    {
                        m_linkButton.Spawn();
                    }
                    if (m_twitterURL != null)
                    {
                        m_twitterButton.Spawn();
                    }
                    break;
                case State.TransitionOut:
                    m_linkButton.Kill();
                    m_twitterButton.Kill();
                    break;
            }
        }
        else
        {
            m_timer += timeDelta;
        }

        switch (m_currentState)
        {
            case State.TransitionIn:
                if (m_timer > m_transitionTime)
                {
                    m_progress = 1.0f;
                    m_nextState = State.Active;
                }
                else
                {
                    // With the 0.6 s transition, a timer of 0.3 gives progress 0.5. TransitionOut
                    // mirrors this downward.
                    m_progress = m_timer / m_transitionTime;
                }
                break;
            case State.TransitionOut:
                if (m_timer > m_transitionTime)
                {
                    m_progress = 0.0f;
                    m_nextState = State.Pause;
                }
                else
                {
                    m_progress = 1.0f - m_timer / m_transitionTime;
                }
                break;
            case State.Pause:
                // Pause lasts 0.3 s, then this returns true on every call until the caller leaves
                // this screen.
                if (m_timer > m_transitionTime * 0.5f) //Amount of time spent before moving to the next screen
                {
                    moveToNextScreen = true;
                }
                break;
            case State.Active:
                // Timing starts after the fade-in, so the page is fully shown for about m_duration
                // seconds. The whole cycle takes about m_duration plus 1.5 s.
                if (m_timer > m_duration)
                {
                    m_nextState = State.TransitionOut;
                }
                m_progress = 1.0f;
                break;
        }
        //Clamp progress between 0 and 1
        m_progress = Mathf.Clamp(m_progress, 0.0f, 1.0f);
        return moveToNextScreen;
    }
    public void Draw()
    {
        // The skin's shared Label style is changed in place, so font and alignment carry over to
        // later labels that use it.
        GUIStyle style = GUI.skin.GetStyle("Label");
        style.alignment = TextAnchor.MiddleCenter;

        float width = Screen.width;
        float height = Screen.height * 0.2f;

        float scale = ScreenHandler.getScale();

        GUI.color = new Color(1, 1, 1, m_progress);

        if (m_title != null) //If title is set
        {
            style.font = m_titleFont; //Set style to be the font of the title
            style.alignment = TextAnchor.UpperCenter; //Adjusts where the UI will be drawn, from left to middle and middle to up (draws to the left/overflows the screen if this isn't changed)
            GUI.Label(new Rect(0, Screen.height * 0.16f, width, height), m_title); //Draws the title
        }

        foreach (CreditsItem item in m_items) //For every item on the CreditsScreen
        {
            // Items fade with progress and are also tinted by their own colour.
            GUI.color = new Color(1, 1, 1, m_progress) * item.m_colour;

            if (item.m_texture != null) //Draw this item if we have a texture
            {
                float itemWidth = item.m_texture.width * scale; //Scaled
                float itemHeight = item.m_texture.height * scale;

                // m_textureHeight is a fraction of screen height, and width follows the texture's
                // aspect. A 512x128 texture at 0.1 on a 1080-pixel screen draws 108 high and 432
                // wide.
                if (item.m_textureHeight > 0) //If the texture height on the credit item is set
                {
                    float aspectRatio = (float)item.m_texture.width / (float)item.m_texture.height; //Calculate aspect ratio
                    itemHeight = item.m_textureHeight * Screen.height; //Scale texture height
                    itemWidth = itemHeight * aspectRatio; //Scale with height
                }

                GUI.DrawTexture(new Rect((Screen.width * item.m_x) - (itemWidth * 0.5f),
                    (Screen.height * item.m_y) - (itemHeight * 0.5f), //Items created on CreditsScreen are drawn from the center on x and y
                    itemWidth,
                    itemHeight),
                    item.m_texture, ScaleMode.StretchToFill, true); //Draw texture for CreditsItem on CreditsScreen
            }
            if (item.m_text != null) //Draw this item if we have text
            {
                style.font = item.m_font;
                style.alignment = TextAnchor.MiddleCenter;
                // m_x and m_y are screen fractions. Text gets a full-width box 20% of screen high,
                // centred on that point.
                GUI.Label(new Rect((Screen.width * item.m_x) - (width * 0.5f),
                    (Screen.height * item.m_y) - (height * 0.5f),
                    width,
                    height),
                    item.m_text);
            }
        }
    }
    public void Exit()
    {
        // With both states Null, nothing runs until Enter starts the fade-in again.
        m_currentState = State.Null;
        m_nextState = State.Null;
    }
}
