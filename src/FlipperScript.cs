using UnityEngine;

//this class flips the object, with control over how long it stays still between flips, and how long the flip takes
//the object flips between the original and a new state, the new state is based off rotating the base forward or back, depending on reverse
public class FlipperScript : MonoBehaviour 
{
	//this is rotated forward or back depending on the setting of m_Reverse
	//assume the object you're attaching this to is facing forward as its base
	private Quaternion m_originalRotation = Quaternion.identity;

	//toggle between x and y axis for rotation
	//default is on, turn it off for vertical rotation
	public bool m_UseXAxis = true;

	//toggle between pingpong between original and new, or just unidirectional from original to new and back
	//default is on, turn it off for unidirectional
	public bool m_PingPong = true;

	//once flipping, how long it takes to flip, default 0.6 seconds
	public float m_flipDuration = 0.6f;

	//once stopped, how long it waits, default is 2 seconds
	public float m_staticDuration = 2.0f;

	//an easing graph for controlling transition between flip states
	public AnimationCurve m_curve;

	private GameMonitorScript m_gameMonitorScript;

	//simple flags
	private bool m_flipped = false;
	private bool m_flipping = false;
	private float m_timer = 0.0f;

	public bool m_switched = false;
	private bool m_switch = false;
	//when switched, object does not automatically flip, but instead waits for m_switched to become true before doing anything 
	//switch off to return to auto behaviour

	//when reverse is false, first state is forward-base, second state is backwards-base
	//when reverse is true, first state is backwards-base, second state is forwards-base
	//backwards-base = original rotation rotated 180 degrees, forwards-base = original rotation
	public bool m_Reverse = false;

	private void Awake()
	{
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
	}

	// Use this for initialization
	void Start () 
	{
		m_flipped = false;
		m_flipping = false;
		m_timer = 0;
		m_switch = false;
		// Captured in Start, so flips are relative to the pose the object was given in the scene,
		// not to identity.
		m_originalRotation = transform.localRotation;
	}

	private void OnSwitch()
	{
		m_switch = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_gameMonitorScript)
		{
			// The timer only advances while the game is active or in preview, so pausing freezes
			// the flip or the wait partway through.
			if (m_gameMonitorScript.isActive() || SuperCore.instance().isPreviewMode())
			{
				m_timer += Time.deltaTime;
				
				float angle = 0.0f;

				float multiplier = 1.0f;
				if (m_Reverse)
				{
					multiplier = -1.0f;
				}

				if (m_flipping)
				{
					// The curve is never evaluated at exactly 1; on the frame this passes 1, the
					// block below snaps to the resting angle instead.
					float temp = m_timer / m_flipDuration;
					if (temp > 1.0f)
					{
						m_flipping = false;
						m_flipped = !m_flipped;
						m_timer = 0.0f;
					}
					else
					{
						float eased = m_curve.Evaluate(temp);
						if (m_PingPong)
						{
							if (m_flipped)
							{
								// Ping-pong swings back the way it came, e.g. from 180 down to 0,
								// or from -180 up to 0 when reversed.
								angle = 180.0f * multiplier * (1.0f - eased);
							}
							else
							{
								angle = 180.0f * multiplier * eased;
							}
						}
						else
						{
							if (m_flipped)
							{
								// Unidirectional keeps turning the same way, e.g. from 180 to 360,
								// which looks the same as 0; when reversed it goes from 540 down
								// to 360.
								angle = 360.0f - 180.0f * multiplier * (1.0f - eased);
							}
							else
							{
								angle = 180.0f * multiplier * eased;
							}
						}
					}
				}

				// This also runs on the frame a flip ends, so the rest angle (0 or ±180) is
				// applied without a one-frame gap.
				if (!m_flipping)
				{
					if (m_flipped)
					{
						angle = multiplier * 180.0f;
					}
					else
					{
						angle = 0.0f;
					}

					bool flip = false;
					if (m_switched)
					{
						flip = m_switch;
					}
					else
					{
						float temp = m_timer / m_staticDuration;
						if (temp > 1.0f)
						{
							flip = true;
						}
					}

					if (flip)
					{
						m_flipping = true;
						m_timer = 0.0f;
					}
				}

				// A switch request is cleared every frame, so one that arrives during a flip is
				// dropped rather than queued.
				m_switch = false;

				if (m_UseXAxis)
				{
					transform.localRotation = m_originalRotation * Quaternion.AngleAxis(angle, Vector3.right);
				}
				else
				{
					transform.localRotation = m_originalRotation * Quaternion.AngleAxis(angle, Vector3.up);
				}
			}
		}
	}
}
