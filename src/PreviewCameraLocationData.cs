/*
 * Holds inspector-set orbit settings for one preview camera location. On Start the orbit target is
 * replaced by this object's own position.
 */
using UnityEngine;

public class PreviewCameraLocationData : MonoBehaviour
{
    public float m_initialOffset;
    public Vector3 m_target;

    public int m_order;
    public float m_radius = 50.0f;
    public float m_height = 30.0f;

    public float m_timeForOneRevolution = 10.0f;

    public float m_duration = 5.0f;

    // Use this for initialization
    void Start()
    {
        m_target = gameObject.transform.position;

    }
}
