/*
 * Adds up frame time from Start and, once the total passes m_pauseTime, sets Time.timeScale to 0,
 * which freezes scaled game time.
 */
using UnityEngine;

public class ScreenGrabPauser : MonoBehaviour
{
    private float time;
    public float m_pauseTime = 0.5f;
    
    private void Start()
    {
        this.time = 0.0f;
    }
    
    private void Update()
    {
        this.time += Time.deltaTime;
        if (this.time <= this.m_pauseTime)
            return;
        Time.timeScale = 0.0f;
    }
}
