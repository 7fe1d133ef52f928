/*
 * Shows a floating red "+1s Penalty!" label above a GameObject that rises and fades over two
 * seconds. It is a plain class rather than a component, so its owner must call Initialise once,
 * then Spawn for each penalty, Update each frame and Draw from GUI code. Spawn restarts the timer
 * and ties the marker to the given object and height offset. Update eases the rise and fade until
 * the duration passes, and Draw projects the point to screen space and centres the label on it.
 */
using UnityEngine;

public class PenaltyMarkerScript
{
    //public
    public GameObject m_helicopter;
    public float m_offset;

    //consts
    private float m_duration = 2.0f;

    private float m_riseAmount = 1.0f;

    //private
    private bool m_active = false;

    private float m_timer;

    private float m_rise;
    private float m_alpha = 1.0f;

    private Font m_smallText;




    /// <summary>
    /// Picks the small font by screen class (20, 40 or 30) and zeroes the timer and rise.
    /// </summary>
    public void Initialise()
    {
        ScreenHandler.poke();

        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
        {
            m_smallText = (Font)Resources.Load ("Fonts/Asap20/Asap20");
        }
        else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
        {
            m_smallText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
        }
        else
        {
            m_smallText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
        }

        m_timer = 0.0f;
        m_rise = 0.0f;
    }

    /// <summary>
    /// Calling this while a marker is already showing restarts the animation from the beginning for
    /// the new object.
    /// </summary>
    public void Spawn(GameObject helicopterGO, float offset)
    {
        m_active = true;

        m_helicopter = helicopterGO;
        m_offset = offset;

        m_timer = 0.0f;
        m_rise = 0.0f;
    }

    /// <summary>
    /// Advances by Time.deltaTime. After 2 s the marker turns off, and the rise and alpha keep
    /// their last eased values until the next Spawn resets the timer and rise.
    /// </summary>
    public void Update()
    {
        if (m_active == true)
        {
            m_timer += Time.deltaTime;

            if (m_timer > m_duration)
            {
                m_active = false;
            }
            else
            {
                // The eased 0..1 value drives both effects: the rise goes from 0 to 1 world unit
                // while the alpha goes from 1 to 0.
                float easeScale = dalberenUtility.easeIn(m_timer, 0.0f, 1.0f, m_duration);

                m_rise = m_riseAmount * easeScale;
                m_alpha = 1.0f - easeScale;
            }
        }
    }

    public void Draw()
    {
        if (m_active == true)
        {
            Vector3 worldPosition = m_helicopter.transform.position + new Vector3(0.0f, m_offset + m_rise, 0.0f);
            Vector3 guiPosition = Camera.main.WorldToScreenPoint(worldPosition);
            // Screen points count y from the bottom but GUI rects count from the top, so y is
            // flipped; at a height of 720 a point at 100 becomes 620.
            guiPosition.y = Screen.height - guiPosition.y;

            //enemy marker style
            GUIStyle healthMarkerStyle = GUI.skin.GetStyle("Label");
            healthMarkerStyle.alignment = TextAnchor.MiddleCenter; // anchor all text to the middle
            healthMarkerStyle.font = m_smallText; // set the font
        
            // The label box spans the full screen width and 20% of its height, centred on the
            // projected point, so middle-centre alignment puts the text on the point.
            float markerWidth = (float)Screen.width * 1.0f;
            float markerHeight = (float)Screen.height * 0.2f;
        
            healthMarkerStyle.font = m_smallText; // set the font   
        
            float finalX = guiPosition.x - markerWidth*0.5f;
            float finalY = guiPosition.y - (0.5f * markerHeight);
        
            // Sets contentColor to red with the fading alpha, and leaves it set after the call.
            GUI.contentColor = new Color(1.0f, 0.0f, 0.0f, m_alpha);
            GUI.Label(new Rect(finalX, finalY, markerWidth, markerHeight), "+1s Penalty!");
        }
    }

}
