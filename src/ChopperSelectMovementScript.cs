/*
 * Makes a showcase model hover in place: Update adds two summed sine bobs, at most 0.1 units each
 * way, to the captured position and swings the yaw up to 45 degrees either side of the captured
 * rotation. reset stops all motion. setChopper must be called after the model is placed, because
 * it captures that pose.
 */
using UnityEngine;

public class ChopperSelectMovementScript : MonoBehaviour
{
	public GameObject m_chopper;

	float m_timer;
	Vector3 m_originalPosition;
	Quaternion m_originalRotation;

	// Use this for initialization
	void Start()
	{
		reset();
	}

	// Update is called once per frame
	void Update()
	{
		if (null != m_chopper)
		{
			m_timer += Time.deltaTime;

			float posUp = Mathf.Sin(m_timer * 4.0f) * 0.05f;
			posUp += Mathf.Sin(m_timer + 1.5435599f) * 0.05f;

			Vector3 newPos = new Vector3(m_originalPosition.x, m_originalPosition.y + posUp, m_originalPosition.z);

			m_chopper.transform.position = newPos;

			float rotate = Mathf.Sin(m_timer * 0.8f) * 45.0f;
			m_chopper.transform.rotation = m_originalRotation;
			m_chopper.transform.Rotate(Vector3.up, rotate);
		}
	}

	public void reset()
	{
		m_timer = 0;
		m_chopper = null;
	}

	public void setChopper(GameObject chopper)
	{
		m_chopper = chopper;
		m_originalPosition = m_chopper.transform.position;
		m_originalRotation = m_chopper.transform.rotation;
	}
}
