/*
 * Moves an object in and out from its parent along its horizontal offset, following an animation
 * curve, while the game is active or in preview mode.
 */
using UnityEngine;

public class ExpanderScript : MonoBehaviour
{
	public AnimationCurve m_movementCurve;
	public float m_frequency		= 2.0f;
	public float m_maximumScale		= 2.0f;

	float m_timer;
	
	Vector3 m_originalOffset        = Vector3.zero;
	Vector3 m_parentPosition        = Vector3.zero;

	GameMonitorScript m_gameMonitorScript;

	
	void Awake()
	{
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
	}

	void Start()
	{
		// The parent position and offset are taken once and the vertical part is dropped, so the
		// object stays level with the parent; a curve value of 1 doubles the offset.
		m_parentPosition = transform.parent.position;
		m_originalOffset = transform.position - m_parentPosition;
		m_originalOffset.y = 0;
	}
	
	void Update()
	{
		if(m_gameMonitorScript)
		{
			if(m_gameMonitorScript.isActive() || SuperCore.instance().isPreviewMode())
			{
				m_timer += Time.deltaTime;
				
				float result = m_movementCurve.Evaluate(m_timer * m_frequency);
				
				transform.position = m_parentPosition + (m_originalOffset * (1.0f + result));
			}
		}
	}
}
