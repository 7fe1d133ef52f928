/*
 * Spins its object at speed degrees per second about one chosen axis, but only while the
 * GameMonitor script is active or preview mode is on. Awake first applies a one-off turn of
 * m_offset degrees about that same axis.
 */
using UnityEngine;

public class RotateInPlay : MonoBehaviour
{
    public float speed;
    private GameMonitorScript m_gameMonitorScript;
    public bool m_aroundUp = true;
    public bool m_aroundForward;
    public bool m_aroundRight;
    public float m_offset;
    public bool m_localAxes;
    
    private void Awake()
    {
        // The lookup by name runs once; Update does nothing while the cached script is missing.
        this.m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
        if (this.m_localAxes)
        {
            // The flags are tested in the order up, forward, right, and only the first one set is
            // used; up defaults to true.
            if (this.m_aroundUp)
                this.transform.Rotate(this.transform.up * this.m_offset, Space.Self);
            else if (this.m_aroundForward)
                this.transform.Rotate(this.transform.forward * this.m_offset, Space.Self);
            else if (this.m_aroundRight)
                this.transform.Rotate(this.transform.right * this.m_offset, Space.Self);
        }
        else if (this.m_aroundUp)
            this.transform.Rotate(Vector3.up * this.m_offset, Space.Self);
        else if (this.m_aroundForward)
            this.transform.Rotate(Vector3.forward * this.m_offset, Space.Self);
        else if (this.m_aroundRight)
            this.transform.Rotate(Vector3.right * this.m_offset, Space.Self);
    }
    
    private void Update()
    {
        if (!this.m_gameMonitorScript)
            return;
        if (!this.m_gameMonitorScript.isActive() && !SuperCore.instance().isPreviewMode())
            return;
        // Each frame turns deltaTime × speed degrees; for example, 0.02 s at speed 90 turns 1.8
        // degrees.
        if (this.m_localAxes)
        {
            if (this.m_aroundUp)
                this.transform.Rotate(this.transform.up * Time.deltaTime * this.speed, Space.Self);
            else if (this.m_aroundForward)
                this.transform.Rotate(this.transform.forward * Time.deltaTime * this.speed, Space.Self);
            else if (this.m_aroundRight)
                this.transform.Rotate(this.transform.right * Time.deltaTime * this.speed, Space.Self);
        }
        else if (this.m_aroundUp)
            this.transform.Rotate(Vector3.up * Time.deltaTime * this.speed, Space.Self);
        else if (this.m_aroundForward)
            this.transform.Rotate(Vector3.forward * Time.deltaTime * this.speed, Space.Self);
        else if (this.m_aroundRight)
            this.transform.Rotate(Vector3.right * Time.deltaTime * this.speed, Space.Self);
    }
}
