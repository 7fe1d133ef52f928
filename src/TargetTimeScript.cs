/*
 * Shows, at the start of a level, the goal for the next missing star. An info bar above it names
 * the world, level, target and best time and shows the three stars already earned. Start gathers
 * fonts, level data and textures once. The banner stays fully visible until GameMonitorScript
 * reports active; then Update advances an eased progress from 0 to 1 over 0.6 seconds and
 * deactivates the object. OnGUI uses that progress to slide the bottom panel off-screen, and
 * DrawInfoBar to slide and fade the top bar.
 */
using UnityEngine;

public class TargetTimeScript : MonoBehaviour
{

	Font m_bigText;
	Font m_smallText;
	float m_targetTime;
	float m_timer;
	float m_progress;

	Texture m_starTexture;
	Texture m_starMissingTexture;
	Texture m_blankTexture;


	bool m_starComplete;
	bool m_starPerfect;
	bool m_starFast;

	GameMonitorScript m_gameMonitorScript;

	float m_scale = 1.0f;
	string m_difficultyName = "";
	string m_levelName = "";

	// Use this for initialization
	void Start()
	{
		// In preview mode the object is switched off before anything loads, so Update and OnGUI do
		// not run.
		if (SuperCore.instance().isPreviewMode())
		{
			gameObject.SetActive(false);
			return;
		}

		ScreenHandler.poke();

		m_scale = ScreenHandler.getScale();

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

		m_timer = 0;
		m_progress = 0;

		m_targetTime = SuperCore.instance().getLevelTargetTime();
		m_levelName = SuperCore.instance().getChosenLevelName();
		m_difficultyName = LevelHandler.getWorldName(SuperCore.instance().getChosenWorld());


		// Star flags are read once here, so a star earned during this level does not change the
		// banner.
		m_starComplete = SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
		m_starPerfect = SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
		m_starFast = SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());

		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;
		m_blankTexture = ResultsMenuSystem.Instance.g_blankTexture;

		// The lookup is by object name; Update relies on this reference on every frame.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
	}

	// Update is called once per frame
	void Update()
	{
		// Progress stays 0, keeping the banner fully shown, until the game monitor becomes active.
		if (m_gameMonitorScript.isActive())
		{
			m_timer += Time.deltaTime;

			m_progress = 1.0f;

			// After 0.6 seconds the object deactivates itself, which also ends OnGUI drawing.
			// Until then progress follows the eased value of the elapsed time.
			float timeFrac = m_timer / 0.6f;
			if (timeFrac > 1.0f)
			{
				gameObject.SetActive(false);
			}
			else
			{
				m_progress = dalberenUtility.easeIn(m_timer, 0, 1.0f, 0.6f);
			}
		}
	}

	void OnGUI()
	{
		if (Event.current.type.Equals(EventType.Repaint))
		{
			// Nothing is drawn once progress reaches 1.
			if (m_progress < 1.0f)
			{
				// This is the skin's shared Label style, so the alignment and font set here carry
				// over to later GUI code. Each block here sets the values it needs.
				GUIStyle labelStyle = GUI.skin.GetStyle("Label");
				labelStyle.alignment = TextAnchor.MiddleCenter;

				float menuWidth = ScreenHandler.getScreenWidth() * 1;

				labelStyle.font = m_bigText;


				string target = dalberenUtility.timeToString(m_targetTime);

				float bestTime = SuperCore.instance().getLevelTime(SuperCore.instance().getChosenLevel());

				string best;
				// A stored time of 0 or less is shown as having no best time yet.
				if (bestTime > 0)
				{
					best = dalberenUtility.timeToString(bestTime);
				}
				else
				{
					best = "NOT SET";
				}

				string title = null;
				string subtitle = null;
				string title3 = null;

				// The goal shown is that of the first star still missing, in the order complete,
				// perfect, fast; with all three earned it asks the player to beat the best time.
				if (!m_starComplete)
				{
					subtitle = "Complete Level";
					title3 = "Collect All Gems, Then Land On Pad!!";
				}
				else if (!m_starPerfect)
				{
					subtitle = "Avoid Collisions";
					title3 = "Each Collision Adds +1s Penalty!!";
				}
				else if (!m_starFast)
				{
					subtitle = "Beat Target: " + target;
					title3 = "Without Colliding!!";
				}
				else
				{
					subtitle = "Beat Best Time: " + best;
					title3 = "You Can Do It!!";
				}

				labelStyle.font = m_bigText;

				// The panel height is 20% of the screen, and its top sits at height - backHeight *
				// (1 - progress). On a 1000-pixel screen it starts at 800 and reaches 1000, off
				// the bottom, as progress hits 1.
				float backHeight = ScreenHandler.getScreenHeight() * 0.2f;

				GUI.color = new Color(0, 0, 0, 0.3f);
				GUI.DrawTexture(new Rect(0, ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)), Screen.width, backHeight), m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

				// Each ratio places a line's vertical centre as a fraction of the panel height
				// below its top. The label rect starts half a panel above that point and is one
				// panel tall, so with backHeight 200 the subtitle (0.35) is centred 70 pixels
				// below the panel top.
				float title1AmountR = 0.5f;
				float title2AmountR = 0.35f;
				float title3AmountR = 0.7f;

				if (title != null)
				{
					GUI.color = new Color(0, 0, 0, 1);
					GUI.Label(new Rect(0, 2 + ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)) - backHeight * 0.5f + (backHeight * title1AmountR), menuWidth, backHeight), title);

					GUI.color = new Color(1f, 1f, 1f, 1f);
					GUI.Label(new Rect(0, ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)) - backHeight * 0.5f + (backHeight * title1AmountR), menuWidth, backHeight), title);
				}

				if (subtitle != null)
				{
					// Each line is drawn in black 2 pixels lower first, then in white on top,
					// giving a drop shadow.
					GUI.color = new Color(0, 0, 0, 1);
					GUI.Label(new Rect(0, 2 + ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)) - backHeight * 0.5f + (backHeight * title2AmountR), menuWidth, backHeight), subtitle);

					GUI.color = new Color(1f, 1f, 1f, 1f);
					GUI.Label(new Rect(0, ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)) - backHeight * 0.5f + (backHeight * title2AmountR), menuWidth, backHeight), subtitle);
				}

				if (title3 != null)
				{
					labelStyle.font = m_smallText;

					GUI.color = new Color(0, 0, 0, 1);
					GUI.Label(new Rect(0, 2 + ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)) - backHeight * 0.5f + (backHeight * title3AmountR), menuWidth, backHeight), title3);

					GUI.color = new Color(1f, 1f, 1f, 1f);
					GUI.Label(new Rect(0, ScreenHandler.getScreenHeight() - (backHeight * (1.0f - m_progress)) - backHeight * 0.5f + (backHeight * title3AmountR), menuWidth, backHeight), title3);
				}

				DrawInfoBar();
			}
		}
	}

	/// <summary>
	/// Draws the top bar with alpha 1 - progress, lifting it by up to 10% of screen height as
	/// progress goes from 0 to 1.
	/// </summary>
	void DrawInfoBar()
	{
		float infoBarAlpha = 1.0f - m_progress;
		float backingAlpha = 1.0f - m_progress;

		float infoBarOffset = m_progress * ScreenHandler.getScreenHeight() * -0.1f;
		// The bar is 6% of screen height; its label is inset from the left edge by a third of
		// that.
		float menuBarHeight = ScreenHandler.getScreenHeight() * 0.06f;

		GUI.color = new Color(0, 0, 0, infoBarAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0, 0 + infoBarOffset, Screen.width, menuBarHeight), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.UpperLeft;
		labelStyle.font = m_bigText;

		float menuWidth = ScreenHandler.getScreenWidth() * 1;
		float namesVertOffset = 0 * m_scale;

		// The displayed number is the index plus one, so index 0 shows as level 1.
		int level = LevelHandler.worldGetLevelIndex(SuperCore.instance().getChosenWorld(), SuperCore.instance().getChosenLevel()) + 1;

		string t = dalberenUtility.timeToString(SuperCore.instance().getLevelTargetTime());
		float b = SuperCore.instance().getLevelTime(SuperCore.instance().getChosenLevel());
		string bt;

		if (b > 0)
		{
			bt = dalberenUtility.timeToString(b);
		}
		else
		{
			bt = "NOT SET";
		}

		string labelContent = m_difficultyName + " " + level + "  /  " + m_levelName + "  /  TARGET: " + t + "  /  BEST: " + bt;

		float namesY = namesVertOffset + infoBarOffset;

		labelStyle.font = m_smallText;
		labelStyle.font = m_smallText;
		namesY = 0;
		labelStyle.alignment = TextAnchor.MiddleLeft;
		GUI.color = new Color(1f, 1f, 1f, infoBarAlpha);
		GUI.Label(new Rect(menuBarHeight * 0.33f, namesY + infoBarOffset, menuWidth, menuBarHeight), labelContent);

		// Star slots scale with the texture: with m_scale 1 and a 256-pixel-wide star, each slot
		// is 20.48 pixels wide with a 2.048-pixel gap, and the row ends 10 pixels from the right
		// edge.
		float gemBoxScale = m_scale * 0.08f;
		float vertMenuOffset = m_scale * 10;

		float gemBoxSize = m_starTexture.width * gemBoxScale;

		float gemBoxGap = gemBoxSize * 0.1f;

		float gemBoxHeight = m_starTexture.height * gemBoxScale;



		GUI.color = new Color(1, 1, 1, backingAlpha);
		labelStyle.font = m_bigText;
		bool starOne = m_starComplete;

		GUI.color = new Color(1, 1, 1, backingAlpha);
		Texture starTexture = null;
		if (starOne)
		{
			starTexture = m_starTexture;
		}
		else
		{
			starTexture = m_starMissingTexture;
		}

		// Three slots run leftward from that edge: the completion star is leftmost, the perfect
		// star in the middle and the fast star rightmost, each centred vertically in the bar.
		float gemBoxXThree = ScreenHandler.getScreenWidth() - vertMenuOffset - gemBoxSize - gemBoxGap - gemBoxSize - gemBoxGap - gemBoxSize;
		float gemBoxYThree = menuBarHeight * 0.5f - gemBoxHeight * 0.5f;
		Rect gemRectThree = new Rect(gemBoxXThree, gemBoxYThree + infoBarOffset, gemBoxSize, gemBoxHeight);
		GUI.DrawTexture(gemRectThree, starTexture, ScaleMode.StretchToFill, true);



		bool starTwo = m_starPerfect;

		GUI.color = new Color(1, 1, 1, backingAlpha);
		Texture starTextureTwo = null;
		if (starTwo)
		{
			starTextureTwo = m_starTexture;
		}
		else
		{
			starTextureTwo = m_starMissingTexture;
		}

		float gemBoxXTwo = ScreenHandler.getScreenWidth() - vertMenuOffset - gemBoxSize - gemBoxGap - gemBoxSize;
		float gemBoxYTwo = menuBarHeight * 0.5f - gemBoxHeight * 0.5f;
		Rect gemRectTwo = new Rect(gemBoxXTwo, gemBoxYTwo + infoBarOffset, gemBoxSize, gemBoxHeight);
		GUI.DrawTexture(gemRectTwo, starTextureTwo, ScaleMode.StretchToFill, true);



		bool starThree = m_starFast;

		GUI.color = new Color(1, 1, 1, backingAlpha);
		Texture starTextureThree = null;
		if (starThree)
		{
			starTextureThree = m_starTexture;
		}
		else
		{
			starTextureThree = m_starMissingTexture;
		}

		float gemBoxX = ScreenHandler.getScreenWidth() - vertMenuOffset - gemBoxSize;
		float gemBoxY = menuBarHeight * 0.5f - gemBoxHeight * 0.5f;
		Rect gemRect = new Rect(gemBoxX, gemBoxY + infoBarOffset, gemBoxSize, gemBoxHeight);
		GUI.DrawTexture(gemRect, starTextureThree, ScaleMode.StretchToFill, true);
	}
}
