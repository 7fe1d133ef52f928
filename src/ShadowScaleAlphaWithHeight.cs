/*
 * Each frame, fades its renderer's material alpha with the target's height. The alpha is
 * m_maximumAlpha at or below m_minimumY and m_minimumAlpha at or above m_maximumY, blended in
 * between.
 */
using UnityEngine;

public class ShadowScaleAlphaWithHeight : MonoBehaviour
{
    public GameObject targetGO;
    public float m_minimumY;
    public float m_maximumY;
    public float m_minimumAlpha;
    public float m_maximumAlpha;
    
    private void Start()
    {
    }
    
    private void Update()
    {
        Color color = this.renderer.material.color;
        float targetY = this.targetGO.transform.position.y;
        float heightAboveMinimum = targetY - this.m_minimumY;
        float clampedHeight = Mathf.Max(heightAboveMinimum, 0.0f);
        float heightRange = this.m_maximumY - this.m_minimumY;
        // Example: a Y range of 0 to 10 with the target at 2.5 gives lowness 0.75, so alphas of
        // 0.8 and 0.2 blend to 0.65.
        float lowness = (heightRange - clampedHeight) / heightRange;
        float maximumWeight = Mathf.Clamp(lowness, 0f, 1f);
        float minimumWeight = 1f - maximumWeight;
        float alpha = maximumWeight * this.m_maximumAlpha + minimumWeight * this.m_minimumAlpha;
        color.a = alpha;
        this.renderer.material.color = color;
    }
}
