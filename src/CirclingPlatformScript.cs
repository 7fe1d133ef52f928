/*
 * Moves this object round a horizontal circle of m_radius about m_pivotGO, raised by
 * m_heightOffset, one turn per m_timeForOneRevolution seconds, which must be non-zero.
 */
using UnityEngine;

public class CirclingPlatformScript : MonoBehaviour
{
	public GameObject m_pivotGO;
	public float m_radius;
	float m_time;
	public float m_timeForOneRevolution;
	public float m_phase = 0.0f;
	public float m_heightOffset = 0.0f;
	public bool m_reverse = false;

	// Use this for initialization
	void Start()
	{
		m_time = 0.0f;
		Update();
	}

	// Update is called once per frame
	void Update()
	{
		m_time += Time.deltaTime;

		// m_phase is a fraction of a turn: with a 4 s period and phase 0.25, time 0 gives 90
		// degrees. m_reverse turns the other way.
		float stime = m_time + m_phase * m_timeForOneRevolution;
		float perOne = stime / m_timeForOneRevolution;
		float angle = perOne * 360.0f;
		if (m_reverse)
		{
			angle *= -1.0f;
		}
		Vector3 offset = new Vector3(0.0f, m_heightOffset, m_radius);
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
		offset = q * offset;
		transform.position = m_pivotGO.transform.position + offset;
	}
}
