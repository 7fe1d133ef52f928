using UnityEngine;

public class SwitchRepeatDelayScript : MonoBehaviour
{
	public GameObject m_target;
	float m_timer;
	public float m_switchDelay = 0.3f;


	// Use this for initialization
	void Start ()
	{
		m_timer = -1;
	}

	void OnSwitch()
	{
		m_timer = m_switchDelay;
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_timer >= 0)
		{
			m_timer -= Time.deltaTime;
			if (m_timer < 0)
			{
				m_target.SendMessage("OnSwitch");
			}
		}
	}
}
