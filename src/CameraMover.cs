using UnityEngine;

public class CameraMover : MonoBehaviour {
	
	public Vector3 m_cameraOffsetDirection = new Vector3(1.0f, 0.6f, -1.0f);
	
	public float m_distanceFromChopper = 4.65f;

	Vector3 m_originalOffset;
	GameObject m_heliGO;
	
	private GameMonitorScript m_gameMonitorScript;
	
	private float m_originalFOV;
	
	// Use this for initialization
	void Start () {
		
		m_heliGO = HeliSpawnerScript.getHeli();
		
		// Normalizing means m_distanceFromChopper alone sets how far the camera sits.
		m_cameraOffsetDirection.Normalize();
		m_originalOffset = m_cameraOffsetDirection * m_distanceFromChopper;
		
		// A GameMonitor object with this script must exist, or Update throws.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		
		m_originalFOV = this.camera.fieldOfView;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(null != m_heliGO)
		{
			// The offset stays fixed in world space, so the camera never orbits with the chopper.
			transform.position = m_heliGO.transform.position + m_originalOffset;
		
			transform.LookAt(m_heliGO.transform.position);
		}
		
		float endOfGameSlowDownDuration = m_gameMonitorScript.getEndOfGameTime();
		if(endOfGameSlowDownDuration > 0.0f) {

			float duration = 0.6f;
			// Over the first 0.6 seconds of end-of-game time, the FOV eases from the original to
			// half of it. For example, 60 goes to 30.
			endOfGameSlowDownDuration = Mathf.Clamp(endOfGameSlowDownDuration, 0f, duration);
			
			float howFar = endOfGameSlowDownDuration / duration;
			
			float mult = 1.0f;
			float end = 1.0f + (howFar * mult);
			float ft = m_originalFOV * (1.0f / end);
			
			
			float endxx = 1.0f + (1.0f * mult);
			float fty = m_originalFOV * (1.0f / endxx);
			
			ft = dalberenUtility.easeIn(endOfGameSlowDownDuration, m_originalFOV, fty, duration); // HACK: doesn't do anything very different from easeOut (which is good)
			ft = dalberenUtility.easeOut(endOfGameSlowDownDuration, m_originalFOV, fty, duration); // HACK: doesn't do anything very different from easeIn (which is good)
			
			camera.fieldOfView = ft;
		}
	}
}
