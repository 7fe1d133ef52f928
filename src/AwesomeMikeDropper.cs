/*
 * Draws a logo image at a point set relative to a centred text image, dropping it in from above
 * after a delay and then letting it drift in a sine wobble that fades in. Update advances the
 * timer and offsets, and OnGUI only reads them during repaint.
 */
using UnityEngine;

public class AwesomeMikeDropper : MonoBehaviour {

	public Texture m_logoTextTexture;
	public Texture m_logoTexture;
	
	public float m_appearDuration;
	public float m_appearDelay;
	
	private float m_timer;
	private float m_offsetY;
	private float m_floatX;
	private float m_floatY;
	private float m_wobbleFade;
	private float m_scale;
	
	// Use this for initialization
	void Start () 
	{
		ScreenHandler.poke();
		
		m_scale = ScreenHandler.getScale();
		// If a 2048-wide image at the base scale would be wider than the screen, scale is
		// recomputed against 2560 and kept within 0..1.
		if(m_scale * 2048f > ScreenHandler.getScreenWidth())
		{
			m_scale = ScreenHandler.getScreenWidth() / 2560f;
			m_scale = Mathf.Clamp(m_scale, 0f, 1f);
		}
	
		// Starting below zero holds the drop back by m_appearDelay seconds.
		m_timer = -m_appearDelay;
		m_offsetY = 0f;
		m_floatX = 0f;
		m_floatY = 0f;
		m_wobbleFade = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_timer += Time.deltaTime;
		m_offsetY = dalberenUtility.easeOut(m_timer, 1.0f, 0.0f, m_appearDuration);
		
		if(m_timer > m_appearDuration)
		{
			// Wobble strength ramps from 0 to 1 over the first second after the drop ends; its
			// amplitude is 3% of screen height.
			m_wobbleFade += Time.deltaTime;
			m_wobbleFade = Mathf.Clamp(m_wobbleFade, 0f, 1f);
			
			float floatMult = ScreenHandler.getScreenHeight() * 0.03f * m_wobbleFade;
			
			// Different frequencies on x and y give a looping drift rather than a straight
			// back-and-forth.
			m_floatX = Mathf.Sin(m_timer * 2.0f) * floatMult;
			m_floatY = Mathf.Sin(m_timer * 3.0f) * floatMult;
		}
	}
	
	void OnGUI () 
	{
		if (!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}
		
		if(m_logoTexture && m_logoTextTexture) 
		{
			float width = (m_logoTexture.width * m_scale);
			float height = (m_logoTexture.height * m_scale);
			
			//NOTE: we are aligning to the logo text texture
			float x = ScreenHandler.getScreenWidth() * 0.5f - (m_logoTextTexture.width * 0.5f* m_scale) + (1644f * m_scale) - (width * 0.5f);
			// Starts from the text image's top-left, adds the scaled 1644/230 offsets, then
			// subtracts half the logo size, so the logo is centred on that point.
			float y = ScreenHandler.getScreenHeight() * 0.5f - (m_logoTextTexture.height * 0.5f* m_scale) + (230f * m_scale) - (height * 0.5f);
			
			// At m_offsetY 1, y is lifted by 110% of the bottom edge, putting the logo above the
			// screen; at 0 it sits in place.
			float dropY = (y + height) * 1.1f * m_offsetY;
			
			x += m_floatX;
			y += m_floatY;
			y -= dropY;
			
			Rect rect = new Rect(x, y, width, height);
			GUI.DrawTexture(rect, m_logoTexture, ScaleMode.StretchToFill, true);	
		}     
	}
}
