/*
 * Shows a full-screen logo that fades in, holds, fades out and then loads the TitleScreen scene; a
 * touch cuts the hold short. Start destroys any objects tagged MusicPlayer and sets the default
 * sky materials. Update plays the attached audio once after m_audioTime seconds and advances the
 * fade state machine, and OnGUI draws the logo at the current alpha.
 */
using UnityEngine;

public class LogoDropControlScript : MonoBehaviour {
	
	public Texture	m_logoTexture;
	
	public float m_fadeInTime;
	public float m_fadeOutTime;
	public float m_activeTime;
	
	float m_alpha;
	
	public enum State
	{
		Null,
		FadeIn,
		Active,
		FadeOut,
		Dead
	}
	
	/// <summary>
	/// State changes are requested through m_nextState and applied at the top of the next Update,
	/// which resets m_stateTimer; so Null lasts one frame before FadeIn.
	/// </summary>
	State m_currentState;
	State m_nextState;
	float m_stateTimer;
	
	/// <summary>
	/// Set by a touch in any state and cleared only when Active consumes it, so a touch during the
	/// fade-in ends the hold on Active's first frame.
	/// </summary>
	bool m_skip;
	
	SimpleTouchMonitor m_touchMonitor;
	
	float m_timer;
	bool m_playedAudio;
	public float m_audioTime;
	
	// Use this for initialization
	void Start ()
	{
		ScreenHandler.poke();
		
		
		m_alpha = 0.0f;
		m_currentState = State.Null;
		m_nextState = State.FadeIn;
		m_skip = false;
		
		m_touchMonitor = new SimpleTouchMonitor();
		m_touchMonitor.reset();
		
		m_timer = 0.0f;
		m_playedAudio = false;
		
		
		GameObject[] menuMusic = GameObject.FindGameObjectsWithTag("MusicPlayer");
		foreach(GameObject go in menuMusic)
		{
			GameObject.Destroy(go);
		}

		LevelColourScript.SetMaterials(LevelColourScript.SkyType.Default);
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_timer += Time.deltaTime;
		if(m_timer > m_audioTime && !m_playedAudio)
		{
			audio.Play();
			m_playedAudio = true;
		}
		
		
		m_touchMonitor.update();
		if(m_touchMonitor.wasTouched())
		{
			m_skip = true;
		}
		
		
		if(m_currentState != m_nextState)
		{
			m_currentState = m_nextState;
			m_stateTimer = 0.0f;
		}
		else
		{
			m_stateTimer += Time.deltaTime;
		}
		
		switch(m_currentState)
		{
		case State.FadeIn:
			if(m_stateTimer > m_fadeInTime)
			{
				m_nextState = State.Active;
			}
			
			// Alpha is the fraction of the fade time elapsed: 0.5 s into a 2 s fade gives 0.25,
			// and the clamp holds it at 1 once the time is passed.
			m_alpha = m_stateTimer / m_fadeInTime;
			m_alpha = Mathf.Clamp(m_alpha, 0.0f, 1.0f);
			
			break;
		case State.Active:
			m_alpha = 1.0f;
			
			if((m_stateTimer > m_activeTime) || m_skip)
			{
				m_nextState = State.FadeOut;
				m_skip = false;
			}
			
			break;
		case State.FadeOut:
			if(m_stateTimer > m_fadeOutTime)
			{
				m_nextState = State.Dead;
			}
			
			// Fade-out mirrors the fade-in, going from 1 down to 0 over m_fadeOutTime.
			m_alpha = 1.0f - (m_stateTimer / m_fadeOutTime);
			m_alpha = Mathf.Clamp(m_alpha, 0.0f, 1.0f);
			
			break;
		case State.Dead:
			Application.LoadLevel("TitleScreen");
			
			break;
		}
		
		MouseCursorScript.Update();
	}
	
	
	void OnGUI()
	{
		// Draws only on Repaint events, so the logo is drawn once per repaint rather than once per
		// GUI event.
		if(!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}
		
		if(m_logoTexture)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_alpha);
			GUI.DrawTexture(new Rect(0.0f, 0.0f, (float)ScreenHandler.getScreenWidth(), (float)ScreenHandler.getScreenHeight()), m_logoTexture, ScaleMode.ScaleToFit, true);
		}
	}
	
	
}
