/*
 * Sets its renderer's material alpha to m_alpha once at Start and keeps the colour's RGB.
 */
using UnityEngine;

public class SetShadowAlpha : MonoBehaviour
{
    public float m_alpha = 1f;
    
    private void Start()
    {
        Color color = this.renderer.material.color;
        color.a = this.m_alpha;
        this.renderer.material.color = color;
    }
}
