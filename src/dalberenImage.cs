/*
 * Fades one texture in and out around a centre point with a small state machine. Start begins the
 * appear fade, Update advances it once per frame until the image is active, RequestExit lets an
 * active image fade out to inactive, and OnGUI draws it only on repaint events while it is not
 * inactive.
 */
using UnityEngine;

public class dalberenImage
{
	enum state
	{
		kstate_null,
		kstate_appear,
		kstate_active,
		kstate_disappear,
		kstate_inactive
	}

	// variables
	private Texture m_texture;
	private float m_alpha = 1.0f;
	private int m_positionX;
	private int m_positionY;
	private int m_width;
	private int m_height;

	//state
	private state m_currentState;
	private state m_nextState;
	private float m_stateTimer;
	/// <summary>
	/// Acted on only in the active state, so a request made during the appear fade waits until that
	/// fade completes.
	/// </summary>
	private bool m_exitRequest;

	// classes
	public dalberenImage(Texture texture, int positionX, int positionY, int width, int height)
	{
		// setup textures
		m_texture = texture;

		// setup space
		m_positionX = positionX;
		m_positionY = positionY;

		m_width = width;
		m_height = height;

		m_currentState = state.kstate_inactive;
		m_nextState = state.kstate_inactive;
	}

	public void RequestExit()
	{
		m_exitRequest = true;
	}

	public bool isInactive()
	{
		if (m_currentState == state.kstate_inactive)
		{
			return true;
		}
		
		return false;
	}

	public void Start()
	{
		m_exitRequest = false;
		m_alpha = 0f;

		// state transitions
		m_currentState = state.kstate_null;
		m_nextState = state.kstate_appear;
	}

	public void Update()
	{
		// handle state changes
		if (m_currentState != m_nextState)
		{
			m_currentState = m_nextState;

			switch (m_currentState)
			{
			case state.kstate_appear:
				{	
					m_alpha = 0f;		// time based spawning
				}
				break;
			}
			
			m_stateTimer = 0f;
		}
		else
		{
			m_stateTimer += Time.deltaTime;
		}

		// state machine
		switch (m_currentState)
		{
		case state.kstate_appear:
			{
				// A fade lasts about 0.3 seconds; at 60 frames per second alpha moves by about
				// 0.056 per frame.
				m_alpha += Time.deltaTime / 0.3f;

				if (m_alpha > 1f)
				{
					m_alpha = 1f;
					m_nextState = state.kstate_active;
				}
			}
			break;

		case state.kstate_active:
			{
				if (m_exitRequest)
				{
					m_nextState = state.kstate_disappear;
				}
			}
			break;

		case state.kstate_disappear:
			{
				m_alpha -= Time.deltaTime / 0.3f;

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
	}

	public void OnGUI()
	{
		if (!Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}

		// don't draw dead Images
		if (isInactive())
		{
			return;
		}

		// draw button
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_alpha * m_alpha);

		// centre position
		int posX = m_positionX - m_width/2;
		int posY = m_positionY - m_height/2;

		GUI.DrawTexture(new Rect(posX, posY, m_width, m_height), m_texture, ScaleMode.ScaleToFit, true, 0f);
	}
};
