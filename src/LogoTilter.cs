/*
 * Shows the 3D titles when anti-aliasing is on and the 2D titles otherwise, then sways this
 * object's yaw around 180 degrees.
 */
using UnityEngine;

public class LogoTilter : MonoBehaviour {
	public float m_revolutionTime = 3.0f;
	public float m_radius = 10.0f;
	public float m_inOutSquish = 0.4f;
	public float m_height = 2.0f;

	public float m_bobFrequency = 1.2f;
	public float m_bobOffset = 0.3f;

	public float m_tiltForwards = 20.0f;
	public float m_tiltIn = 0.6f;
	public float m_tiltSteer = 10.0f;

	private float m_time;

	public GameObject m_3dTitles;
	public GameObject m_2dTitles;


	// Use this for initialization
	void Awake () {
	}
	
	void Start () 
	{
		bool use_2d_titles = false;
		if(QualitySettings.antiAliasing == 0)
		{
			use_2d_titles = true;
		}

		if(use_2d_titles)
		{
			m_3dTitles.SetActive(false);
		}
		else
		{
			m_2dTitles.SetActive(false);
		}

		m_time = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		// 6.284 is about 2π, so the sway repeats every m_bobFrequency seconds. With the defaults,
		// the yaw swings 180 ± 0.3 degrees over 1.2 s.
		float r = 180.0f + (Mathf.Sin(m_time * 6.284f / m_bobFrequency) * m_bobOffset);
		Quaternion q = Quaternion.AngleAxis(r + 0.0f, Vector3.up);
		transform.rotation = q;

		m_time += Time.deltaTime;
	}
}
