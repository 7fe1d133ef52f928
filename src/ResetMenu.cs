/*
 * Shows a confirmation screen for wiping saved progress, with a title bar, warning text, a reset
 * button in the middle and a back button at the bottom. Initialise builds the fonts and buttons
 * once, and Enter restarts the buttons on each visit. In Update, reset calls SuperCore.reset and
 * loads "SplashScene". Back starts the buttons' exit animation and keeps this menu up until they
 * finish, then hands back the options menu.
 */
using UnityEngine;

using System.Collections.Generic;

public class ResetMenu : BaseMenu 
{
	private Texture m_unpressedBackTexture;

	private Texture m_unpressedResetTexture;
	
    private Texture m_dropShadow512x128;
	private Texture m_blankTexture;
    
    //private variables
    private dalberenButton m_resetButton;
	private dalberenButton m_backButton;

	private List<dalberenButton> m_buttons;

	private bool m_active;

	private BaseMenu m_returnMenu;
    
    private Font m_bigText;

    private Font m_mediumText;
    
    /// <summary>
    /// Starts at 1 and is set in Initialise from the back texture height times the scale; it is
    /// used only to place the back button.
    /// </summary>
    private int m_scaledButtonHeight = 1;
    
	public override void Initialise()
	{
        //initialise stuff for text
        ScreenHandler.poke();

        if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall) {
            m_bigText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
            m_mediumText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
        }
        else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge) {
            m_bigText = (Font)Resources.Load ("Fonts/Asap80/Asap80");
            m_mediumText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
        }
        else {
            m_bigText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
            m_mediumText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
        }

        //initialise image pointers
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;

		m_unpressedResetTexture = MainMenuSystem.Instance.g_unpressedResetTexture;
		
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;

		//initialise buttons
		m_buttons = new List<dalberenButton>();
		
		//scale parameters
		float scale = ScreenHandler.getScale();
		// Scaled and truncated to int; at scale 0.5 this gives a margin of 32, a shadow of 8 and a
		// pressed offset of 4.
		int buttonMargin = (int)(64 * scale);
		int dropShadowDistance = (int)(16 * scale);
		int pressedOffset = (int)(8 * scale);
		float dropShadowAlpha = 0.3f;
		
        //work out scaled button height for the back button
        m_scaledButtonHeight = (int)((m_unpressedBackTexture.height) * scale);

        // Integer maths puts reset at half the width and 65% down; a height of 720 gives 720 × 65
        // / 100 = 468.
        m_resetButton = new dalberenButton(m_unpressedResetTexture, m_dropShadow512x128
                                      	,ScreenHandler.getScreenWidth() * 1 / 2
                                       	,ScreenHandler.getScreenHeight() * 65/100
                                       	,dropShadowDistance, dropShadowAlpha, pressedOffset);
        m_buttons.Add(m_resetButton);
        m_resetButton.m_scale = scale;
        
        m_resetButton.m_hitScaleX = 1.1f;
        m_resetButton.m_hitScaleY = 1.5f;

		// The back button's centre is half its scaled height plus the margin above the bottom
		// edge. With a 128 px texture at scale 0.5 that is 720 − (32 + 32) = 656.
		m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128
		                                     	,ScreenHandler.getScreenWidth() * 1 / 2
		                                      	,ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + buttonMargin)
		                                      	,dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		
		// Hit areas are 10% wider and 50% taller than the drawn buttons.
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
		
		//wait delay
		m_resetButton.SetSpawnDelay(1.0f);
		m_backButton.SetSpawnDelay(1.0f);
	}

    public override void Enter()
    {
        //base enter does fade etc.
        base.Enter();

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

        BaseMenu toReturn = this;
		
		if (m_active == true)
		{
			bool wantToExit = false;
			bool buttonHit = false;
    
    
            //update buttons
            //start with no button clicked, and then we can go through them to find out which one is clicked
            if (buttonHit == false)
            {
                foreach (dalberenButton button in m_buttons)
                {
                    if (button != null)
                    {
                        // Only the first button reporting a click is handled, because of the break
                        // below.
                        if (button.Update(timeDelta) == true)
                        {
                            //if back is clicked trigger exit
                            if (button == m_backButton)
                            {
                                wantToExit = true;
                                toReturn = MainMenuSystem.Instance.getOptionsMenu();
                            }
                            
                            // Reset does not go through the exit phase; it clears the data and
                            // loads the splash scene straight away.
                            if (button == m_resetButton)
                            {
                            	//clear out data
                            	SuperCore.instance().reset();

                            	Application.LoadLevel("SplashScene");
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
				
				// The chosen menu is held back and this menu is returned instead, so the screen
				// stays up while the buttons animate out.
				m_returnMenu = toReturn;
				toReturn = this;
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

	/// <summary>
	/// Draws a top bar 12% of the screen height tall, white at 30% of the base alpha, with the
	/// title at its left. The two warning labels are centred at 20% and 40% of the height, and the
	/// buttons are drawn last.
	/// </summary>
	public override void Draw()
	{
        GUIStyle messageStyle = GUI.skin.GetStyle("Label");
        messageStyle.alignment = TextAnchor.MiddleCenter; // anchor all text to the middle
        messageStyle.font = m_bigText; // set the font
        
        // Despite its name this is a label box height, 20% of Screen.height; each warning rect is
        // shifted up by half of it so its text centres on the 20% or 40% line.
        float screenHeight = Screen.height * 0.2f;
        
        //draw top bar
		float barHeigth = ScreenHandler.getScreenHeight() * 0.12f;
		
		// Both alphas follow m_baseAlpha, so the bar and text fade with the base menu.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, barHeigth), m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
        
        messageStyle.font = m_bigText; // set the font
        messageStyle.alignment = TextAnchor.MiddleLeft; // anchor all text to middle left
		GUI.Label(new Rect(barHeigth * 0.25f, 0.0f, ScreenHandler.getScreenWidth(), barHeigth), "RESET GAME" );
		
        messageStyle.font = m_bigText; // set the font
        messageStyle.alignment = TextAnchor.MiddleCenter; // anchor all text to the middle
		GUI.Label(new Rect(0.0f, ScreenHandler.getScreenHeight() * 0.2f - (screenHeight * 0.5f), Screen.width, screenHeight), "WARNING!!" );
			

        messageStyle.font = m_mediumText; // set the font
        messageStyle.alignment = TextAnchor.MiddleCenter; // anchor all text to the middle
		GUI.Label(new Rect(0.0f, ScreenHandler.getScreenHeight() * 0.4f - (screenHeight * 0.5f), Screen.width, screenHeight), "This will delete all save data!!\nYou will lose all progress and unlocks!!" );

		//draw all the buttons
		foreach (dalberenButton button in m_buttons)
		{
			if (button != null) {
				button.OnGUI();
			}
		}
	}

}
