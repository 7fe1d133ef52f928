/*
 * Lets the player step through worlds with previous and next buttons, shows the chosen world's
 * name, total time and three star results, and leaves through select or back. Initialise loads
 * fonts, copies shared textures and builds the four buttons; Enter must then run to read the
 * chosen world from SuperCore and restart the buttons before Update and Draw are used. Update
 * writes every world change back to SuperCore at once, and Draw reads the time and stars from
 * SuperCore's chosen world rather than from m_world. Leaving takes two phases: the buttons are
 * asked to exit, and the next menu is returned only once the first button reports inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldSelectMenu : BaseMenu
{
	// menu state

	private Texture m_unpressedNextTexture;
	private Texture m_unpressedPreviousTexture;
	private Texture m_unpressedSelectTexture;
	private Texture m_unpressedBackTexture;
	private Texture m_starTexture;
	private Texture m_starMissingTexture;

	private dalberenButton			m_previousWorldButton;
	private dalberenButton			m_nextWorldButton;
	private dalberenButton			m_selectButton;
	private dalberenButton			m_backButton;
	/// <summary>
	/// Order in this list matters: the previous-world button is added first, and Update polls
	/// m_buttons[0] to decide when the exit transition has finished.
	/// </summary>
	private List<dalberenButton>	m_buttons;

	/// <summary>
	/// True while presses are handled; false from a select or back press until the next Enter.
	/// </summary>
	private bool m_active;
	/// <summary>
	/// Menu picked by select or back, held while the exit transition plays; null while the menu is
	/// active.
	/// </summary>
	private BaseMenu	m_returnMenu;
	private float		m_scale = 1.0f;
	private SuperCore	m_superCore;

	private Font m_bigText;
	private Font m_smallText;

	/// <summary>
	/// Index of the shown world, kept between 0 and getNumberOfWorlds()-1 by the clamp in Update.
	/// </summary>
	private int m_world;

	public WorldSelectMenu()
	{
	}

	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();

		// setup fonts
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}

		// setup textures
		m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
		m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
		m_unpressedSelectTexture = MainMenuSystem.Instance.g_unpressedSelectTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_starTexture = MainMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;

		// setup buttons
		m_buttons = new List<dalberenButton>();

		float scale = ScreenHandler.getScale();
		// Example: at scale 2 with a 64-pixel-high next texture, bottomOffset and nextHeight are
		// both 128, so the arrows are centred at y = 64 + 128 = 192 and select and back at
		// Screen.height - 192.
		int bottomOffset = (int)(64.0f * scale);
		int nextHeight = (int)(m_unpressedNextTexture.height * scale);
		m_previousWorldButton = new dalberenButton(m_unpressedPreviousTexture, (int)(ScreenHandler.getScreenWidth() * 0.15f), nextHeight/2 + bottomOffset);
		m_buttons.Add(m_previousWorldButton);
		m_previousWorldButton.m_scale = scale;
		// Only the two arrows set m_multiPress; all four buttons share the same 1.1 by 2.0 hit
		// scale.
		m_previousWorldButton.m_multiPress = true;
		m_previousWorldButton.m_hitScaleX = 1.1f;
		m_previousWorldButton.m_hitScaleY = 2.0f;
		
		m_nextWorldButton = new dalberenButton(m_unpressedNextTexture, (int)(ScreenHandler.getScreenWidth() * 0.85f), nextHeight/2 + bottomOffset);
		m_buttons.Add(m_nextWorldButton);
		m_nextWorldButton.m_scale = scale;
		m_nextWorldButton.m_multiPress = true;
		m_nextWorldButton.m_hitScaleX = 1.1f;
		m_nextWorldButton.m_hitScaleY = 2.0f;
		
		// Select and back mirror the arrows' distance from the edge but measure it from the
		// bottom, at three quarters and one quarter of the width using integer arithmetic.
		m_selectButton = new dalberenButton(m_unpressedSelectTexture, ScreenHandler.getScreenWidth() * 3/4, Screen.height - (nextHeight/2 + bottomOffset));
		m_buttons.Add(m_selectButton);
		m_selectButton.m_scale = scale;
		m_selectButton.m_hitScaleX = 1.1f;
		m_selectButton.m_hitScaleY = 2.0f;
		
		m_backButton = new dalberenButton(m_unpressedBackTexture, ScreenHandler.getScreenWidth() * 1/4, Screen.height - (nextHeight/2 + bottomOffset));
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 2.0f;
	}

	public override void Enter()
	{
		m_superCore = SuperCore.instance();
		m_world = m_superCore.getChosenWorld();

		// A chosen world of -1 is replaced with world 0 and stored, so Draw, which reads the world
		// back from SuperCore, matches m_world.
		if (m_world == -1)
		{
			m_world = 0;
			m_superCore.setChosenWorld(m_world);
		}

		// Each entry calls Start on every button, including after an earlier exit left them
		// inactive.
		foreach(dalberenButton button in m_buttons)
		{
			if (button != null)
				button.Start();
		}

		// Clearing m_returnMenu and setting m_active makes Update handle presses again.
		m_returnMenu = null;
		m_active = true;
	}

	public override BaseMenu Update(float timeDelta)
	{
		// Returning this keeps the menu current; another menu is returned only after the exit
		// transition ends.
		BaseMenu result = this;

		if (m_active)
		{
			bool closeMenu = false;

			// The break means only the first button reporting a press is handled per frame, and
			// buttons after it skip their Update that frame.
			foreach(dalberenButton button in m_buttons)
			{
				if (button != null && button.Update(timeDelta))
				{
					if (button == m_nextWorldButton)
					{
						// Example with three worlds: at world 2 this gives 3, which the clamp
						// below pulls back to 2, so next on the last world changes nothing.
						m_world++;
					}

					if (button == m_previousWorldButton)
					{
						// At world 0 this gives -1, which the clamp pulls back to 0.
						m_world--;
					}

					// clamp
					m_world = Mathf.Clamp(m_world, 0, LevelHandler.getNumberOfWorlds()-1);
					
					// save off worldNum
					m_superCore.setChosenWorld(m_world);
				
					// The world is stored before select is checked, so SuperCore holds the current
					// world when the level-select menu is returned.
					if (button == m_selectButton)
					{
						closeMenu = true;
						result = MainMenuSystem.Instance.getLevelSelectMenu();
					}

					if (button == m_backButton)
					{
						closeMenu = true;
						result = MainMenuSystem.Instance.getMainMenu();
					}

					break;
				}
			}

			// Every button is asked to exit and the chosen menu is parked, while this menu is
			// still returned so the exit can play over later frames.
			if (closeMenu)
			{
				foreach(dalberenButton button in m_buttons)
				{
					if (button != null)
						button.RequestExit();
				}

				m_returnMenu = result;
				result = this;
				m_active = false;
			}
		}
		else
		{
			// While closing, buttons keep updating so their exits advance, but their presses are
			// ignored.
			foreach (dalberenButton button in m_buttons)
			{
				if (button != null)
					button.Update(timeDelta);
			}

			// m_buttons[0] is the previous-world arrow; once it reports inactive the parked menu
			// is returned.
			if (m_buttons[0].isInactive())
			{
				result = m_returnMenu;
			}
		}

		return result;
	}

	public override void Draw()
	{
		// Stars are drawn at 40% of the screen scale with a gap of a tenth of a star width between
		// them.
		float starScale = m_scale * 0.4f;
		int bottomOffset = (int)(64.0f * m_scale);
		float starWidth = m_starTexture.width * starScale;
		float starPadX = starWidth * 0.1f;
		float starHeight = m_starTexture.height * starScale;
		int nextHeight = (int)(m_unpressedNextTexture.height * m_scale);

		// The skin's shared Label style is changed in place, so its alignment and font stay set
		// for later labels too.
		GUIStyle textStyle = GUI.skin.GetStyle("Label");
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.font = m_bigText;

		float labelWidth = Screen.width * 1.0f;
		float labelHeight = Screen.height * 0.20f;

		// The world name is centred on the same row as the arrow buttons.
		GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.5f - labelWidth * 0.5f, nextHeight/2 + bottomOffset - 0.5f * labelHeight, labelWidth, labelHeight), LevelHandler.getWorldName(m_world));

		// draw total time
		float totalTime = SuperCore.instance().getWorldTime(SuperCore.instance().getChosenWorld());
		// A total of zero or less counts as no time and is shown as a two-line hint instead.
		if (totalTime > 0f)
		{
			string totalText = "TOTAL TIME: " + dalberenUtility.timeToString(totalTime);
			GUI.Label(new Rect(Screen.width * 0.5f - labelWidth * 0.5f, Screen.height * 0.3f - labelHeight * 0.5f, labelWidth, labelHeight), totalText);
		}
		else
		{
			GUI.Label(new Rect(Screen.width * 0.5f - labelWidth * 0.5f, Screen.height * 0.25f - labelHeight * 0.5f, labelWidth, labelHeight), "NO TIME SET");
			// The small font stays on the shared style until the next Draw sets the big font
			// again.
			textStyle.font = m_smallText;
			GUI.Label(new Rect(Screen.width * 0.5f - labelWidth * 0.5f, Screen.height * 0.325f - labelHeight * 0.5f, labelWidth, labelHeight), "(Complete all levels)");
		}

		foreach (dalberenButton button in m_buttons)
		{
			if (button != null)
				button.OnGUI();
		}

		//check to see whether the different stars should be drawn as complete or not
		bool completed = SuperCore.instance().getWorldStarComplete(SuperCore.instance().getChosenWorld());
		bool perfected = SuperCore.instance().getWorldStarPerfect(SuperCore.instance().getChosenWorld());
		bool fastest = SuperCore.instance().getWorldStarFastest(SuperCore.instance().getChosenWorld());
	
		// GUI.color is reset to opaque before each star so a dimmed caption before it does not
		// fade the star.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		Texture starObject = null;
		if (completed)
		{
			starObject = m_starTexture;
		}
		else
		{
			starObject = m_starMissingTexture;
		}

		// Example: screen width 1000, star width 50, pad 5 gives left edges 420, 475 and 530 for
		// the three stars, a row centred on the screen.
		float starX = ScreenHandler.getScreenWidth() * 0.5f - starWidth * 0.5f - starPadX - starWidth;
		float starY = ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f;
		Rect starRect = new Rect(starX, starY, starWidth, starHeight);
		GUI.DrawTexture(starRect, starObject, ScaleMode.StretchToFill, true);

		if (completed)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			// Captions for stars not earned are drawn at 40% alpha.
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		}
		
		Texture textObject = MainMenuSystem.Instance.g_activeCompleteTexture;
		float textWidth = textObject.width * m_scale;
		float textHeight = textObject.height * m_scale;
		// Each caption is centred under its star, 16 scaled pixels below the star's bottom; with
		// the numbers above the first is centred at 500 - 50 - 5 = 445.
		float textX = ScreenHandler.getScreenWidth() * 0.5f - starWidth - starPadX - textWidth * 0.5f;
		float textY = ScreenHandler.getScreenHeight() * 0.5f + starHeight * 0.5f + 16.0f * m_scale;
		Rect textRect = new Rect(textX, textY, textWidth, textHeight);
		GUI.DrawTexture(textRect, textObject, ScaleMode.StretchToFill, true);
		
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		starObject = null;
		if (perfected)
		{
			starObject = m_starTexture;
		}
		else
		{
			starObject = m_starMissingTexture;
		}

		starX = ScreenHandler.getScreenWidth() * 0.5f - starWidth * 0.5f;
		starY = ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f;
		Rect starRect2 = new Rect(starX, starY, starWidth, starHeight);
		GUI.DrawTexture(starRect2, starObject, ScaleMode.StretchToFill, true);

		if (perfected)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		}
		
		textObject = MainMenuSystem.Instance.g_activePerfectTexture;
		textWidth = textObject.width * m_scale;
		textHeight = textObject.height * m_scale;
		// The middle caption is centred on the screen, under the middle star.
		textX = ScreenHandler.getScreenWidth() * 0.5f - textWidth * 0.5f;
		textY = ScreenHandler.getScreenHeight() * 0.5f + starHeight * 0.5f + 16.0f * m_scale;
		Rect textRect2 = new Rect(textX, textY, textWidth, textHeight);
		GUI.DrawTexture(textRect2, textObject, ScaleMode.StretchToFill, true);
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		starObject = null;
		if (fastest)
		{
			starObject = m_starTexture;
		}
		else
		{
			starObject = m_starMissingTexture;
		}

		starX = ScreenHandler.getScreenWidth() * 0.5f + starWidth * 0.5f + starPadX;
		starY = ScreenHandler.getScreenHeight() * 0.5f - starHeight * 0.5f;
		Rect starRect3 = new Rect(starX, starY, starWidth, starHeight);
		GUI.DrawTexture(starRect3, starObject, ScaleMode.StretchToFill, true);

		if (fastest)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		}
		
		textObject = MainMenuSystem.Instance.g_activeFastTexture;
		textWidth = textObject.width * m_scale;
		textHeight = textObject.height * m_scale;
		// The right caption mirrors the left: centred at half the width plus a star width and the
		// pad.
		textX = ScreenHandler.getScreenWidth() * 0.5f + starWidth + starPadX - textWidth * 0.5f;
		textY = ScreenHandler.getScreenHeight() * 0.5f + starHeight * 0.5f + 16.0f * m_scale;
		Rect textRect3 = new Rect(textX, textY, textWidth, textHeight);
		GUI.DrawTexture(textRect3, textObject, ScaleMode.StretchToFill, true);
	}
}
