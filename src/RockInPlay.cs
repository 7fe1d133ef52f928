/*
 * Turns or rocks its object each frame, but only while the GameMonitor object's script reports
 * active or preview mode is on. The axis flags are checked in the order up, forward, right, and up
 * defaults to true. With local axes and the right flag, it swings the local X angle instead of
 * spinning.
 */
using UnityEngine;

public class RockInPlay : MonoBehaviour
{
    public float speed;
    public bool m_aroundUp = true;
    public float m_maximumDeflection;
    private GameMonitorScript m_gameMonitorScript;
    public bool m_aroundForward;
    public bool m_aroundRight;
    public float m_offset;
    public bool m_localAxes;
    private float m_timer;
    
    private void Awake()
    {
        this.m_timer = 0.0f;
        this.m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
    }
    
    private void Update()
    {
        if (!this.m_gameMonitorScript)
            return;
        if (!this.m_gameMonitorScript.isActive() && !SuperCore.instance().isPreviewMode())
            return;
        this.m_timer += Time.deltaTime;
        if (this.m_localAxes)
        {
            if (this.m_aroundUp)
                this.transform.Rotate(this.transform.up * Time.deltaTime * this.speed, Space.Self);
            else if (this.m_aroundForward)
                this.transform.Rotate(this.transform.forward * Time.deltaTime * this.speed, Space.Self);
            else if (this.m_aroundRight)
            {
                Vector3 localEulerAngles = this.transform.localEulerAngles;
                // The angle is sin(timer × speed) × maximum deflection. With speed 2 and
                // deflection 10, it peaks at 10 degrees near 0.79 s and repeats about every 3.14
                // s. The timer only advances while the guard passes.
                this.transform.localEulerAngles = new Vector3(Mathf.Sin(this.m_timer * this.speed) * this.m_maximumDeflection, localEulerAngles.y, localEulerAngles.z);
            }
        }
        else if (this.m_aroundUp)
            this.transform.Rotate(Vector3.up * Time.deltaTime * this.speed, Space.Self);
        else if (this.m_aroundForward)
            this.transform.Rotate(Vector3.forward * Time.deltaTime * this.speed, Space.Self);
        else if (this.m_aroundRight)
            this.transform.Rotate(Vector3.right * Time.deltaTime * this.speed, Space.Self);
    }
}
