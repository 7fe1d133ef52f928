/*
 * Turns held keys, Input Manager axes and digital buttons into one steering state each frame: a
 * power value and an X/Y direction, which other scripts read through getPower, getX, getY and
 * isDirectionSet. On editor, web player and desktop player platforms, held keys take precedence.
 * When neither a power key nor a direction key is held, or on any other platform, the named axes
 * and buttons are read instead. The direction is then limited to length 1.
 */
using UnityEngine;

public class SuperHeliControllerScript : MonoBehaviour
{
	float m_power;
	float m_X;
	float m_Y;

	bool m_directionSet;

	/// <summary>
	/// Negative until the first Update, which uses it to tell the first frame from later ones.
	/// </summary>
	float m_lastRealTime = -1.0f;

	public Texture m_virtualJoystickBG;
	public Texture m_virtualPowerButtonTexture;
	public Texture m_virtualJoystickTexture;

	float m_virtualJoystickBGSize;
	float m_virtualButtonSize;

	bool m_circlesEnabled;
	bool m_guideCirclesEnabled;

	bool m_drawControllerValues = false;

	Font m_smallText;

	float m_timer;


	bool m_active;

	void Start()
	{
		m_power = 0;
		m_X = 0;
		m_Y = 0;

		m_directionSet = false;
		m_active = true;

		m_circlesEnabled = false;
		m_guideCirclesEnabled = false;

		// Picks one font size per screen class; any type other than small or large gets the 30
		// size.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
	}

	/// <summary>
	/// Removes a ±0.2 dead band and rescales the rest so output still reaches ±1: input 0.6 gives
	/// (0.6 - 0.2) / 0.8 = 0.5, and anything within ±0.2 gives 0.
	/// </summary>
	float Deadzone(float input)
	{
		float deadzone = 0.2f;

		float end = 1.0f - deadzone;

		float output = 0;

		if (input > deadzone)
		{
			output = (input - deadzone) / end;
		}
		else if (input < -deadzone)
		{
			output = (input + deadzone) / end;
		}

		output = Mathf.Clamp(output, -1.0f, 1.0f);

		return output;
	}

	/// <summary>
	/// Same dead band, then a 1.4 gain before clamping, so full output comes earlier: 0.6 gives 0.5
	/// * 1.4 = 0.7, and 0.9 gives 1.225, clamped to 1.
	/// </summary>
	float DeadzoneOuyaX(float input)
	{
		float deadzone = 0.2f;
		float end = 1.0f - deadzone;
		float output = 0;

		if (input > deadzone)
		{
			output = (input - deadzone) / end;
		}
		else if (input < -deadzone)
		{
			output = (input + deadzone) / end;
		}

		output *= 1.4f;
		output = Mathf.Clamp(output, -1.0f, 1.0f);
		return output;
	}

	float DeadzoneOuyaY(float input)
	{
		float deadzone = 0.2f;
		float end = 1.0f - deadzone;

		float output = 0;

		if (input > deadzone)
		{
			output = (input - deadzone) / end;
		}
		else if (input < -deadzone)
		{
			output = (input + deadzone) / end;
		}

		output *= 1.4f;
		output = Mathf.Clamp(output, -1.0f, 1.0f);
		return output;
	}

	/// <summary>
	/// Narrower 0.1 band with the same 1.4 gain: 0.55 gives 0.45 / 0.9 = 0.5, then 0.7.
	/// </summary>
	float DeadzoneOuyaTrigger(float input)
	{
		float deadzone = 0.1f;
		float end = 1.0f - deadzone;

		float output = 0;

		if (input > deadzone)
		{
			output = (input - deadzone) / end;
		}
		else if (input < -deadzone)
		{
			output = (input + deadzone) / end;
		}

		output *= 1.4f;
		output = Mathf.Clamp(output, -1.0f, 1.0f);
		return output;
	}

	void Update()
	{
		float realTimeNow = Time.realtimeSinceStartup;

		// The first frame only resets the timer; afterwards it adds unscaled real time, so
		// Time.timeScale does not slow it.
		if (m_lastRealTime < 0)
		{
			m_timer = 0;
		}
		else
		{
			m_timer += realTimeNow - m_lastRealTime;
		}
		m_lastRealTime = realTimeNow;

		// Cleared each frame; it ends false only when a power key is held on a desktop platform
		// with no direction key, because that case skips the axis branch below.
		m_directionSet = false;
		bool fingersMoved = false;

		if(Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsWebPlayer ||
		   Application.platform == RuntimePlatform.OSXWebPlayer ||
		   Application.platform == RuntimePlatform.WindowsPlayer ||
		   Application.platform == RuntimePlatform.OSXPlayer)
		{
			// fingersMoved records that keyboard power was used, so the axis fallback is skipped
			// this frame.
			if (Input.GetKey(KeyCode.Z) ||
			    Input.GetKey(KeyCode.X) ||
			    Input.GetKey(KeyCode.C) ||
			    Input.GetKey(KeyCode.V) ||
			    Input.GetKey(KeyCode.B) ||
			    Input.GetKey(KeyCode.N) ||
			    Input.GetKey(KeyCode.M) ||
			    Input.GetKey(KeyCode.Space) ||
			    Input.GetKey(KeyCode.LeftControl) ||
			    Input.GetKey(KeyCode.LeftShift) ||
			    Input.GetKey(KeyCode.LeftAlt) ||
			    Input.GetKey(KeyCode.LeftApple) ||
			    Input.GetKey(KeyCode.RightControl) ||
			    Input.GetKey(KeyCode.RightShift) ||
			    Input.GetKey(KeyCode.RightAlt) ||
			    Input.GetKey(KeyCode.RightApple) ||
			    Input.GetKey(KeyCode.F12))
			{
				m_power = 1;
				fingersMoved = true;
			}
			else
			{
				m_power = 0;
			}

			bool up = false;
			bool down = false;
			bool left = false;
			bool right = false;

			up = Input.GetKey(KeyCode.UpArrow);
			down = Input.GetKey(KeyCode.DownArrow);
			left = Input.GetKey(KeyCode.LeftArrow);
			right = Input.GetKey(KeyCode.RightArrow);

			up |= Input.GetKey(KeyCode.W);
			down |= Input.GetKey(KeyCode.S);
			left |= Input.GetKey(KeyCode.A);
			right |= Input.GetKey(KeyCode.D);


			// Opposite keys held together cancel to 0 rather than favouring one side.
			if ((left && right) || (!left && !right))
			{
				m_X = 0;
			}
			else if (left)
			{
				m_X = -1;
			}
			else if (right)
			{
				m_X = 1;
			}

			if ((up && down) || (!up && !down))
			{
				m_Y = 0;
			}
			else if (up)
			{
				// Up maps to negative Y and down to positive Y, the same convention the digital
				// buttons use below.
				m_Y = -1;
			}
			else if (down)
			{
				m_Y = 1;
			}

			if (up || down || left || right)
			{
				m_directionSet = true;
			}
		}

		// Axes are read first, then digital buttons overwrite them, so a held DigitalLeft gives X
		// = -1 whatever the Left-Right axis reads.
		if (!fingersMoved && !m_directionSet)
		{
			m_Y = Input.GetAxis("Up-Down");
			m_X = Input.GetAxis("Left-Right");
			m_power = Input.GetAxis("Power");

			// GetAxis returns -1 to 1, so after this floor power lies in 0 to 1.
			if (m_power < 0)
			{
				m_power = 0;
			}

			if(Input.GetButton("DigitalPower"))
			{
				m_power = 1;
			}
			if(Input.GetButton("DigitalLeft"))
			{
				m_X = -1;
			}
			if(Input.GetButton("DigitalRight"))
			{
				m_X = 1;
			}
			if(Input.GetButton("DigitalUp"))
			{
				m_Y = -1;
			}
			if(Input.GetButton("DigitalDown"))
			{
				m_Y = 1;
			}

			m_directionSet = true;
		}

		// Keeps diagonals from being stronger: keys giving (1, -1) have length 1.414 and become
		// about (0.707, -0.707); shorter vectors are left unchanged.
		Vector2 anav = new Vector2(m_X, m_Y);
		if (anav.magnitude > 1.0f)
		{
			anav.Normalize();
			m_X = anav.x;
			m_Y = anav.y;
		}
	}

	public float getPower()
	{
		return m_power;
	}

	public float getX()
	{
		return m_X;
	}

	public float getY()
	{
		return m_Y;
	}

	public bool isDirectionSet()
	{
		return m_directionSet;
	}

	void OnGUI()
	{
		// Drawing happens only during Repaint, so layout and input events do no work here.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			GUIStyle labelStyle = GUI.skin.GetStyle("Label");
			
			GUI.color = new Color(1, 1, 1, 0.6f);
			
			if(m_guideCirclesEnabled)
			{
			}

			// Nothing further is drawn unless the controller is active and circles are enabled;
			// Start sets these to true and false.
			if(!m_active)
			{
				return;
			}
			
			if(!m_circlesEnabled)
			{
				return;
			}

			if (m_drawControllerValues)
			{
				GUI.color = new Color(1,1,1,1);
				
				labelStyle.alignment = TextAnchor.UpperLeft;
				labelStyle.font = m_smallText;
				
				// The readout is drawn first in black one pixel lower, then in white on top,
				// giving it a shadow.
				string debugText = string.Format("x:{0}\ny:{1}\np:{2}", m_X, m_Y, m_power);
				
				GUI.color = new Color(0.0f, 0.0f, 0.0f, 1);
				GUI.Label(new Rect(50, 200 + 1, Screen.width, Screen.height), debugText);
				
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1);
				GUI.Label(new Rect(50, 200, Screen.width, Screen.height), debugText);
			}
		}
	}

	/// <summary>
	/// These toggles only gate what OnGUI draws; Update keeps reading input either way.
	/// </summary>
	public void activate()
	{
		m_active = true;
	}

	public void deactivate()
	{
		m_active = false;
	}

	public void enableCircles()
	{
		m_circlesEnabled = true;
	}

	public void disableCircles()
	{
		m_circlesEnabled = false;
	}

	public void enableGuideCircles()
	{
		m_guideCirclesEnabled = true;
	}

	public void disableGuideCircles()
	{
		m_guideCirclesEnabled = false;
	}
}
