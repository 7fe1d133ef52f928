using UnityEngine;

//--------------------------------------------------------------------------------------------------

public static class MouseCursorScript
{
    //----------------------------------------------------------------------------------------------
    
    private static float m_timer = 0.0f;
    
    private static float m_lastTime = 0.0f;
    
    private static bool m_first = true;
    
    private static int m_x = 1000000;
    
    private static int m_y = 1000000;
    
    public static void Update()
    {
        // Cursor manipulation
        
        Vector3 mousePosition = Input.mousePosition;
        
        int x = (int) mousePosition.x;
        
        int y = (int) mousePosition.y;
        
        bool show = false;
        
        // The first call only records the position; show stays false, so the cursor starts hidden.
        if (m_first)
        {
            m_x = x;
            
            m_y = y;
            
            m_timer = 0.0f;
            
            m_first = false;
        }
        
        else
        {
            // The way this works is that the mouse pointer is allowed to hide if and only if
            
            // The mouse hasn't moved for a second or more, and hasn't been pressed
            
         	float dt = Time.realtimeSinceStartup - m_lastTime;
        	
            if (m_x != x
            || m_y != y
            || Input.GetMouseButtonDown(0))
            {
                m_timer = 0.0f;
            }
            
            else
            {
                m_timer += dt;
            }
            
            // The cursor stays visible until the mouse is still and unclicked for one second of
            // real time, e.g. about 60 unchanged frames at 60 fps.
            show = m_timer < 1.0f;
            m_x = x;
            m_y = y;
        }
       
        // Only make a call for the system to update the cursor if its actually changing the state of it
        
        if (Screen.showCursor != show)
        {
            Screen.showCursor = show;
        }
        
        // This is stamped on every call, including the first, so dt is real time since the
        // previous call and ignores Time.timeScale.
        m_lastTime = Time.realtimeSinceStartup;
    }
}

//--------------------------------------------------------------------------------------------------
