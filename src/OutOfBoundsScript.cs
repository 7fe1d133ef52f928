/*
 * Reports the helicopter leaving this trigger volume: GameMonitorScript is notified and the
 * out-of-bounds sound plays. Start caches the helicopter and the GameMonitor and OOBSFXer objects,
 * which it finds by name.
 */
using UnityEngine;

public class OutOfBoundsScript : MonoBehaviour
{
    GameObject m_heliGO = null;
    GameMonitorScript m_gameMonitorScript;
    PlayAudio m_OOBAudioScript;

    private void Start()
    {
        m_heliGO = HeliSpawnerScript.getHeli();
        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
        m_OOBAudioScript = GameObject.Find("OOBSFXer").GetComponent("PlayAudio") as PlayAudio;
    }

    void OnTriggerExit(Collider other)
    {
        // Any other collider leaving the volume is ignored.
        if (other.gameObject == m_heliGO)
        {
            m_gameMonitorScript.notifyOutOfBounds();
            m_OOBAudioScript.TriggerSound(); // Play OOB warning sound
        }
    }
}
