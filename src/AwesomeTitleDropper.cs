/*
 * Draws a text image centred on screen, rising into place from below over m_appearDuration. Update
 * drives a timer through a quadratic ease-out, and OnGUI reads the result during repaint.
 */
using UnityEngine;

public class AwesomeTitleDropper : MonoBehaviour {
	
	public Texture m_logoTextTexture;

	public float m_appearDuration;
	
	private float m_timer;
	private float m_offsetY;
	private float m_scale;

	// Use this for initialization
	void Start () 
	{
		ScreenHandler.poke();
		
		m_scale = ScreenHandler.getScale();
		// Same width rule as the scale check: if 2048 scaled pixels exceed the screen width, scale
		// against 2560, capped at 1.
		if(m_scale * 2048f > ScreenHandler.getScreenWidth())
		{
			m_scale = ScreenHandler.getScreenWidth() / 2560f;
			m_scale = Mathf.Clamp(m_scale, 0f, 1f);
		}
		
		m_timer = 0f;
		m_offsetY = 0f;
	}
	
	/// <summary>
	/// Quadratic ease-in from start to end; time is clamped to 0..duration, so the result never
	/// leaves that range.
	/// </summary>
	float easeIn (float time, float start, float end, float duration) 
	{
		float distance = end - start;
		time = Mathf.Clamp(time, 0f, duration); //HACK: quick and dirty clamp
		
		
		float newTime = time/duration;
		
		return distance * newTime * newTime + start;
	}
	
	/// <summary>
	/// Quadratic ease-out; e.g. start 1, end 0, duration 1 and time 0.5 give 1*0.5*(0.5-2)+1 =
	/// 0.25, so most of the motion happens early.
	/// </summary>
	float easeOut (float time, float start, float end, float duration) 
	{
		float distance = end - start;
		time = Mathf.Clamp(time, 0f, duration); //HACK: quick and dirty clamp
		
		
		float tempDistance = -distance;
		float newTime = time / duration;
		return tempDistance * newTime * (newTime - 2) + start;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_timer += Time.deltaTime;
		m_offsetY = easeOut(m_timer, 1.0f, 0.0f, m_appearDuration);
	}
	
	void OnGUI () 
	{
		if (!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}
		
		if(m_logoTextTexture) 
		{
			float width = (m_logoTextTexture.width * m_scale);
			float height = (m_logoTextTexture.height * m_scale);
			
			float top = ScreenHandler.getScreenHeight() * 0.5f - (height * 0.5f);
			// At offset 1 the top sits 1.5 screen heights down, off the bottom; it eases to the
			// centred top as the offset reaches 0.
			float dropY = (ScreenHandler.getScreenHeight() * 1.5f - top) * m_offsetY;

			float x = ScreenHandler.getScreenWidth() * 0.5f - (width * 0.5f);
			float y = top + dropY;
			
			
			Rect rect = new Rect(x, y, width, height);
			GUI.DrawTexture(rect, m_logoTextTexture, ScaleMode.StretchToFill, true);	
		}     
	}
}
