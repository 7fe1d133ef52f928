using UnityEngine;

public class TitleCameraScript : MonoBehaviour
{
	public GameObject m_target;
	float m_time;

	// Use this for initialization
	void Start ()
	{
		m_time = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_time += Time.deltaTime;

		transform.LookAt(m_target.transform.position);
	}
}
