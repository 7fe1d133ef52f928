/*
 * Moves m_mike around an ellipse centred on the world origin, with vertical bobbing and a banked
 * orientation, all driven by the accumulated m_time.
 */
using UnityEngine;

public class TitleMikeMoverScript : MonoBehaviour
{
	public GameObject m_mike;
	float m_time;

	public float m_revolutionTime = 3;
	public float m_radius = 10;
	public float m_inOutSquish = 0.4f;
	public float m_height = 2;
	public float m_bobFrequency = 1.2f;
	public float m_bobOffset = 0.3f;

	public float m_tiltForwards = 20;
	public float m_tiltIn = 0.6f;
	public float m_tiltSteer = 10;

	// Use this for initialization
	void Start ()
	{
		m_time = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float mikeRotation = m_time / m_revolutionTime;
		// Converts time into degrees: with 1.5 s elapsed and m_revolutionTime 3, the angle is 180.
		mikeRotation *= 360;

		Vector3 dir = new Vector3(0, 0, 1);
		Quaternion r = Quaternion.AngleAxis(mikeRotation, Vector3.up);
		dir = r * dir;

		Vector3 normal = dir;
		Vector3 up = Vector3.up;
		// The tangent to the circle, perpendicular to the radial direction; the three tilts below
		// bank it.
		Vector3 forward = Vector3.Cross(normal, up);

		Quaternion tiltFor = Quaternion.AngleAxis(m_tiltForwards, normal);
		up = tiltFor * up;
		forward = tiltFor * forward;

		Quaternion tiltIn = Quaternion.AngleAxis(m_tiltIn, forward);
		up = tiltIn * up;

		Quaternion tiltSteer = Quaternion.AngleAxis(m_tiltSteer, up);
		forward = tiltSteer * forward;

		

		dir *= m_radius;
		// Flattens the circle into an ellipse: radius 10 with squish 0.4 gives z in ±4 while x
		// spans ±10.
		dir.z = dir.z * m_inOutSquish;
		dir.y = dir.y + (m_height + Mathf.Sin(m_time * 6.284f / m_bobFrequency) * m_bobOffset);

		m_mike.transform.position = dir;
		m_mike.transform.rotation = Quaternion.LookRotation(forward, up);
		m_time += Time.deltaTime;
	}
}
