/*
 * Handles one collectible gem. The first trigger contact from a collider not tagged
 * "NotGemCollider" deactivates the gem, reports the pickup to the game monitor, plays the
 * final-gem sound or the normal sound, and requests a spark at the child named "pickup". Start
 * finds the monitor and both sound players by object name.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour
{
    //private 
    private GameMonitorScript m_gameMonitorScript = null;

    private PlayAudio m_gemPickupAudioScript = null;
    private PlayAudio m_lastGemPickupAudioScript = null;

	private GameObject m_gemGO = null;
    
    // Use this for initialization
    void Start()
	{
        GameObject gameMonitor = GameObject.Find("GameMonitor");
        m_gameMonitorScript = gameMonitor.GetComponent("GameMonitorScript") as GameMonitorScript;

        GameObject pickupSFXer = GameObject.Find("PickupSFXer");
        m_gemPickupAudioScript = pickupSFXer.GetComponent("PlayAudio") as PlayAudio;

        GameObject lastPickupSFXer = GameObject.Find("LastPickupSFXer");
        m_lastGemPickupAudioScript = lastPickupSFXer.GetComponent("PlayAudio") as PlayAudio;

		// When several children are named "pickup" the last one wins; with none, m_gemGO stays
		// null.
		for (int childIndex = 0; childIndex < transform.GetChildCount(); childIndex++)
        {
			Transform child = transform.GetChild(childIndex);

			if (child.name == "pickup") {
				m_gemGO = child.gameObject;
			}
		}
    }
    
    void OnTriggerEnter(Collider other)
	{
		//if this is not a gem collider
		if (other.CompareTag("NotGemCollider")) {
			return;
		}

		//if gem is active
        if (gameObject.activeInHierarchy == true)
        {
            gameObject.SetActive(false);
            m_gameMonitorScript.notifyPickup();

            if (m_gameMonitorScript.areAllPickupsPickedUp() == true)
            {
                m_lastGemPickupAudioScript.TriggerSound();
            }
            else
            {
                m_gemPickupAudioScript.TriggerSound();
            }

            GemPickupScript.instance.requestSpark(m_gemGO.transform.position);
        }
    }
    
}
