/*
 * Tracks the helicopter against this trigger volume. Entering clears the out-of-bounds warning on
 * GameMonitorScript, leaving raises it, and any other collider is ignored.
 */
using UnityEngine;


public class OutOfBoundsWarningScript : MonoBehaviour
{
    GameObject m_heliGO = null;
    GameMonitorScript m_gameMonitorScript;

    /// <summary>
    /// Caches the helicopter from HeliSpawnerScript and the GameMonitor object by name, so both
    /// must exist when Start runs.
    /// </summary>
    private void Start()
    {
        m_heliGO = HeliSpawnerScript.getHeli();
        m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject==m_heliGO)
        {
            // Prime
            m_gameMonitorScript.unnotifyOutOfBoundsWarning();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == m_heliGO)
        {
            // Go
            m_gameMonitorScript.notifyOutOfBoundsWarning();
        }
    }
}
