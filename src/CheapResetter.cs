using UnityEngine;

public class CheapResetter : MonoBehaviour
{
	private float m_resetTimer;
	
	// Use this for initialization
	void Start ()
	{
		m_resetTimer = 0.0f;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		bool touched = false;
		
		if(Input.GetMouseButton(0) && Input.GetMouseButton(1)) {
			touched = true;
		}
		
		if(touched) {
			m_resetTimer += Time.deltaTime;
		}
		else {
			m_resetTimer = 0.0f;
		}
		
		// Holding both mouse buttons for over a second reloads the current level. Releasing either
		// one restarts the count.
		if(m_resetTimer > 1.0f) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
