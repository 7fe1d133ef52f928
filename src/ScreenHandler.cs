/*
 * Holds the screen size, UI scale and a size class as static values, computed once on the first
 * poke. Width is always the longer side and height the shorter, and the scale and class come from
 * that height. Setting the performance scale later still changes getScale, but the stored scale
 * and class stay as they were computed.
 */
using UnityEngine;

public class ScreenHandler {
	
	private static bool m_initialised = false;
	
	private static float m_scale = 1.0f;
	
	private static float m_performanceScale = 1.0f;
	
	private static float m_uiScale = 1.0f;
	
	public enum ScreenType
	{
		ScreenTypeNull,
		ScreenTypeSmall,
		ScreenTypeMedium,
		ScreenTypeLarge
	}
	
	private static ScreenType m_screenType;
	
	private static int m_screenWidth;
	private static int m_screenHeight;
	
	public static void poke()
	{
		if (!m_initialised)
		{
			initialise();
		}
	}
	
	private static void initialise()
	{
		// find out width and height, and work out orientation
		if (Screen.height > Screen.width)
		{
			// portrait
			m_screenWidth = Screen.height;
			m_screenHeight = Screen.width;
		}
		else
		{
			// landscape
			m_screenWidth = Screen.width;
			m_screenHeight = Screen.height;
		}
	
		// performance scaling via setting (max 100%)
		int screenHeight = (int)(m_screenHeight*m_performanceScale);
		
		// Scale is height / 640 × 0.56 × UI scale, clamped to 0..1: a height of 720 gives 0.63 and
		// 1080 gives about 0.945.
		m_scale = (float)m_screenHeight/640.0f;
		
		// nudge scale down to end up with ideally sized text
		m_scale *= 0.56f;
		
		// custom UI scaling
		m_scale *= m_uiScale;
	
		// nothing to exceed initial size
		m_scale = Mathf.Clamp(m_scale, 0.0f, 1.0f);
		
		if (m_scale > 1.0f)
		{
			m_scale = 1.0f;
		}
		
		// assign size types
		if (screenHeight < 700)
		{
			// The size class uses the height times the performance scale: below 700 is small,
			// below 1080 is medium, and anything else is large.
			m_screenType = ScreenType.ScreenTypeSmall;
		}
		else if (screenHeight < 1080)
		{
			m_screenType = ScreenType.ScreenTypeMedium;
		}
		else
		{
			m_screenType = ScreenType.ScreenTypeLarge;
		}
		
		m_initialised = true;
	}
	
	public static ScreenType getScreenType()
	{
		return m_screenType;
	}
	
	public static int getScreenWidth()
	{
		return m_screenWidth;
	}
	
	public static int getScreenHeight()
	{
		return m_screenHeight;
	}
	
	public static float getScale()
	{
		return m_scale * m_performanceScale;
	}
	
	public static float getPerformanceScale()
	{
		return m_performanceScale;
	}
	
	public static void setPerformanceScale(float scale)
	{
		m_performanceScale = scale;
	}
	
	public static void setUIScale(float scale)
	{
		m_uiScale = scale;
	}
		
}
