/*
 * Draws the in-level clock at the top right, with the total level time from GameMonitorScript and
 * the target time beneath it. The object turns itself off at the end of Start and is turned back
 * on through show(). While shown, Update eases the display in as the level time grows; after
 * startFade it fades out over 0.6 seconds of real time and hides itself. OnGUI turns the alpha
 * into both transparency and a vertical slide.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour
{
	public static TimerScript instance;

	Font m_bigText;
	Font m_smallText;
	float m_targetTime;

	bool m_fade;
	float m_fadeStart;

	float m_scale = 1.0f;

	float m_alpha = 1.0f;

	GameMonitorScript m_gameMonitorScript;

	/// <summary>
	/// Set in Awake so other scripts can reach the instance through the static field, even after
	/// Start deactivates the object.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		ScreenHandler.poke();

		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;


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

		m_targetTime = SuperCore.instance().getLevelTargetTime();

		m_alpha = 0;

		m_fade = false;

		// Start runs once, so the fonts and target time stay loaded when show() later reactivates
		// the object.
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		if (m_fade)
		{
			float realTimeNow = Time.realtimeSinceStartup;

			float fadeDuration = 0.6f;
			// Measured in real time since startFade, so time scale does not affect it; past 0.6
			// seconds the object hides itself.
			float timeNow = realTimeNow - m_fadeStart;
			float fadeProgress = timeNow / fadeDuration;
			if (fadeProgress > 1.0f)
			{
				hide();
			}
			float time = 0.6f;
			m_alpha = dalberenUtility.easeIn(timeNow, 1, 0, time);
		}
		else
		{
			float time = 0.6f;

			// 0 to 1
			m_alpha = dalberenUtility.easeOut(m_gameMonitorScript.getLevelTime(), 0, 1.0f, time);
		}
	}



	void OnGUI()
	{
		if (Event.current.type.Equals(EventType.Repaint))
		{
			float heightOffset;

			// At alpha 0 the text sits 20% of screen height above its place; at alpha 1 it is in
			// place.
			heightOffset = (1.0f - m_alpha) * ScreenHandler.getScreenHeight() * -0.2f;


			GUIStyle labelStyle = GUI.skin.GetStyle("Label");
			labelStyle.alignment = TextAnchor.UpperRight;

			labelStyle.font = m_bigText;

			float guiWidth = ScreenHandler.getScreenWidth() * 1;
			
			float topBarHeight = labelStyle.lineHeight;

			float timeBarVertOffsetGameTime = 0 * m_scale;
			float timeBarVertOffsetTarget = 20 * m_scale;

			string gameTime = dalberenUtility.timeToString(m_gameMonitorScript.getLevelTime());

			gameTime = dalberenUtility.timeToString(m_gameMonitorScript.getPenaltyTime());

			gameTime = dalberenUtility.timeToString(m_gameMonitorScript.getTotalLevelTime());

			string labelContentGameTime = "Time : " + gameTime;

			string targettime = dalberenUtility.timeToString(m_targetTime);

			string labelContentTargetTime = "Target : " + targettime;

			labelStyle.font = m_bigText;

			// The right-aligned labels are pulled 20 * m_scale pixels in from the right edge.
			float offX = -timeBarVertOffsetTarget;
			float offY = timeBarVertOffsetGameTime;

			GUI.color = new Color(0.0f, 0.0f, 0.0f, m_alpha);
			GUI.Label(new Rect(offX, offY + 2 + heightOffset, guiWidth, topBarHeight), labelContentGameTime);


			// Red once total time exceeds the target, orange in the last second before it, white
			// otherwise: with target 30, 29.5 is orange and 30.2 is red.
			if (m_gameMonitorScript.getTotalLevelTime() > m_targetTime)
			{
				GUI.color = new Color(1.0f, 0.0f, 0.0f, m_alpha);
			}
			else if (m_gameMonitorScript.getTotalLevelTime() > m_targetTime - 1)
			{
				GUI.color = new Color(1.0f, 0.5f, 0.0f, m_alpha);
			}
			else
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, m_alpha);
			}
			GUI.Label(new Rect(offX, offY + heightOffset, guiWidth, topBarHeight), labelContentGameTime);



			labelStyle.font = m_smallText;

			float topBarHeightTarget = labelStyle.lineHeight;

			labelStyle.font = m_smallText;

			// The target line sits one big-font line height below the time.
			offY = timeBarVertOffsetGameTime + (topBarHeight * 1);

			GUI.color = new Color(0.0f, 0.0f, 0.0f, m_alpha);
			GUI.Label(new Rect(offX, offY + 2 + heightOffset, guiWidth, topBarHeightTarget * 2), labelContentTargetTime);


			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_alpha);
			GUI.Label(new Rect(offX, offY + heightOffset, guiWidth, topBarHeightTarget * 2), labelContentTargetTime);
		}
	}

	public void show()
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void startFade()
	{
		m_fade = true;
		m_fadeStart = Time.realtimeSinceStartup;
	}
}
