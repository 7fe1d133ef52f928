/*
 * Bobs the object up and down in a sine wave about its starting local height, with m_phase
 * shifting the wave by that fraction of one cycle.
 */
using UnityEngine;

public class BobbingPlatformScript : MonoBehaviour {
	
	public float m_amplitude;
	public float m_frequencyIsh;
	
	public float m_phase;
	
	Vector3 m_originalLocalPosition;
	
	float m_time;

	// Use this for initialization
	void Start () {
		m_originalLocalPosition = transform.localPosition;
		
		m_time = 0.0f;
		// Runs one step at once, so the first rendered frame already shows the bobbed position.
		Update();
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_time += Time.deltaTime;
		Vector3 localPosition = transform.localPosition;
		
		float wavelength = 1.0f / m_frequencyIsh;
		
		float a = (m_time + (m_phase * wavelength)) * 6.284f;
		localPosition.y = m_originalLocalPosition.y + (Mathf.Sin(a * m_frequencyIsh) * m_amplitude);
		
		transform.localPosition = localPosition;
	}
}
