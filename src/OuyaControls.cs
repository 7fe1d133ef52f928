using UnityEngine;

/// <summary>
/// Class to handle Ouya-specific controls and normalise logic
/// </summary>
public static class OuyaControls
{
    public static bool m_OPressed, m_UPressed, m_YPressed, m_APressed;
    public static bool m_ODown, m_UDown, m_YDown, m_ADown;
    public static float m_leftStickX, m_leftStickY, m_rightTrigger;

    /// <summary>
    /// Resets these values to the default state. Call this before any Unity Input class component
    /// </summary>
    public static void Reset()
    {
        // Only the button flags are cleared here. The stick axes and right trigger keep whatever
        // values they last held.
        m_OPressed = false;
        m_UPressed = false;
        m_YPressed = false;
        m_APressed = false;

        m_ODown = false;
        m_UDown = false;
        m_YDown = false;
        m_ADown = false;
    }

    static public void Update(float axisLSX, float axisLSY, float rightTrigger, bool OButtonState, bool UButtonState, bool YButtonState, bool AButtonState)
    {
    }
}
