/*
 * Runs a results overlay that shows which stars the last play earned and waits for the player to
 * dismiss it. Initialise picks fonts for the screen size and builds one dismiss button from
 * ScreenHandler metrics. Enter restarts the button entrance, the particles and the award sound,
 * and lowers the music. Update ramps per-star scale values and watches keys and the button. On
 * dismissal Update asks the buttons to exit and keeps returning this menu until the first button
 * reports inactive, then returns the stored target menu. Exit undoes the particle, sound and
 * volume changes, and Draw reads the star flags every frame.
 */
using UnityEngine;
using System.Collections.Generic;


public class ResultsStarMenu : BaseMenu {

	// button references
	private dalberenButton m_coolButton;
	private List<dalberenButton> m_buttons;
	
	// are we active?
	private bool m_active;
	
	// where do we go back to when we exit?
	private BaseMenu m_returnMenu;
	
	/// <summary>
	/// UI scale copied from ScreenHandler.getScale in Initialise; it multiplies the button metrics
	/// and the badge sizes.
	/// </summary>
	private float m_scale = 1.0f;
	
	// font size reference points for different screen sizes
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;
	
	private Texture m_starTexture;
	private Texture m_starMissingTexture;
	
	/// <summary>
	/// Per-star growth values that start at 1. Enter resets a value to 0 only for a star earned
	/// this time, and Update raises each by 1.5 per second up to 1, so a reset value reaches 1
	/// after about 0.67 seconds.
	/// </summary>
	private float m_completeScale = 1.0f;
	private float m_perfectScale = 1.0f;
	private float m_fastScale = 1.0f;
	
	// drop shadow texture
	private Texture m_dropShadow512x128;
	
	private GameObject m_starParticleGO;
	private ParticleSystem m_starParticleSystem;
	
	public ResultsStarMenu() : base()
	{
	}

	public override void Initialise()
	{
		// ScreenHandler computes its values only on the first poke, so this must run before
		// getScale and getScreenType are read.
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();

		// Each size class gets a font set one step larger than the class below it; Medium and Null
		// both take the else branch.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		} else  if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}
		else
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		
		m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;
		
		// Particles are optional: when no object has this tag, m_starParticleSystem stays null and
		// every particle call below is skipped.
		m_starParticleGO = GameObject.FindGameObjectWithTag("StarParticleSystem");
		
		if (m_starParticleGO)
		{
			m_starParticleSystem = m_starParticleGO.GetComponent<ParticleSystem>();
		}
		
		m_buttons = new List<dalberenButton>();
		
		// Cool button
		int verticalMargin = (int)(64.0f * m_scale);
		// These metrics and the margin above are given for scale 1 and multiplied by m_scale; the
		// int casts truncate, so at scale 0.63 the 64 margin becomes 40.
		int dropShadowDistance = (int)(16.0f * m_scale);
		int pressedOffset = (int)(8.0f * m_scale);
		float dropShadowAlpha = 0.3f;
		// The height comes from the next-level texture rather than the cool texture and is scaled
		// to match; it only sets the button's vertical place.
		float buttonHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonHeight *= m_scale;
		
		// Placed at three quarters of the screen width, with y equal to the screen height minus
		// half the scaled button height minus the margin. For example, height 720 with a 64 button
		// and a 32 margin gives 720 - 32 - 32 = 656.
		m_coolButton = new dalberenButton(
			ResultsMenuSystem.Instance.g_coolUnpressedTexture,
			m_dropShadow512x128,
			ScreenHandler.getScreenWidth() * 3 / 4,
			(int)((float)ScreenHandler.getScreenHeight()-(buttonHeight*0.5f)-(verticalMargin*1.0f)),
			dropShadowDistance, 
			dropShadowAlpha, 
			pressedOffset
		);
		m_buttons.Add(m_coolButton);
		m_coolButton.m_scale = m_scale;
		// The hit scales and the 0.3 spawn delay are handed to the button; only the cool button is
		// created, so m_buttons holds a single entry.
		m_coolButton.m_hitScaleX = 1.10f;
		m_coolButton.m_hitScaleY = 2.00f;
		m_coolButton.SetSpawnDelay(0.3f);
		
		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;
	}

	public override void Enter()
	{
		base.Enter();
		
		// kick off entrance of the buttons
		foreach (dalberenButton button in m_buttons)
		{
			if (button != null)
			{
				button.Start();
			}
		}
		
		m_returnMenu = null;
		
		// Stars not earned this time keep their last value, which is 1 at start or already clamped
		// to 1 by an earlier showing.
		if (SuperCore.instance().didLastEarnCompleteStar())
		{
			m_completeScale = 0.0f;
		}
		if (SuperCore.instance().didLastEarnPerfectStar())
		{
			m_perfectScale = 0.0f;
		}
		if (SuperCore.instance().didLastEarnFastStar())
		{
			m_fastScale = 0.0f;
		}
		
		// Calling Stop and Clear before Play restarts the effect from empty, so particles from a
		// previous showing do not carry over.
		if (m_starParticleSystem) {
		    m_starParticleSystem.Stop();
            m_starParticleSystem.Clear();
            m_starParticleSystem.Play();
		}
		
		if (ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Play();
		}
		
		// Music is lowered to 0.3 while this overlay shows; Exit sets it back to 1.0.
		LevelMusicManagerScript.instance.SetVolume(0.3f);
		
		m_active = true;
	}

	public override void Exit()
	{
		// Particles are stopped and cleared but not replayed, so the effect stays gone until the
		// next Enter.
		if (m_starParticleSystem) {
		    m_starParticleSystem.Stop();
            m_starParticleSystem.Clear();
		}
		
		if (ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Stop();
		}
		
		LevelMusicManagerScript.instance.SetVolume(1.0f);
	}

	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		// return menu
		BaseMenu retMenu = this;
		
		if (m_starParticleSystem) {
		    // The particles are stepped by hand with this menu's frame delta, including child
		    // systems; restart is false, so each call advances the effect rather than resetting
		    // it.
		    m_starParticleSystem.Simulate(timeDelta, true, false);
		}
		
		if (m_active)
		{
			// Each value grows at the same rate of 1.5 per second and is then clamped, so the
			// values stay within 0 to 1.
			m_completeScale 	+= timeDelta * 1.5f;
			m_perfectScale 		+= timeDelta * 1.5f;
			m_fastScale 		+= timeDelta * 1.5f;
			
			m_completeScale = Mathf.Clamp(m_completeScale, 0.0f, 1.0f);
			m_perfectScale = Mathf.Clamp(m_perfectScale, 0.0f, 1.0f);
			m_fastScale = Mathf.Clamp(m_fastScale, 0.0f, 1.0f);
		
 	    	// keyboard input
			bool bGotInput = false;
			bool bClickedOnSomething = false;
			// Left arrow, each key listed and the Proceed button all lead to the same place, the
			// results menu; the two flags are kept apart but are OR-ed in the test below.
			bool keyLeftDown = Input.GetKeyDown(KeyCode.LeftArrow);
			bool keyRightDown = Input.GetKeyDown(KeyCode.RightArrow);
			keyRightDown |= Input.GetKeyDown(KeyCode.A);
			keyRightDown |= Input.GetKeyDown(KeyCode.Z);
			keyRightDown |= Input.GetKeyDown(KeyCode.X);
			keyRightDown |= Input.GetKeyDown(KeyCode.C);
			keyRightDown |= Input.GetKeyDown(KeyCode.V);
			keyRightDown |= Input.GetKeyDown(KeyCode.B);
			keyRightDown |= Input.GetKeyDown(KeyCode.N);
			keyRightDown |= Input.GetKeyDown(KeyCode.M);
			keyRightDown |= Input.GetKeyDown(KeyCode.Space);
			keyRightDown |= Input.GetKeyDown(KeyCode.Return);
			keyRightDown |= Input.GetKeyDown(KeyCode.D);
			keyRightDown |= Input.GetButtonDown("Proceed");

			if (keyLeftDown || keyRightDown)
			{
				retMenu = ResultsMenuSystem.Instance.getResultsMenu();
				bGotInput = true;
				bClickedOnSomething = true;
			}
		
			// Buttons are polled only when no key fired this frame. The loop stops at the first
			// button whose Update returns true, and that is treated as a press.
			if (!bGotInput)
			{	
				foreach (dalberenButton button in m_buttons)
				{	
					if (button != null)
					{
						if (button.Update(timeDelta))
						{
							// cool button
							if (button == m_coolButton)
							{
								retMenu = ResultsMenuSystem.Instance.getResultsMenu();
							}
							
							bClickedOnSomething = true;
							
							break;
						}
					}
				}
			}

			// Dismissal is two-step: the chosen target is parked in m_returnMenu and this menu is
			// still returned, so the buttons can play their exit before the switch.
			if (bClickedOnSomething)
			{
				// request exit of all buttons
				foreach (dalberenButton button in m_buttons)
				{
					if (button != null)
					{
						button.RequestExit();
					}
				}
				
				m_returnMenu = retMenu;
				retMenu = this;
				m_active = false;
			}
		}
		else
		{
			// After dismissal the buttons keep updating so their exit animation runs.
			foreach (dalberenButton button in m_buttons)
			{
				if (button != null)
				{
					button.Update(timeDelta);
				}
			}
			
			// wait for buttons to exit
			if (m_buttons[0].isInactive())
			{
				// Only the first button is checked; with the cool button as the only entry, its
				// exit decides when the stored menu is returned.
				retMenu = m_returnMenu;
			}
		}
		
		return retMenu;
	}

	public override void Draw()
	{
		// Both curves are read at the base timer, but alpha is read at double time, so it reaches
		// any point of its curve in half the time the position curve does.
		float starPos = ResultsMenuSystem.Instance.m_starAppearCurve.Evaluate(m_baseTimer);
		float starAlpha = ResultsMenuSystem.Instance.m_starAppearAlphaCurve.Evaluate(m_baseTimer * 2.0f);
		// fadeInAlpha is the base timer passed through dalberenUtility.easeIn with 0, 1 and 0.6,
		// and it scales the 0.3 opacity of the black screen overlay.
		float fadeInAlpha = m_baseTimer;
		fadeInAlpha = dalberenUtility.easeIn(fadeInAlpha, 0.0f, 1.0f, 0.6f);
		
		// The already-held flags pick each slot's fixed star texture and badge opacity; the
		// this-time flags pick which slots get the animated star and which messages appear.
		bool alreadyGotCompleteStar = (SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel()));
		bool alreadyGotPerfectStar = (SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel()));
		bool alreadyGotFastestStar = (SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel()));
		
		bool gotCompleteStarThisTime = (SuperCore.instance().didLastEarnCompleteStar());
		bool gotPerfectStarThisTime = (SuperCore.instance().didLastEarnPerfectStar());
		bool gotFastestStarThisTime = (SuperCore.instance().didLastEarnFastStar());
		
		// Counting the earned stars picks the message. Three stars and two stars have their own
		// texts, with one flavour line per pair. Otherwise a single-star message is used, and the
		// last branch runs whenever fewer than two stars were earned and neither the complete nor
		// the perfect star is among them.
		int numStarsThisTime = 0;
		if (gotCompleteStarThisTime) numStarsThisTime++;
		if (gotPerfectStarThisTime) numStarsThisTime++;
		if (gotFastestStarThisTime) numStarsThisTime++;
		
		string winMessageText = string.Empty;
		string winFlavourText = string.Empty;
		
		if (numStarsThisTime == 3)
		{
			winMessageText = "You Won All The Stars!";
			winFlavourText = "Fantastic!!"; // Really? Really-Really?!
		}
		else if (numStarsThisTime == 2)
		{
			winMessageText = "You Won 2 Stars!";
			
			if (gotCompleteStarThisTime && gotPerfectStarThisTime)
			{
				winFlavourText = "Completely Perfect!!";
			}
			else if (gotCompleteStarThisTime && gotFastestStarThisTime)
			{
				winFlavourText = "Completely Fast!!";
			}
			else if (gotPerfectStarThisTime && gotFastestStarThisTime)
			{
				winFlavourText = "Perfectly Fast!!";
			}
		}
		else if (gotCompleteStarThisTime)
		{
			winMessageText = "You Won The 'Complete' Star!";
			winFlavourText = "Nice One!!";
		}
		else if (gotPerfectStarThisTime)
		{
			winMessageText = "You Won The 'Perfect' Star!";
			winFlavourText = "Tidy Work!!";
		}
		else
		{
			winMessageText = "You Won The 'Fast' Star!";
			winFlavourText = "You're Quick!!";
		}
		
		GUI.color = new Color(0,0,0,0.3f * fadeInAlpha);
		GUI.DrawTexture (
			    new Rect(0, 
						0, 
						Screen.width, 
						Screen.height), 
			    ResultsMenuSystem.Instance.g_blankTexture, 
				ScaleMode.StretchToFill, 
				true, 
				0.0F);
		
		// setup font sizes
		float starScale = m_scale * 0.8f;
		// This is the skin's shared Label style, so the alignment and font set here stay on it for
		// later labels that use the skin.
		GUIStyle s = GUI.skin.GetStyle("Label");
		s.alignment = TextAnchor.MiddleCenter;
		s.font = m_bigText;
		
		float starTextureWidth = (float)m_starTexture.width * starScale;
		float starTextureHeight = (float)m_starTexture.height * starScale;
		
		float topMessageWidth = Screen.width * 1.0f;
		float topMessageHeight = Screen.height * 0.2f;
		
		// top message
		float textAppearPos = ResultsMenuSystem.Instance.m_titleAppearCurve.Evaluate(m_baseTimer);
		// The title curve value times -20% of the screen height shifts both messages; at value 1
		// on a 720-high screen they sit 144 pixels above their rest position.
		textAppearPos *= (Screen.height * -0.2f);
		
		GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
		GUI.Label (new Rect(0, 0 + textAppearPos, topMessageWidth, topMessageHeight), winMessageText);
		
		// bottom message
		GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
		s.font = m_mediumText;
		GUI.Label (new Rect(0, Screen.height * 0.1f + textAppearPos, topMessageWidth, topMessageHeight), winFlavourText);
		
		// must draw stars first        
        
        float posX, posY;
        Rect starRect;
        Vector2 starPivotPoint;
        
        // Newly earned stars grow from their slot centre. Width and height are multiplied by
        // starPos and half of each is taken off the centre, so a 200-wide star at starPos 0.5 on a
        // 1280-wide screen spans 100 pixels from x = 270.
        if (gotCompleteStarThisTime)
        {
        	// left star
        	posX = ScreenHandler.getScreenWidth() * 0.25f - (starTextureWidth * 0.5f * starPos);
	        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * starPos);
	        starRect = new Rect(posX, posY, starTextureWidth * starPos, starTextureHeight * starPos);
	        
	        // Pivot for rotation
	        starPivotPoint = new Vector2(ScreenHandler.getScreenWidth() * 0.25f, ScreenHandler.getScreenHeight() * 0.5f);
	       
	        GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
	        // The star is turned -180 degrees at zero alpha and not at all at full alpha; the
	        // middle star turns the other way. Resetting GUI.matrix afterwards keeps the rotation
	        // out of later draws.
	        GUIUtility.RotateAroundPivot(-180.0f * (1.0f-starAlpha), starPivotPoint);
	        GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
	        GUI.matrix = Matrix4x4.identity;
        }
        
        if (gotPerfectStarThisTime)
        {
        	// middle star
        	posX = ScreenHandler.getScreenWidth() * 0.5f  - (starTextureWidth * 0.5f * starPos);
	        posY = ScreenHandler.getScreenHeight() * 0.5f - (starTextureHeight * 0.5f * starPos);
	        starRect = new Rect(posX, posY, starTextureWidth * starPos, starTextureHeight * starPos);
	        
	        // Pivot for rotation
	        starPivotPoint = new Vector2(ScreenHandler.getScreenWidth() * 0.5f, ScreenHandler.getScreenHeight() * 0.5f);
	        
	        GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
	        GUIUtility.RotateAroundPivot(180.0f * (1.0f-starAlpha), starPivotPoint);
	        GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
	        GUI.matrix = Matrix4x4.identity;
        }
        
        if (gotFastestStarThisTime)
        {
        	// right star
        	posX = ScreenHandler.getScreenWidth() * 0.75f - (starTextureWidth * 0.5f * starPos);
	        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * starPos);
	        starRect = new Rect(posX, posY, starTextureWidth * starPos, starTextureHeight * starPos);
	        
	        // Pivot for rotation
	        starPivotPoint = new Vector2(ScreenHandler.getScreenWidth() * 0.75f, ScreenHandler.getScreenHeight() * 0.5f);
	        
	        GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
	        GUIUtility.RotateAroundPivot(-180.0f * (1.0f-starAlpha), starPivotPoint);
	        GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
	        GUI.matrix = Matrix4x4.identity;
        }
		
		// then, always draw the actual star / missing star / active status underneath
		//
		// star 1 = complete
		bool starIsPresent = alreadyGotCompleteStar;
		// Slots not earned this time get a fixed, full-size star: the normal texture if it is
		// already held, the missing texture otherwise.
		if (!gotCompleteStarThisTime)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0F * starAlpha);
			
			Texture starTex = null;
			if (starIsPresent)
			{
				starTex = m_starTexture;
			}
			else
			{
				starTex = m_starMissingTexture;
			}
			
			posX = ScreenHandler.getScreenWidth() * 0.25f - (starTextureWidth * 0.5f * 1.0f);
	        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * 1.0f);
	        starRect = new Rect(posX, posY, starTextureWidth * 1.0f, starTextureHeight * 1.0f);
			
			GUI.DrawTexture(starRect, starTex, ScaleMode.StretchToFill, true);
		}
		
		// The badge is drawn at 40% opacity when the star is not held and at full starAlpha when
		// it is; this colour stays in effect for the badge draw below.
		if (starIsPresent)
		{
			GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
		}
		else
		{
			GUI.color = new Color(1, 1, 1, 1.0F * starAlpha * 0.4f);
		}
		
		// draw the active badge
		Texture activeTex = ResultsMenuSystem.Instance.g_activeCompleteTexture;

		// Badges scale with m_scale, while stars use 0.8 times it.
		float activeTextureWidth = (float)activeTex.width * m_scale;
		float activeTextureHeight = (float)activeTex.height * m_scale;


		posX = ScreenHandler.getScreenWidth() * 0.25f - (starTextureWidth * 0.5f * 1.0f);
        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * 1.0f);
        
        // These offsets centre the badge horizontally under the star and put its top at the star's
        // bottom edge. x ends at the slot centre minus half the badge width, and y at the screen
        // middle plus half the star height.
        posX += (starTextureWidth*0.5f) - (activeTextureWidth*0.5f);
        posY += (starTextureHeight*1.0f);
        
        starRect = new Rect(posX, posY, activeTextureWidth, activeTextureHeight);
		 
		GUI.DrawTexture(starRect, activeTex, ScaleMode.StretchToFill, true);
		
		// star 2 = perfect
		starIsPresent = alreadyGotPerfectStar;
		// The perfect and fastest slots repeat the same steps at half and three quarters of the
		// width, each with its own badge texture.
		if (!gotPerfectStarThisTime)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0F * starAlpha);
			
			Texture starTex = null;
			if (starIsPresent)
			{
				starTex = m_starTexture;
			}
			else
			{
				starTex = m_starMissingTexture;
			}
			
			posX = ScreenHandler.getScreenWidth() * 0.5f - (starTextureWidth * 0.5f * 1.0f);
	        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * 1.0f);
	        starRect = new Rect(posX, posY, starTextureWidth * 1.0f, starTextureHeight * 1.0f);
			
			GUI.DrawTexture(starRect, starTex, ScaleMode.StretchToFill, true);
		}
		
		if (starIsPresent)
		{
			GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
		}
		else
		{
			GUI.color = new Color(1, 1, 1, 1.0F * starAlpha * 0.4f);
		}
		
		// draw the active badge
		activeTex = ResultsMenuSystem.Instance.g_activePerfectTexture;

		activeTextureWidth = (float)activeTex.width * m_scale;
		activeTextureHeight = (float)activeTex.height * m_scale;


		posX = ScreenHandler.getScreenWidth() * 0.5f - (starTextureWidth * 0.5f * 1.0f);
        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * 1.0f);
        
        posX += (starTextureWidth*0.5f) - (activeTextureWidth*0.5f);
        posY += (starTextureHeight*1.0f);
        
        starRect = new Rect(posX, posY, activeTextureWidth, activeTextureHeight);
		 
		GUI.DrawTexture(starRect, activeTex, ScaleMode.StretchToFill, true);
		
		// star 3 = fastest
		starIsPresent = alreadyGotFastestStar;
		if (!gotFastestStarThisTime)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0F * starAlpha);
			
			Texture starTex = null;
			if (starIsPresent)
			{
				starTex = m_starTexture;
			}
			else
			{
				starTex = m_starMissingTexture;
			}
			
			posX = ScreenHandler.getScreenWidth() * 0.75f - (starTextureWidth * 0.5f * 1.0f);
	        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * 1.0f);
	        starRect = new Rect(posX, posY, starTextureWidth * 1.0f, starTextureHeight * 1.0f);
			
			GUI.DrawTexture(starRect, starTex, ScaleMode.StretchToFill, true);
		}
		
		if (starIsPresent)
		{
			GUI.color = new Color(1, 1, 1, 1.0F * starAlpha);
		}
		else
		{
			GUI.color = new Color(1, 1, 1, 1.0F * starAlpha * 0.4f);
		}
		
		// draw the active badge
		activeTex = ResultsMenuSystem.Instance.g_activeFastTexture;

		activeTextureWidth = (float)activeTex.width * m_scale;
		activeTextureHeight = (float)activeTex.height * m_scale;


		posX = ScreenHandler.getScreenWidth() * 0.75f - (starTextureWidth * 0.5f * 1.0f);
        posY = ScreenHandler.getScreenHeight() * 0.5f  - (starTextureHeight * 0.5f * 1.0f);
        
        posX += (starTextureWidth*0.5f) - (activeTextureWidth*0.5f);
        posY += (starTextureHeight*1.0f);
        
        starRect = new Rect(posX, posY, activeTextureWidth, activeTextureHeight);
		 
		GUI.DrawTexture(starRect, activeTex, ScaleMode.StretchToFill, true);
				
		// buttons
		foreach (dalberenButton button in m_buttons)
		{	
			// Buttons are drawn last, so they sit over the stars and badges.
			if (button != null)
			{
				button.OnGUI();
			}
		}
	}
	
	
	
	
	
	/// <summary>
	/// Draws a dark band from 55% to 80% of the screen height with two centred labels, each drawn
	/// twice: first in black 2 pixels lower, then in white on top as a shadow. Opacity follows
	/// m_baseAlpha.
	/// </summary>
	public void DrawPlaceholderMessage()
	{
		float alpha = m_baseAlpha;
		
		// title message
		GUIStyle s = GUI.skin.GetStyle("Label");
		s.alignment = TextAnchor.UpperLeft;
		s.font = m_bigText;
		
		float topMessageWidth = ScreenHandler.getScreenWidth() * 1.0f;
		// The label height is the big font's line height, taken before the font is switched, and
		// it is reused for the smaller subtitle too.
		float topMessageHeight = s.lineHeight;
		float topMessageX = 0.0f * m_scale;
		float topMessageY = 20.0f * m_scale;
		
		// variables for stacking them up
		float posX = topMessageX;
		float posY = topMessageY;
		
		// different font size
		s.font = m_smallText;
		
		float verticalShift = 0.05f;
		
		// little menu
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha*0.6f);
		GUI.DrawTexture (
			    new Rect(0, 
						ScreenHandler.getScreenHeight() * (0.5f+verticalShift), 
						Screen.width, 
						ScreenHandler.getScreenHeight() * 0.25f), 
			    ResultsMenuSystem.Instance.g_blankTexture, 
				ScaleMode.StretchToFill, 
				true, 
				0.0F);
		
		// static
		posX = ScreenHandler.getScreenWidth() * 0.0f;
		posY = ScreenHandler.getScreenHeight() * (0.5f + 0.05f + verticalShift);
		
		// simple message
		string labelText = "Placeholder Screen!!";
		string labelSubText = "Work In Progress!!";

		// big text

		s.font = m_bigText;
		s.alignment = TextAnchor.MiddleCenter;

		// The black copy is drawn first, 2 pixels lower, so the white text covers all of it except
		// the offset edge.
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label (new Rect(posX, posY+2, topMessageWidth, topMessageHeight), labelText);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		GUI.Label (new Rect(posX, posY, topMessageWidth, topMessageHeight), labelText);
		
		// static
		posX = ScreenHandler.getScreenWidth() * 0.0f;
		posY = ScreenHandler.getScreenHeight() * (0.62f + verticalShift);
		
		s.font = m_mediumText;
		s.alignment = TextAnchor.MiddleCenter;
		
		// shadow text
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label (new Rect(posX, posY+2, topMessageWidth, topMessageHeight), labelSubText);
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.Label (new Rect(posX, posY, topMessageWidth, topMessageHeight), labelSubText);
		
	}
	

}
