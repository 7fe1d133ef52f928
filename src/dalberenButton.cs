/*
 * Draws a textured on-screen button with Unity's immediate-mode GUI and turns mouse button 0 input
 * into a one-frame activation result. Update is meant to be called every frame: it applies pending
 * kill or spawn requests, samples the mouse, commits the state chosen on the previous call, and
 * then runs the state machine that fades the button in, waits for a press, reports activation and
 * fades out after RequestExit. OnGUI only reads the alpha and pressed flag that Update leaves
 * behind. Kill works through a flag that Update acts on at its next call.
 */
using UnityEngine;

public class dalberenButton
{
	/// <summary>
	/// Update switches on these; a state written to m_nextState takes effect only at the start of
	/// the following Update call, which also resets m_stateTimer.
	/// </summary>
	enum state
	{
		kstate_null,
		kstate_appear,
		kstate_active,
		kstate_pressed,
		kstate_pop_back,
		kstate_wait,
		kstate_disappear,
		kstate_inactive
	}

	// variables
	private bool		m_alive;

	private Texture	m_unpressedTexture;

	private bool		m_buttonPressed;
	private bool		m_wastouched;
	/// <summary>
	/// Fade level; it can start below zero to delay the fade-in, and OnGUI clamps it to 0..1 before
	/// drawing.
	/// </summary>
	private float		m_alpha = 1.0f;
	private int	m_positionX;
	private int	m_positionY;
	public float m_scale = 1.0f;
	/// <summary>
	/// These multiply the drawn size only in isPointInButton, so the clickable area can be larger
	/// or smaller than the visible texture.
	/// </summary>
	public float	m_hitScaleX = 1f;
	public float	m_hitScaleY = 1f;
	/// <summary>
	/// With m_multiPress the button returns to active after an activation instead of parking in
	/// wait; with m_triggerOnTouch it activates on the press instead of on release.
	/// </summary>
	public bool		m_multiPress;
	public bool		m_triggerOnTouch;

	private Texture m_shadowTexture;
	private int m_dropShadowDistance;
	private float m_dropShadowAlpha;
	private int	m_pressedOffset;
	private float m_spawnDelay;

	private bool m_requestKill;
	private bool m_requestSpawn;

	//state
	private state m_currentState;
	private state m_nextState;
	private float m_stateTimer;
	private bool m_exitRequest;

	// classes
	public dalberenButton(Texture unpressed, int positionX, int positionY)
	{
		m_shadowTexture = null;
		m_dropShadowDistance = 0;
		m_dropShadowAlpha = 0f;
		// Default number of pixels the face drops while held down.
		m_pressedOffset = 4;

		// setup textures
		m_unpressedTexture = unpressed;

		// setup space
		m_positionX = positionX;
		m_positionY = positionY;

		m_alive = true;
		m_requestKill = false;
		m_requestSpawn = false;

		m_spawnDelay = 0f;
	}

	public dalberenButton(Texture unpressed, Texture dropshadow, int positionX, int positionY, int dropShadowDistance, float dropShadowAlpha, int pressedOffset)
	{
		m_shadowTexture = dropshadow;
		m_dropShadowDistance = dropShadowDistance;
		m_dropShadowAlpha = dropShadowAlpha;
		m_pressedOffset = pressedOffset;

		// setup textures
		m_unpressedTexture = unpressed;
		
		// setup space
		m_positionX = positionX;
		m_positionY = positionY;

		m_alive = true;
		m_requestKill = false;
		m_requestSpawn = false;

		m_spawnDelay = 0f;
	}

	public void RequestExit()
	{
		m_exitRequest = true;
	}

	public bool isInactive()
	{
		// True only for a live button that has finished fading out.
		if (m_alive && m_currentState == state.kstate_inactive)
		{
			return true;
		}

		return false;
	}

	public void Kill()
	{
		if (m_alive)
		{
			// if currently active, request a kill 
			m_requestKill = true;
		}
	}

	public void Spawn()
	{
		if (!m_alive)
		{
			// start transition
			m_requestSpawn = true;

			// hack style
			Start();
		}
	}

	public void Start()
	{
		if (m_alive)
		{
			m_buttonPressed = false;
			m_wastouched = false;

			m_exitRequest = false;

			// time spawn delay scrunching
			m_alpha = 0f - (m_spawnDelay * 3f);

			// state transitions
			m_currentState = state.kstate_null;
			m_nextState = state.kstate_appear;
		}
	}

	public bool Update(float timeDelta)
	{
		// see if there's a kill request
		if (m_requestKill)
		{
			// The button stops updating and drawing here and reports no activation; its state is
			// left as it was.
			m_alive = false;
			m_requestKill = false;

			return false;
		}

		// see if theres a spawn request
		if (m_requestSpawn)
		{
			m_alive = true;
			m_requestSpawn = false;

			// start the transition - new state references set here
			Start();
		}

		// don't update dead buttons
		if (!m_alive)
		{
			return false;
		}

		bool buttonDown = false;
		bool buttonReleaseInside = false;
		bool mouseOver = false;
		bool result = false;

		// get mouse state
		if (isPointInButton(Input.mousePosition))
		{
			mouseOver = true;
		}

		//  touch down
		if (Input.GetMouseButton(0))
		{
			buttonDown = true;
		}
		else if (m_wastouched == true)
		{
			// upate on release
			buttonReleaseInside = true;
		}

		// handle state changes
		if (m_currentState != m_nextState)
		{
			m_currentState = m_nextState;

			switch (m_currentState)
			{
			case state.kstate_appear:
				{	
					m_alpha = 0f - (m_spawnDelay * 3f);	// time based spawning
					m_buttonPressed = false;
				}
				break;

			case state.kstate_pop_back:
				{
					m_buttonPressed = false;
				}
				break;
			}

			m_stateTimer = 0f;
		}
		else
		{
			m_stateTimer += timeDelta;
		}

		// state machine
		switch (m_currentState)
		{
		case state.kstate_appear:
			{
				m_alpha += timeDelta * 3f;

				if (m_alpha > 1f)
				{
					m_alpha = 1f;
					m_nextState = state.kstate_active;
				}
			}
			break;

		case state.kstate_active:
			{
				// if touched and inside - pressed
				if (m_exitRequest)
				{
					m_nextState = state.kstate_disappear;
				}
				else if (mouseOver)
				{
					// buton pressed
					if (buttonDown && (m_wastouched == false))
					{
						if (m_triggerOnTouch)
						{
							// activate the button
							result = true;
							// rebound
							if (m_multiPress)
							{
								m_nextState = state.kstate_active;
							}
							else
							{
								m_nextState = state.kstate_wait;
							}
						}
						else
						{
							m_buttonPressed = true;
							m_nextState = state.kstate_pressed;
						}
					}
				}
			}
			break;

		case state.kstate_pressed:
			{
				// touch move
				if (buttonDown)
				{
					// update button state
					if (mouseOver)
					{
						m_buttonPressed = true;
					}
					else
					{
						m_buttonPressed = false;
					}
				}

				// touch up
				if (buttonReleaseInside)
				{
					// if inside... activate
					if (mouseOver)
					{
						result = true;
						// rebound
						if (m_multiPress)
						{
							m_nextState = state.kstate_active;
						}
						else
						{
							m_nextState = state.kstate_wait;
						}
					}
					else
					{
						// Releasing outside cancels with no result.
						m_nextState = state.kstate_active;
					}

					m_buttonPressed = false;
				}
			}
			break;


		case state.kstate_pop_back:
			{
				m_buttonPressed = false;
				
				// Activation is reported once 0.15 s have passed since this state was entered.
				if (m_stateTimer > 0.15f)
				{
					// activate the button
					result = true;
					// rebound
					if (m_multiPress)
					{
						m_nextState = state.kstate_active;
					}
					else
					{
						m_nextState = state.kstate_wait;
					}
				}
			}
			break;

		case state.kstate_wait:
			{
				if (m_exitRequest)
				{
					m_nextState = state.kstate_disappear;
				}
			}
			break;

		case state.kstate_disappear:
			{
				// Fades out at twice the fade-in rate, so from full it takes 1/6 s.
				m_alpha -= timeDelta * 6f;

				if (m_alpha < 0f)
				{
					m_alpha = 0f;
					m_nextState = state.kstate_inactive;
				}
			}
			break;

		case state.kstate_inactive:
			{
				m_alpha = 0f;
			}
			break;
		}

		// remember touch state
		m_wastouched = buttonDown;

		// return button state
		return result;
	}

	public void OnGUI()
	{
		// Unity calls OnGUI for several events per frame, so drawing happens only on the repaint
		// pass.
		if (!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}

		// don't draw dead buttons
		if (!m_alive)
		{
			return;
		}

		// texture
		Texture objectTexture = m_unpressedTexture;

		// appearance
		float colour = 1.0f;
		int pressOffset = 0;

		if (m_buttonPressed)
		{
			pressOffset = m_pressedOffset;
			colour = 0.6f;
		}

		// fade scale
		float alpha = Mathf.Clamp(m_alpha, 0f, 1f);
		// Size follows the fade too, so the button grows from nothing as it appears.
		float scale = alpha * m_scale;

		// drop shadow
		if (m_shadowTexture)
		{
			// Squaring alpha makes the fade nonlinear; the shadow is further scaled by its own
			// opacity.
			GUI.color = new Color(1, 1, 1, alpha * alpha * m_dropShadowAlpha);

			// Positions are centres, so half the scaled size is subtracted; the shadow sits
			// m_dropShadowDistance lower and ignores the press offset.
			int posX = m_positionX - (int)(m_shadowTexture.width * scale)/2;		// centre shadow
			int posY = m_positionY + m_dropShadowDistance - (int)(m_shadowTexture.height * scale)/2;
			GUI.DrawTexture(new Rect(posX, posY, (int)(m_shadowTexture.width * scale), (int)(m_shadowTexture.height * scale)), m_shadowTexture, ScaleMode.ScaleToFit, true, 0f);
		}

		// draw button
		GUI.color = new Color(colour, colour, colour, alpha * alpha);

		if (objectTexture)
		{
			int posX = m_positionX - (int)(objectTexture.width * scale)/2;
			int posY = m_positionY - (int)(objectTexture.height * scale)/2;
			GUI.DrawTexture(new Rect(posX, posY + pressOffset, (int)(objectTexture.width * scale), (int)(objectTexture.height * scale)), objectTexture, ScaleMode.ScaleToFit, true, 0f);
		}
	}

	private bool isPointInButton(Vector3 point)
	{
		// The hit box uses the full m_scale rather than the faded scale, so it is full size even
		// during fade-in.
		Texture objectTexture = m_unpressedTexture;

		// work out extents
		int left = m_positionX - (int)(objectTexture.width * m_scale * m_hitScaleX * 0.5f);
		int right = left + (int)(objectTexture.width * m_scale * m_hitScaleX);
		// Flips GUI y (top-down) into mouse y (bottom-up): with screen height 600, centre y 100
		// and a 40-pixel texture at scale 1, top is 600-80=520 and bottom 480.
		int top = Screen.height - (int)(m_positionY - objectTexture.height * m_scale * m_hitScaleY * 0.5f);
		int bottom = top - (int)(objectTexture.height * m_scale * m_hitScaleY);

		// do mouse test
		if (point.x >= left
			&& point.x <= right
			&& point.y >= bottom
			&& point.y <= top)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void SetSpawnDelay(float delay)
	{
		m_spawnDelay = delay;
	}
};
