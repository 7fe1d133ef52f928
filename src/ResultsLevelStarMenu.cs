/*
 * Shows a celebratory overlay for a level-star award and then routes onward. If the last run also
 * earned the perfect star, proceeding opens the perfect-star screen; otherwise it opens the
 * results menu. Initialise loads screen-sized fonts, finds the tagged particle system and builds
 * one button. Enter replays particles and the sting and lowers music to 0.3, and Exit undoes all
 * three. Update defers the switch: it stores the chosen menu, keeps returning this menu while the
 * buttons exit, and hands over once the first button reports inactive. Draw fades in a backdrop,
 * two title labels and a centred star from curves read at the base timer.
 */
using UnityEngine;

public class ResultsLevelStarMenu : BaseMenu
{	
	/// <summary>
	/// The single button; a press on it picks the next screen by the perfect-star check.
	/// </summary>
	private dalberenButton			m_coolButton;
	
	/// <summary>
	/// The exit branch of Update reads index 0, so the list needs the one button Initialise adds.
	/// </summary>
	private System.Collections.Generic.List<dalberenButton>	m_buttons;
	
	/// <summary>
	/// Cleared once a proceed is chosen, after which Update only finishes the button exit.
	/// </summary>
	private bool				m_active = false;
	
	/// <summary>
	/// Holds the menu picked at proceed time until the exit completes. Enter clears it.
	/// </summary>
	private BaseMenu			m_returnMenu = null;
	
	private Font 				m_bigText;
	private Font 				m_mediumText;
	private Font 				m_smallText;
	
	private Texture				m_starTexture;
	private Texture				m_dropShadow512x128;
	
	private GameObject			m_starParticleGO = null;	
	/// <summary>
	/// Null when no object has the tag; each use is guarded.
	/// </summary>
	private ParticleSystem		m_starParticleSystem = null;
	
	private float 				m_scale = 1.0f;
	
	/// <summary>
	/// Reset to 0 in Enter only for stars earned on the last run, then raised by 1.5 per second in
	/// Update and clamped to 1.
	/// </summary>
	private float				m_completeScale = 1.0f;
	private float				m_perfectScale = 1.0f;
	private float				m_fastScale = 1.0f;
	
	public ResultsLevelStarMenu()
	{
	}
	
	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();
		// Font sets by screen type: small 40/30/20, large 80/60/40, anything else 60/40/30.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge) {
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}else{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		
		m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;
		
		m_starParticleGO = GameObject.FindGameObjectWithTag("StarParticleSystem");
		if(m_starParticleGO)
		{
			m_starParticleSystem = m_starParticleGO.GetComponent<ParticleSystem>();
		}
		
		m_buttons = new System.Collections.Generic.List<dalberenButton>();
		
		// Pixel sizes for scale 1, truncated after scaling; at scale 2 they become 128, 32 and 16.
		int verticalMargin = (int)(64.0f * m_scale);
		int dropShadowDistance = (int)(16.0f * m_scale);
		int pressedOffset = (int)(8.0f * m_scale);
		
		float dropShadowAlpha = 0.3f;
		
		// The button's vertical centre sits this height's half plus the margin above the bottom
		// edge.
		float buttonHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonHeight *= m_scale;
		
		
		// At scale 1 on a 720-pixel-high screen with a 100-pixel texture, y = 720 - 50 - 64 = 606;
		// x is three quarters of the width.
		m_coolButton = new dalberenButton(ResultsMenuSystem.Instance.g_coolUnpressedTexture, m_dropShadow512x128, 
			(ScreenHandler.getScreenWidth()*3)/4, (int)(((float)ScreenHandler.getScreenHeight()) - (buttonHeight*0.5f) - (verticalMargin*1.0f) ), 
			dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_coolButton);
		
		m_coolButton.m_scale = m_scale;
		m_coolButton.m_hitScaleX = 1.1f;
		m_coolButton.m_hitScaleY = 2.0f;
		m_coolButton.SetSpawnDelay(0.6f);
		
		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
	}
		
	public override void Enter()
	{
		base.Enter();
		
		// Each entry restarts every button, so re-entering starts them again.
		foreach( dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.Start();
			}
		}
		
		
		m_returnMenu = null;
		
		// A zero scale takes about 0.67 seconds to return to 1 at the 1.5 per second rate in
		// Update.
		if(SuperCore.instance().didLastEarnCompleteStar())
		{
			m_completeScale = 0.0f;
		}
		
		if(SuperCore.instance().didLastEarnPerfectStar())
		{
			m_perfectScale = 0.0f;
		}
		
		if(SuperCore.instance().didLastEarnFastStar())
		{
			m_fastScale = 0.0f;
		}
		
		// Clearing before Play keeps particles from an earlier entry out of this one.
		if(m_starParticleSystem)
		{
			m_starParticleSystem.Stop();
			m_starParticleSystem.Clear();
			m_starParticleSystem.Play();
		}
		
		if(ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Play();
		
		}
		// Music is ducked while this screen shows; Exit sets it to 1.0, not to the earlier value.
		LevelMusicManagerScript.instance.SetVolume(0.3f);
		
		m_active = true;
		
	}
	
	public override void Exit()
	{
		if(m_starParticleSystem)
		{
			m_starParticleSystem.Stop();
			m_starParticleSystem.Clear();
		}
		
		if(ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Stop();
		}
		
		LevelMusicManagerScript.instance.SetVolume(1.0f);
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		BaseMenu	nextMenu = this;
		
		// Steps the particles by this menu's timeDelta, with child systems and no restart.
		if(m_starParticleSystem)
		{
			m_starParticleSystem.Simulate(timeDelta, true, false);
		}
	
		if(m_active)
		{
			m_completeScale += timeDelta * 1.5f;
			m_perfectScale += timeDelta * 1.5f;
			m_fastScale += timeDelta * 1.5f;
			
			m_completeScale = Mathf.Clamp(m_completeScale, 0.0f, 1.0f);
			m_perfectScale = Mathf.Clamp(m_perfectScale, 0.0f, 1.0f);
			m_fastScale = Mathf.Clamp(m_fastScale, 0.0f, 1.0f);
			
			
			bool	pressedProceed = false;
			
			bool	skipButtonTest = false;
			
			// Left arrow leads to the same destination as the other keys.
			bool	prevInput = Input.GetKeyDown(KeyCode.LeftArrow);
			
			bool	nextInput = Input.GetKeyDown(KeyCode.RightArrow);
			nextInput |= Input.GetKeyDown(KeyCode.A);
			nextInput |= Input.GetKeyDown(KeyCode.Z);
			nextInput |= Input.GetKeyDown(KeyCode.X);
			nextInput |= Input.GetKeyDown(KeyCode.C);
			nextInput |= Input.GetKeyDown(KeyCode.V);
			nextInput |= Input.GetKeyDown(KeyCode.B);
			nextInput |= Input.GetKeyDown(KeyCode.N);
			nextInput |= Input.GetKeyDown(KeyCode.M);
			nextInput |= Input.GetKeyDown(KeyCode.Space);
			nextInput |= Input.GetKeyDown(KeyCode.Return);
			nextInput |= Input.GetKeyDown(KeyCode.D);
			
			nextInput |= Input.GetButtonDown("Proceed");

			
			// On keyboard or "Proceed" input the button test is skipped, so buttons do not update
			// that frame.
			if(prevInput || nextInput)
			{
				// Star screens chain: with a perfect star also earned, the perfect-star screen
				// follows; otherwise the results menu.
				if(SuperCore.instance().didLastEarnPerfectStar())
				{
					nextMenu = ResultsMenuSystem.Instance.getResultsPerfectStarMenu();
				}else{
					nextMenu = ResultsMenuSystem.Instance.getResultsMenu();
				}
				pressedProceed = true;
				skipButtonTest = true;
			}
	
				
			if(!skipButtonTest)
			{
				foreach( dalberenButton button in m_buttons)
				{
					// A true result from a button's Update counts as a press, and the loop stops
					// at the first one. Any button other than m_coolButton would leave nextMenu as
					// this.
					if(button != null && button.Update(timeDelta))
					{
						if(button == m_coolButton)
						{
							// Uses the same routing as the keyboard path so both inputs reach the
							// same screen.
							if(SuperCore.instance().didLastEarnPerfectStar())
							{
								nextMenu = ResultsMenuSystem.Instance.getResultsPerfectStarMenu();
							}else{
								nextMenu = ResultsMenuSystem.Instance.getResultsMenu();
							}
						}
						
						pressedProceed = true;
						break;
					}
				}
			}
			
			
			// The chosen menu is stored and this menu is returned. Clearing m_active moves later
			// frames to the exit branch.
			if(pressedProceed)
			{
				foreach( dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						button.RequestExit();
					}
				}
				m_returnMenu = nextMenu;
				nextMenu = this;
				m_active = false;
			}
		}else{
			// Buttons keep animating out; the stored menu is returned once the first button is
			// inactive.
			foreach( dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					button.Update(timeDelta);
				}
			}
			
			if(m_buttons[0].isInactive())
			{
				nextMenu = m_returnMenu;
			}
		}
		
		return nextMenu;
	}
	
	public override void Draw()
	{
		//content
		float starSize = ResultsMenuSystem.Instance.m_starAppearCurve.Evaluate(m_baseTimer);
		// Alpha reads its curve at double the base timer, size at the plain timer.
		float starAlpha = ResultsMenuSystem.Instance.m_starAppearAlphaCurve.Evaluate(m_baseTimer*2.0f);
		
		float backgroundAlpha = m_baseTimer;
		// The full-screen black tint reaches an alpha of 0.3 times the eased timer.
		backgroundAlpha = dalberenUtility.easeIn(backgroundAlpha, 0.0f, 1.0f, 0.6f);
		
		GUI.color = new Color(0,0,0,0.3f * backgroundAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),
		ResultsMenuSystem.Instance.g_blankTexture,ScaleMode.StretchToFill, true, 0);
		
		float scaleFactor = m_scale * 1.0f;
		
		// Changes to this style persist on the skin's Label style for later labels.
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;
		
		float width = m_starTexture.width * scaleFactor;
		float height = m_starTexture.height * scaleFactor;
		
		float labelWidth = Screen.width * 1.0f;
		float labelHeight = Screen.height * 0.2f;
		
		float titleAppearPopY = ResultsMenuSystem.Instance.m_titleAppearCurve.Evaluate(m_baseTimer);
		// A curve value of 0.5 on an 800-pixel-high screen lifts both labels 80 pixels; the
		// subtitle is 10% of the height lower.
		titleAppearPopY *= Screen.height * -0.2f;
		
		GUI.color = new Color(1,1,1,1 * starAlpha);
		GUI.Label(new Rect(0,0 + titleAppearPopY,
			labelWidth,labelHeight),"You Got The Level Star!!");

		
		GUI.color = new Color(1,1,1,1 * starAlpha);
		labelStyle.font = m_mediumText;		
		GUI.Label(new Rect(0,(Screen.height*0.1f) + titleAppearPopY,
							labelWidth,labelHeight),"Nice One!");
		
		// The star is centred: with a 200-pixel texture at scale 1 and starSize 1, x = W/2 - 100.
		float x = ScreenHandler.getScreenWidth()*0.5f - (width*0.5f * starSize);
		float y = ScreenHandler.getScreenHeight()*0.5f - ((height*0.5f) * starSize);
		Rect starRect = new Rect(x, y, width*starSize, height*starSize);
		GUI.color = new Color(1,1,1,starAlpha);
		GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
		
		
		// Buttons are drawn after the star so they appear above it.
		foreach( dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.OnGUI();
			}
		}

	}
	
	/// <summary>
	/// Draws a translucent band with two centred placeholder lines; Draw here does not call it.
	/// </summary>
	public void DrawPlaceholderMessage()
	{		
		float alpha = m_baseAlpha;
		
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.UpperLeft;
	
		labelStyle.font = m_bigText;
		float textWidth = ScreenHandler.getScreenWidth()*1.0f;
		// The big font's line height is used for both lines, including the medium-font one.
		float textHeight = labelStyle.lineHeight;
		
		float verticalMargin = 0.0f * m_scale;
		float horizontalMargin = 20.0f * m_scale;
		
		float x = horizontalMargin;
		float y = verticalMargin;
		

		labelStyle.font = m_smallText;

		float verticalMove = 0.05f;
		
		// The band spans 55% to 80% of the screen height at 0.6 of the base alpha.
		GUI.color = new Color(0,0,0,alpha*0.6f);
		GUI.DrawTexture(new Rect(0,ScreenHandler.getScreenHeight()*(0.5f+verticalMove),
			Screen.width,ScreenHandler.getScreenHeight()*0.25f),
		ResultsMenuSystem.Instance.g_blankTexture,ScaleMode.StretchToFill, true, 0);
		
		x = ScreenHandler.getScreenWidth()*0.0f;
		y = ScreenHandler.getScreenHeight()*(0.55f+verticalMove);
		
		string message = "Placeholder Screen!!";
		string message2 = "Work In Progress!!";
		
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		
		GUI.color = new Color(0,0,0,alpha);
		// The black copy two pixels lower serves as a shadow under the white text.
		GUI.Label(new Rect(x,y+2,textWidth,textHeight),message);
		GUI.color = new Color(1,1,1,alpha);
		GUI.Label(new Rect(x,y,textWidth,textHeight),message);
		
		
		x = ScreenHandler.getScreenWidth()*0.0f;
		// The second message sits at 67% of the height.
		y = ScreenHandler.getScreenHeight()*(0.62f+verticalMove);
		
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
	
		GUI.color = new Color(0,0,0,alpha);
		GUI.Label(new Rect(x,y+2,textWidth,textHeight),message2);
		GUI.color = new Color(1,1,1,alpha);
		GUI.Label(new Rect(x,y,textWidth,textHeight),message2);
	}
}
