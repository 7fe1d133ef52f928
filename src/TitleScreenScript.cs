/*
 * Shows the title screen's flashing "Press Any Key To Begin" prompt and, on a touch release, loads
 * the next scene. Start resets the timer, touch monitor, time scale and sky materials, and picks a
 * prompt font by screen size. Update advances the flash timer and reads input. OnGUI uses that
 * timer to set the prompt's alpha.
 */
using UnityEngine;

public class TitleScreenScript : MonoBehaviour
{
	private float m_timer = 0.0f;
	private SimpleTouchMonitor m_touchmonitor;
	private Font m_bigText;
	/// <summary>
	/// Captured in Start so that the iPhone branch of Update can put it back before leaving the
	/// scene.
	/// </summary>
	private int m_originalAASetting = 0;

	private void Start ()
	{
		m_timer = 0.0f;
		m_touchmonitor = new SimpleTouchMonitor ();
		m_touchmonitor.reset ();
		
		// Puts time back to normal speed, since UnlockMenu drives Time.timeScale from its curve
		// before it can load this scene.
		Time.timeScale = 1.0f;
		ScreenHandler.poke ();
		
		// Small screens get the 40 font, large ones 80, and every other type 60.
		if (ScreenHandler.getScreenType () == ScreenHandler.ScreenType.ScreenTypeSmall) {
			m_bigText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
		} else if (ScreenHandler.getScreenType () == ScreenHandler.ScreenType.ScreenTypeLarge) {
			m_bigText = (Font)Resources.Load ("Fonts/Asap80/Asap80");
		} else {
			m_bigText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
		}
		
		m_originalAASetting = QualitySettings.antiAliasing;
		LevelColourScript.SetMaterials (LevelColourScript.SkyType.Default);
	}
	
	private void Update ()
	{
		m_timer += Time.deltaTime;
		m_touchmonitor.update ();
		
		bool quit = false;
		if (Input.GetButtonDown ("Back")) {
			quit = true;
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			quit = true;
		}
		
		// Quitting takes priority, so a touch released in the same frame as Back or Escape starts
		// no scene.
		if (quit) {
			Application.Quit ();
		} else if (m_touchmonitor.wasReleased ()) {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				QualitySettings.antiAliasing = m_originalAASetting;
			}
			
			// An unshown game completion comes first; otherwise any unshown unlocks go to
			// UnlockScene, and with none left the menu loads.
			if (SuperCore.instance ().isGameComplete () && !SuperCore.instance().hasGameCompleteBeenShown()) {
				Application.LoadLevel ("GameCompleteScene");
			} else if (SuperCore.instance ().getUnshownUnlockCount () == 0) {
				Application.LoadLevel ("MenuScene");
			} else {
				Application.LoadLevel ("UnlockScene");
			}
		}
		
		MouseCursorScript.Update ();
	}
	
	private void OnGUI ()
	{
		// Drawing only on Repaint skips the layout and input passes, so each label is drawn once
		// per frame.
		if (Event.current.type != EventType.Repaint) {
			return;
		}

		float width = Screen.width * 1.0f;
		float height = Screen.height * 0.2f;
		GUIStyle labelStylePrompt = GUI.skin.GetStyle ("Label");
		labelStylePrompt.alignment = TextAnchor.MiddleCenter;
		labelStylePrompt.font = m_bigText;

		float flashPeriodSeconds = 0.6f;
		float alphaMinScale = 0.1f;
		float alphaMaxScale = 1.0f - alphaMinScale;
		// The sine term goes from 0 to 2, so alpha runs from 0.1 to 0.1 + 0.9 = 1.0. The argument
		// is timer × 2π × 0.6, which gives one full cycle about every 1.67 s.
		float alpha = (1.0f + Mathf.Sin (m_timer * 2.0f * 3.142f * flashPeriodSeconds)) * 0.5f * alphaMaxScale + alphaMinScale;

		string text = "Press Any Key To Begin";
		labelStylePrompt.font = m_bigText;
		labelStylePrompt.alignment = TextAnchor.MiddleCenter;
		// The shadow copy sits 2 pixels lower in black, and squaring alpha makes it fade faster
		// than the text (0.1 gives 0.01).
		GUI.color = new Color (0, 0, 0, alpha * alpha);
		GUI.Label (new Rect (ScreenHandler.getScreenWidth () * 0.5f - width * 0.5f, 2 + ScreenHandler.getScreenHeight () - labelStylePrompt.lineHeight * 1.2f - height * 0.5f, width, height), text);
		GUI.color = new Color (1, 1, 1, alpha);
		GUI.Label (new Rect (ScreenHandler.getScreenWidth () * 0.5f - width * 0.5f, ScreenHandler.getScreenHeight () - labelStylePrompt.lineHeight * 1.2f - height * 0.5f, width, height), text);
	}
}
