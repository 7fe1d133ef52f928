/*
 * Runs a fading on-screen button as a mouse-driven state machine. It waits a second, fades in,
 * reacts to press and release, pops back and fades out, then reappears after the next release.
 * Update first applies any requested state change, running entry code and resetting the state
 * timer, then picks the next state. OnGUI draws the pressed or unpressed image and a label at the
 * alpha Update computed, plus a separate dalberenButton.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	
	public Texture m_unpressedTexture;
	public Texture m_pressedTexture;
	public Texture m_labelTechniqueTexture;
	
	private bool m_buttonPressed;
	private bool m_wastouched;
	
	/// <summary>
	/// A state set in m_nextState takes effect at the start of the next Update, so its entry code
	/// and timer reset run one frame later.
	/// </summary>
	private state m_currentState;
	private state m_nextState;
	
	private float m_alpha = 1.0f;
	private float m_stateTimer;
	
	private dalberenButton button0;
	
	private enum state {
		kstate_null,
		kstate_initial_wait,
		kstate_appear,
		kstate_active,
		kstate_pressed,
		kstate_pop_back,
		kstate_disappear,
		kstate_inactive
	}
	
	// Use this for initialization
	void Start () {
		
		button0 = new dalberenButton(m_unpressedTexture, Screen.width/2, 400);
		button0.Start();
		
		m_buttonPressed = false;
		m_wastouched = false;
		m_alpha = 1.0f;
		
		m_currentState = state.kstate_null;
		m_nextState = state.kstate_initial_wait;
	}
	
	//HACK: temp until I put this in the scene
	private bool isPointInButton(Vector3 point) {
		// Hit box is the unpressed texture's size, centred horizontally; e.g. a 200x80 texture on
		// a 1024x768 screen gives x 412..612 and y 628..708.
		int left = Screen.width/2 - (m_unpressedTexture.width/2);
		int right = Screen.width/2 + (m_unpressedTexture.width/2);
		int bottom = Screen.height - (100 - (m_unpressedTexture.height/2));
		int top = bottom - m_unpressedTexture.height;
		
		if(point.x >= left && point.x <= right) {
			if(point.y >= top && point.y <= bottom) {
				return true;
			}
		}	
		
		return false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		bool touched = false;
		// Release is detected by comparing this frame's mouse state with m_wastouched from the
		// previous frame.
		bool releasedThisFrame = false;
		bool touchOverButton = false;
		
		//HACK: temp until we get finger selection
		if(isPointInButton(Input.mousePosition))
		{
			touchOverButton = true;
		}
		
		if(Input.GetMouseButton(0)) {
			touched = true;
		}
		else if(m_wastouched) {
			releasedThisFrame = true;
		}
		
		//Update state
		if(m_currentState != m_nextState) {
			m_currentState = m_nextState;
			
			//State entry code
			switch(m_currentState) {
				// The initial wait and appear both start invisible and unpressed.
				case state.kstate_initial_wait:
				case state.kstate_appear: {
					m_alpha = 0.0f;
					m_buttonPressed = false;
					break;
				}
				case state.kstate_pop_back: {
					m_buttonPressed = false;
					break;
				}
			}
			
			m_stateTimer = 0.0f;
		}
		else {
			m_stateTimer += Time.deltaTime;
		}
		
		//Conditional next state
		switch(m_currentState) {
			case state.kstate_initial_wait:
			{
				if(m_stateTimer > 1.0f) {
					m_nextState = state.kstate_appear;
				}
				break;
			}
			
			case state.kstate_appear:
			{
				float appearTime = 0.3f;
				// Fades in over 0.3 seconds, then becomes active.
				m_alpha += Time.deltaTime / appearTime;
				if(m_alpha > 1.0f) {
					m_alpha = 1.0f;
					m_nextState = state.kstate_active;
				}	
				break;
			}
			
			case state.kstate_active:
				if(touchOverButton) {
					// Only a fresh press over the button starts it; holding down and sliding onto
					// it does not.
					if(touched && !m_wastouched) {
						m_buttonPressed = true;
						m_nextState = state.kstate_pressed;
						
						// Plays the AudioSource on this object.
						audio.Play();
					}
				}
				
				break;
				
			case state.kstate_pressed:
			{
				if(touched) {
					// While held, the pressed look follows whether the pointer is over the button,
					// with a sound on each change.
					bool wasPressed = m_buttonPressed;
					if(touchOverButton) {
						m_buttonPressed = true;
					}
					else {	
						m_buttonPressed = false;
					}
					
					if(wasPressed != m_buttonPressed) {
						audio.Play();
					}
				}
				
				// Releasing over the button confirms the press; releasing elsewhere cancels back
				// to active.
				if(releasedThisFrame) {
					if(touchOverButton) {
						m_nextState = state.kstate_pop_back;
						
						audio.Play();
					}
					else {
						m_nextState = state.kstate_active;
						m_buttonPressed = false;
					}
				}
				break;
			}
			
			case state.kstate_pop_back:
			{
				m_buttonPressed = false;
				
				// Pops back for 0.15 seconds before fading out.
				if(m_stateTimer > 0.15f) {
					m_nextState = state.kstate_disappear;
				}	
				break;
			}

			case state.kstate_disappear:
			{
				float appearTime = 0.3f;
				m_alpha -= Time.deltaTime / appearTime;
				if(m_alpha < 0.0f) {
					m_alpha = 0.0f;
					m_nextState = state.kstate_inactive;
				}	
				break;
			}
				
			case state.kstate_inactive:
			{
				// Any release, anywhere on screen, brings the button back.
				if(releasedThisFrame) {
					m_nextState = state.kstate_appear;
				}
				break;
			}
		}
		
		// Stored last so next frame's press and release checks compare against this frame.
		m_wastouched = touched;
		
		if(button0 != null ) button0.Update(Time.deltaTime);
	}
	
	
	void OnGUI () 
	{
		if (!Event.current.type.Equals(EventType.Repaint))
    		return;
		
		Texture texture = null;
		int labelYOffset = 0;
		
		if(m_buttonPressed) {
			texture = m_pressedTexture;
			// The label drops 8 pixels while pressed and 3 otherwise, following the pressed image.
			labelYOffset = 8;
		}
		else {
			texture = m_unpressedTexture;
			labelYOffset = 3;
		}
		
		// Squaring alpha slows the start of the fade; e.g. 0.5 draws at 0.25.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_alpha * m_alpha);
		
		int x = Screen.width/2 - (texture.width/2);
		int y = 100 - (texture.height/2);
        
		GUI.DrawTexture (new Rect(x, y, texture.width, texture.height), texture, ScaleMode.ScaleToFit, true);
		
		texture = m_labelTechniqueTexture;
		
		x = Screen.width/2 - (texture.width/2);
		y = 100 - (texture.height/2);
		
		GUI.DrawTexture (new Rect(x, (y + labelYOffset), texture.width, texture.height), texture, ScaleMode.ScaleToFit, true);
		
		if(button0 != null ) button0.OnGUI ();
	}
}
