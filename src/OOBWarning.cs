/*
 * Draws a warning texture centred at the top of the screen whenever the GameMonitor object's
 * script reports an out-of-bounds warning. Start caches that script once. OnGUI polls it on each
 * repaint, and activate and deactivate switch the drawing on and off without touching the monitor.
 */
using UnityEngine;

//--------------------------------------------------------------------------------------------------

public class OOBWarning : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------

    private bool m_active;
    public Texture m_warningTexture;
    private GameMonitorScript m_gameMonitorScript;

    //----------------------------------------------------------------------------------------------
    // Start is called just before any of the Update methods is called the first time.

    private void Start()
    {
        ScreenHandler.poke();

        // Needs a scene object named GameMonitor that carries a GameMonitorScript component. The
        // result is cached so OnGUI does not search the scene every frame.
        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;

        m_active = true;
    }

    //----------------------------------------------------------------------------------------------

    private void Update()
    {
    }

    //----------------------------------------------------------------------------------------------
    // Called for drawing, separate from the update cycle so called automatically by the unity gui function,
    // hence its standard names and not requiring maintenance in the unity gui function

    private void OnGUI()
    { 
        // OnGUI runs for several event types each frame, so drawing only on Repaint keeps the
        // texture from being drawn once per layout or input event.
        if (!Event.current.type.Equals(EventType.Repaint))
            return;

        // Because of short-circuit order, the monitor is queried only while this is active. A null
        // texture simply skips drawing.
        if (m_active && m_gameMonitorScript.isOutOfBoundsWarning() && m_warningTexture != null)
        {
            float scale = ScreenHandler.getScale();

            float padding = 10.0f * scale;

            int textureWidth = (int) (m_warningTexture.width * scale);

            int textureHeight = (int) (m_warningTexture.height * scale);

            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            // textureWidth / 2 is integer division, so odd widths round down. For example, a 301
            // px texture has a half-width of 150.
            float xpos = ScreenHandler.getScreenWidth() / 2 - textureWidth / 2;

            float ypos = padding;
        	
        	// ScaleToFit keeps the texture's aspect ratio inside the rect, and the final true
        	// turns on alpha blending.
        	GUI.DrawTexture(new Rect(xpos, ypos, textureWidth, textureHeight), m_warningTexture, ScaleMode.ScaleToFit, true);
        }
    }

    //----------------------------------------------------------------------------------------------

    public void activate()
    {
        m_active = true;
    }

    //----------------------------------------------------------------------------------------------

    public void deactivate()
    {
        m_active = false;
    }
}

//--------------------------------------------------------------------------------------------------
