/*
 * Runs the pause and level-preview screen: a play button and an exit button near the bottom, plus
 * a top info bar with world and level name, target and best time, and three star slots. Initialise
 * loads fonts sized to the screen class, looks up the scene's GameMonitorScript and builds the
 * buttons. Enter rereads the level text and star flags from SuperCore and restarts the buttons.
 * Each frame Update turns key presses or button clicks into restart or exit calls on the game
 * monitor, and Draw renders the buttons and then the info bar. The play button and its proceed
 * keys exist only for playable levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class PausePreviewMenu : BaseMenu 
{
	private Texture m_dropShadow512x128;

	private Texture m_blankTexture;

    //private variables
	private dalberenButton m_exitButton;

	private dalberenButton m_playButton;

	/// <summary>
	/// Holds the play button (when present) and then the exit button, so index 0 is play on
	/// playable levels and exit otherwise; the exit button is always added, so the list is never
	/// empty.
	/// </summary>
	private List<dalberenButton> m_buttons;

	/// <summary>
	/// While true, Update reads input and clicks; while false it only ticks the buttons until the
	/// first one reports inactive.
	/// </summary>
	private bool m_active;

	/// <summary>
	/// Menu handed back from Update once the buttons are inactive; Enter clears it to null.
	/// </summary>
	private BaseMenu m_returnMenu;

    //text variables
    private string m_difficultyName = string.Empty;

    private string m_levelName = string.Empty;

    private GameMonitorScript m_gameMonitorScript = null;

    //fonts
    private Font m_bigText;

    private Font m_mediumText;

    private Font m_smallText;

    //star score
    private Texture m_starTexture;
    private Texture m_starMissingTexture;

	/// <summary>
	/// Set in Enter for the chosen level; each flag picks the full or missing star texture for its
	/// slot in DrawInfoBar (complete left, perfect middle, fast right).
	/// </summary>
	private bool m_starComplete;
	private bool m_starPerfect;
	private bool m_starFast;

	/// <summary>
	/// Stays 1 until Initialise reads the real value from ScreenHandler.
	/// </summary>
	private float m_scale = 1f;


    
	/// <summary>
	/// Must run before Enter and Draw, because fonts, textures and buttons are created only here.
	/// GameObject.Find returns null when no object named "GameMonitor" exists, and GetComponent on
	/// that null then throws.
	/// </summary>
	public override void Initialise()
	{
        //initialise stuff for text
        ScreenHandler.poke();
        
        m_scale = ScreenHandler.getScale();
        
        // Font tiers by screen class: small uses 40/30/20, large 80/60/40, anything else 60/40/30.
        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall) {
			m_bigText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
            m_mediumText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
            m_smallText = (Font)Resources.Load ("Fonts/Asap20/Asap20");
        }
        else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge) {
			m_bigText = (Font)Resources.Load ("Fonts/Asap80/Asap80");
			m_mediumText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
            m_smallText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
        }
        else {
			m_bigText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
            m_smallText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
        }

        //initialise data members
		GameObject gameMonitor = GameObject.Find ("GameMonitor");
		m_gameMonitorScript = gameMonitor.GetComponent("GameMonitorScript") as GameMonitorScript;
        
		//initialise image pointers
		m_dropShadow512x128 = PauseMenuSystem.Instance.g_dropShadow512x128;
		
		m_blankTexture = PauseMenuSystem.Instance.g_blankTexture;

		//initialise buttons
		m_buttons = new List<dalberenButton>();
		
		//scale parameters
		float scale = ScreenHandler.getScale();
		// Pixel distances are scaled and truncated to int; with scale 0.5 the margin is 32, the
		// shadow distance 8 and the pressed offset 4.
		int buttonMargin = (int)(64 * scale);
		int dropShadowDistance = (int)(16 * scale);
		int pressedOffset = (int)(8 * scale);
        float dropShadowAlpha = 0.3f;
        
        //get button height
        float buttonHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
        buttonHeight *= m_scale;
        
        // On non-playable levels m_playButton stays null. The null checks in Update and Draw rely
        // on this, and the proceed keys are not polled.
        if (SuperCore.instance().isPlayableLevel())
        {
	        // Integer maths places play at three quarters of the width. For 1366 that is 4098 / 4,
	        // truncated to 1024, and exit sits at 1366 / 4 = 341.
	        m_playButton = new dalberenButton(PauseMenuSystem.Instance.g_playUnpressedTexture, m_dropShadow512x128
	                                      	,Screen.width * 3 / 4
	                                       	,(int)(ScreenHandler.getScreenHeight() - (buttonHeight * 0.5f) - buttonMargin)
	                                       	,dropShadowDistance, dropShadowAlpha, pressedOffset);
	        m_buttons.Add(m_playButton);
	        m_playButton.m_scale = m_scale;

	        // The clickable area is 10% wider and twice as tall as the drawn button.
	        m_playButton.m_hitScaleX = 1.1f;
		    m_playButton.m_hitScaleY = 2.0f;
        }
        else
        {
        	m_playButton = null;
        }

        m_exitButton = new dalberenButton(PauseMenuSystem.Instance.g_exitUnpressedTexture, m_dropShadow512x128
                                      	,Screen.width * 1 / 4
                                       	,(int)(ScreenHandler.getScreenHeight() - (buttonHeight * 0.5f) - buttonMargin)
                                       	,dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_exitButton);
		m_exitButton.m_scale = m_scale;
		
		m_exitButton.m_hitScaleX = 1.1f;
		m_exitButton.m_hitScaleY = 2.0f;
		
        //initialise star score
        m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
        m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;
    }
    
    /// <summary>
    /// Runs on every entry, so the text and stars always match the level chosen at that moment; it
    /// also restarts each button's animation and re-arms input.
    /// </summary>
    public override void Enter()
    {
        //base enter does fade etc.
        base.Enter();
        
        //initialise text string
        m_levelName = SuperCore.instance().getChosenLevelName();
        // The label shown before the level number is the world name looked up by index.
        m_difficultyName = LevelHandler.getWorldName(SuperCore.instance().getChosenWorld());

        //star info
        m_starComplete = SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
        m_starPerfect = SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
        m_starFast = SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());

        foreach (dalberenButton button in m_buttons)
		{
			if (button != null) {
				button.Start();
			}
		}
		
		m_returnMenu = null;
		m_active = true;
    }
    
	// Update is called once per frame
	public override BaseMenu Update(float timeDelta)
	{
		//update base
        base.Update(timeDelta);

        // The default of returning this keeps the menu on screen; only the inactive branch can
        // return a different menu.
        BaseMenu toReturn = this;
		
		if (m_active == true)
		{
			bool wantToExit = false;
			bool buttonHit = false;
            bool proceedButtonHit = false;
            bool backButtonHit = false;

			bool leftButtonHit = false;
            bool rightButtonHit = false;
            
			// Proceed keys are read only when a play button exists, so on locked levels Space,
			// Return and the rest do nothing.
			if (m_playButton != null)
			{
	            proceedButtonHit = Input.GetKeyDown(KeyCode.A);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.Z);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.X);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.C);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.V);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.B);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.N);
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.M);
	            
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.Space);               //PC
	            proceedButtonHit |= Input.GetKeyDown(KeyCode.Return);               //PC
				proceedButtonHit |= Input.GetKeyDown(KeyCode.D);               //PC

				proceedButtonHit |= Input.GetButtonDown("Proceed");     //SuperCore Proceed Button
            }
            
            // Back keys are always read, because the exit button always exists.
            backButtonHit |= Input.GetButtonDown("Back");						//SuperCore Back Button
            backButtonHit |= Input.GetKeyDown(KeyCode.Escape);					//PC
            backButtonHit |= Input.GetKeyDown(KeyCode.Backspace);                //mac backspace.
            
            leftButtonHit = Input.GetKeyDown(KeyCode.LeftArrow);								//arrowing
            rightButtonHit = Input.GetKeyDown(KeyCode.RightArrow);								//arrowing
            
			// Proceed wins over back when both are pressed in the same frame, and either one sets
			// buttonHit so no click is also handled that frame.
			if (proceedButtonHit)
			{
                // Same pair of calls as clicking the play button: switch SuperCore to play mode,
                // then ask the monitor to restart.
                SuperCore.instance().requestPlayMode();
                m_gameMonitorScript.notifyRestart();
			    buttonHit = true;
			}
			else if (backButtonHit)
			{
                m_gameMonitorScript.notifyExit();
			    buttonHit = true;
			}
    
    
            //update buttons
            //start with no button clicked, and then we can go through them to find out which one is clicked
            if (buttonHit == false)
            {
                // Buttons update in list order, and the break stops at the first one that reports
                // a click. Buttons after it are not updated in that frame.
                foreach (dalberenButton button in m_buttons)
                {
                    if (button != null)
                    {
                        if (button.Update(timeDelta) == true)
                        {
                            //manage the button clicked
                            if (button == m_playButton)
                            {
                                SuperCore.instance().requestPlayMode();
                                m_gameMonitorScript.notifyRestart();
                            }
                            else if (button == m_exitButton)
                            {
                                m_gameMonitorScript.notifyExit();
                            }

                            break;
                        }
                    }
                }
            }
            

			//if we are leaving then sync all buttons
			if (wantToExit == true)
			{
				foreach (dalberenButton button in m_buttons)
				{
					if (button != null) {
						button.RequestExit();
					}
				}
				
				m_active = false;
			}
		}
		else
		{
	        //update buttons
        	foreach (dalberenButton button in m_buttons)
        	{
              	if (button != null) {
                	button.Update(timeDelta);
            	}
           	}

			//if the buttons are inactive then set the return menu
			if (m_buttons[0].isInactive() == true)
			{
				toReturn = m_returnMenu;
			}
		}
		
		return toReturn;
	}
	
	void DrawWebLockedMessage() 
	{
		float alpha = 1.0f;

		GUIStyle messageStyle = GUI.skin.GetStyle("Label");
		messageStyle.alignment = TextAnchor.UpperLeft; // anchor all text to upper left
		messageStyle.font = m_bigText; // set the font
		
		float screenWidth = ScreenHandler.getScreenWidth() * 1.0f;
		float textHeight = messageStyle.lineHeight; // use current and font to work out height
		
		float labelOffsetStart = (0.0f) * m_scale;
		float labelOffsetIndent = (20.0f) * m_scale;
		float labelOffsetFinalY = labelOffsetIndent;
		float labelOffsetFinalX = labelOffsetStart;
		
		messageStyle.font = m_smallText; // set the font

		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha * 0.6f);
		GUI.DrawTexture(new Rect(0, ScreenHandler.getScreenHeight() * 0.5f, Screen.width, ScreenHandler.getScreenHeight() * 0.25f), m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

		labelOffsetFinalX = ScreenHandler.getScreenWidth() * 0.00f;
		labelOffsetFinalY = ScreenHandler.getScreenHeight() * 0.55f;
		
		string locked1 = "Level Locked!!";
		string locked2 = "Buy soon on iOS/Android/PC/Mac/OUYA!!";
		
		messageStyle.font = m_bigText; // set the font
		messageStyle.alignment = TextAnchor.MiddleCenter; // anchor all text to the middle
		
		GUI.color = new Color (0.0f, 0.0f, 0.0f, alpha);
		GUI.Label(new Rect(labelOffsetFinalX, labelOffsetFinalY+2, screenWidth, textHeight), locked1);
		
		GUI.color = new Color (1.0f, 1.0f, 1.0f, alpha);
		GUI.Label(new Rect(labelOffsetFinalX, labelOffsetFinalY, screenWidth, textHeight), locked1);
		
		labelOffsetFinalX = ScreenHandler.getScreenWidth() * 0.00f;
		labelOffsetFinalY = ScreenHandler.getScreenHeight() * 0.62f;
		
		messageStyle.font = m_mediumText; // set the font
		messageStyle.alignment = TextAnchor.MiddleCenter; // anchor all text to the middle
		
		GUI.color = new Color (0.0f, 0.0f, 0.0f, alpha);
		GUI.Label(new Rect(labelOffsetFinalX, labelOffsetFinalY+2, screenWidth, textHeight), locked2);
		
		GUI.color = new Color (1.0f, 1.0f, 1.0f, alpha);
		GUI.Label(new Rect(labelOffsetFinalX, labelOffsetFinalY, screenWidth, textHeight), locked2);
	}

	/// <summary>
	/// The info bar is drawn after the buttons, so it sits on top of them.
	/// </summary>
	public override void Draw()
	{
		//draw all the buttons
		foreach (dalberenButton button in m_buttons)
		{
			if (button != null) {
				button.OnGUI();
			}
		}

        DrawInfoBar();
	}

    /// <summary>
    /// Draws a translucent black bar that slides down from above during the first 0.6 s of
    /// m_baseTimer. Progress is the timer divided by 0.6, clamped to 0..1, and the offset is (1 −
    /// progress) × screen height × −0.1. At height 720 and timer 0.3 this gives −36, and from 0.6 s
    /// on it is 0.
    /// </summary>
    private void DrawInfoBar()
    {
		float textAlpha = 1.0f;
		float starAlpha = 1.0f;
		
		float tweenProgress = 1.0f;
		
		tweenProgress = (m_baseTimer / 0.6f);
		tweenProgress = Mathf.Clamp(tweenProgress, 0.0f, 1.0f);
		
		float yOffset = (1.0f - tweenProgress) * ScreenHandler.getScreenHeight() * -0.1f; 
		
		// The bar is 6% of the screen height, for example 43.2 px at a height of 720.
		float barHeight = ScreenHandler.getScreenHeight() * 0.06f;
		
		GUI.color = new Color(0.0f, 0.0f, 0.0f, textAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0, 0 + yOffset, Screen.width, barHeight), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0.0f);
		

        //filled in outside as reference
        GUIStyle selectLevelLabelStyle = GUI.skin.GetStyle("Label");
        selectLevelLabelStyle.alignment = TextAnchor.UpperLeft; // anchor all text to upper left
        selectLevelLabelStyle.font = m_bigText; // set the font

		float screenWidth = ScreenHandler.getScreenWidth() * 1.0f;
		
		float labelOffsetStart = (0.0f) * m_scale;
		
		//get level number within the world
		int currentLevel = LevelHandler.worldGetLevelIndex(SuperCore.instance().getChosenWorld(), SuperCore.instance().getChosenLevel()) + 1;
		string targetTime = dalberenUtility.timeToString(SuperCore.instance().getLevelTargetTime());
        float bestTime = SuperCore.instance().getLevelTime(SuperCore.instance().getChosenLevel());

        // A best time of zero or less counts as not recorded and shows "NOT SET".
        string bestTimeString = "NOT SET";
        if (bestTime > 0.0f)
        {
            bestTimeString = dalberenUtility.timeToString(bestTime);
        }

        // Builds a line such as world name, level number, level name, target and best time,
        // separated by slashes.
        string infoString = m_difficultyName + " " + currentLevel + "  /  " + m_levelName + "  /  TARGET: " + targetTime + "  /  BEST: " + bestTimeString;
		
		float labelOffsetFinalY = labelOffsetStart;
        selectLevelLabelStyle.font = m_smallText; // set the font

        labelOffsetFinalY = 0.0f;
		
		selectLevelLabelStyle.font = m_smallText; // set the font

        selectLevelLabelStyle.alignment = TextAnchor.MiddleLeft; // anchor all text to middle left
		
		GUI.color = new Color (1.0f, 1.0f, 1.0f, textAlpha);
		// Text starts a third of the bar height from the left edge, and middle-left alignment
		// centres it vertically in the bar.
		GUI.Label(new Rect(barHeight * 0.33f, labelOffsetFinalY + yOffset, screenWidth, barHeight), infoString );

        //star score sizes
        float starSizeScale = m_scale * 0.08f;

        float starSpacingOffset = m_scale * 10.0f;
        float starSizeX = m_starTexture.width * starSizeScale;
        float starOffsetX = starSizeX * 0.1f;
        float starSizeY = m_starTexture.height * starSizeScale;

        GUI.color = new Color(1.0f, 1.0f, 1.0f, starAlpha);
        //star 1
        selectLevelLabelStyle.font = m_bigText;
        bool starComplete = m_starComplete;

        GUI.color = new Color(1.0f, 1.0f, 1.0f, starAlpha);
        Texture starTexture1 = null;
        if (starComplete == true)
        {
            starTexture1 = m_starTexture;
        }
        else
        {
            starTexture1 = m_starMissingTexture;
        }

        // Stars are laid out right to left from the screen width minus the margin. At width 1280
        // with the sizes above, star 3 sits at 1249.52, star 2 at 1226.99 and star 1 at 1204.46.
        float starX1 = (ScreenHandler.getScreenWidth() - starSpacingOffset) - starSizeX - starOffsetX - starSizeX - starOffsetX - starSizeX;
        // Centres the star vertically in the bar; the same slide offset as the text is added
        // below.
        float starY1 = (barHeight * 0.5f) - (starSizeY * 0.5f);
        Rect starRect1 = new Rect(starX1, starY1 + yOffset, starSizeX, starSizeY);

        GUI.DrawTexture(starRect1, starTexture1, ScaleMode.StretchToFill, true);

        //star 2
        bool starPerfect = m_starPerfect;

        GUI.color = new Color(1.0f, 1.0f, 1.0f, starAlpha);
        Texture starTexture2 = null;
        if (starPerfect == true)
        {
            starTexture2 = m_starTexture;
        }
        else
        {
            starTexture2 = m_starMissingTexture;
        }

        float starX2 = (ScreenHandler.getScreenWidth() - starSpacingOffset) - starSizeX - starOffsetX - starSizeX;
        float starY2 = (barHeight * 0.5f) - (starSizeY * 0.5f);
        Rect starRect2 = new Rect(starX2, starY2 + yOffset, starSizeX, starSizeY);

        GUI.DrawTexture(starRect2, starTexture2, ScaleMode.StretchToFill, true);

        //star 3
        bool starFast = m_starFast;

        GUI.color = new Color(1.0f, 1.0f, 1.0f, starAlpha);
        Texture starTexture3 = null;
        if (starFast == true)
        {
            starTexture3 = m_starTexture;
        }
        else
        {
            starTexture3 = m_starMissingTexture;
        }

        float starX3 = (ScreenHandler.getScreenWidth() - starSpacingOffset) - starSizeX;
        float starY3 = (barHeight * 0.5f) - (starSizeY * 0.5f);
        Rect starRect3 = new Rect(starX3, starY3 + yOffset, starSizeX, starSizeY);

        GUI.DrawTexture(starRect3, starTexture3, ScaleMode.StretchToFill, true);


    }
}
