/*
 * A collision-driven switch that sends "OnSwitch" to each target and then plays a dip animation.
 * OnCollisionEnter acts only while m_ready is true: it messages the targets (once only when
 * m_oneShot is set), plays its audio and sets m_hit. The next Update turns m_hit into a dip, which
 * clears m_ready until the curve finishes, so repeated contacts during a dip are ignored.
 */
using UnityEngine;

public class SwitchScript : MonoBehaviour
{
	public GameObject[] m_targets;

	float m_timer;
	public float m_dipHeight = 0.1f;
	public float m_dipDuration = 1.2f;
	bool m_ready;

	float m_originalOffset;
	bool m_dipping;

	public AnimationCurve m_dipCurve;

	bool m_hit;

	public bool m_oneShot;
	int m_switchCount = 0;

	// Use this for initialization
	void Start()
	{
		m_timer = 0;
		m_ready = true;
		m_dipping = false;

		m_switchCount = 0;

		// Uses the unsigned vertical gap to the parent, but Update applies this distance along
		// transform.forward.
		m_originalOffset = Mathf.Abs(transform.position.y - transform.parent.position.y);
	}

	// Update is called once per frame
	void Update()
	{
		if (m_dipping)
		{
			m_timer += Time.deltaTime;

			float progress = m_timer / m_dipDuration;

			// Clamping to 1 makes the final frame evaluate the curve's end before readiness
			// returns.
			if (progress > 1.0f)
			{
				progress = 1.0f;
				m_dipping = false;
				m_ready = true;
			}

			float heightChange = m_dipCurve.Evaluate(progress) * m_dipHeight;
			transform.position = transform.parent.position + transform.forward * (m_originalOffset + heightChange);
		}
		else
		{
			if (m_hit)
			{
				// start dipping
				m_timer = 0;
				m_dipping = true;
				m_ready = false;
			}

			transform.position = transform.parent.position + transform.forward * (m_originalOffset);
		}

		// Cleared every frame so one collision starts at most one dip.
		m_hit = false;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (m_ready)
		{
			if (m_targets != null)
			{

				bool shouldSend = true;
				if (m_oneShot)
				{
					if (m_switchCount > 0)
					{
						shouldSend = false;
					}
				}

				if (shouldSend)
				{
					for (int i = 0; i < m_targets.Length; i++)
					{
						m_targets[i].SendMessage("OnSwitch");
					}

					m_switchCount++;
				}
			}
			audio.Play();

			m_hit = true;
		}
	}
}
