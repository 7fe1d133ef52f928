/*
 * Keeps this object at a fixed offset from the spawned helicopter each frame. It also shrinks an
 * optional projector's orthographic size as the helicopter climbs, scaling from the size read in
 * Start.
 */
using UnityEngine;

public class AttachScript : MonoBehaviour {
	private GameObject parentGO;
	public Vector3 m_offset;
	private HeliController m_heliController;

	public GameObject m_projectorGO;
	private Projector m_projector;
	private float m_originalOSize = 0.8f;
	private float m_scale = 1.0f;
	
	
	// Use this for initialization
	void Start () { 
		// Start needs HeliSpawnerScript.getHeli to return an object, because Update reads its
		// transform every frame.
		parentGO = HeliSpawnerScript.getHeli();
		m_heliController = parentGO.GetComponent<HeliController>();
		
		if(m_projectorGO) {
			m_projector = m_projectorGO.GetComponent<Projector>();
			m_originalOSize = m_projector.orthographicSize;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = parentGO.transform.position + m_offset;
		
		float altitude = 0.0f;
		if(m_heliController != null) {
			altitude = m_heliController.GetAltitude();
		}
		
		float lowAltitude = 0.6f;
		float highAltitude = 4.0f;
		float minScale = 0.3f;
		float maxScale = 1.0f;
		
		// Maps altitude to 0..1 between the low and high marks; e.g. 2.3 gives (2.3-0.6)/3.4 =
		// 0.5, so newScale = 0.65.
		float na = (altitude - lowAltitude) / (highAltitude - lowAltitude);
		na = Mathf.Clamp(na, 0.0f, 1.0f);
		
		float newScale = Mathf.Lerp(maxScale, minScale, na);
		// Moves a third of the way toward the target each frame, so the size eases instead of
		// snapping.
		m_scale = Mathf.Lerp(m_scale, newScale, 0.33f);
		
		if(m_projector) {
			m_projector.orthographicSize = m_originalOSize * m_scale;
		}
		
	}
}
