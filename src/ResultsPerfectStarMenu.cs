/*
 * Shows the perfect-star award screen: a darkened backdrop, a sliding title, a star that grows and
 * fades in at screen centre, a particle burst, an audio sting and one button. Initialise loads
 * fonts and builds the button once, Enter restarts the effects and lowers the music, and Exit
 * stops them and restores full volume. Pressing the button or one of many keys starts the button's
 * exit animation. Only when the button reports itself inactive does Update return the next menu:
 * the fast-star screen if that star was also earned, otherwise the plain results menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResultsPerfectStarMenu : BaseMenu
{
	// Buttons to track
	private dalberenButton m_coolButton;
	private List<dalberenButton> m_buttons;
	/// <summary>
	/// True from Enter until the player chooses to leave; while false, Update only runs the
	/// button's retreat.
	/// </summary>
	private bool m_active = false;

	// Button Handling
	private BaseMenu m_returnMenu;

	// Supporting fonts
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;

	// Star Texture
	private Texture m_starTexture;
	private Texture m_dropShadow512x128;

	// Particle systems
	private GameObject m_starParticleGO;
	private ParticleSystem m_starParticleSystem;

	// Scaling Parameter
	private float m_scale = 1.0f;
	/// <summary>
	/// Each earned star's scale restarts at zero in Enter and climbs back to 1 in Update.
	/// </summary>
	private float m_completeScale = 1.0f;
	private float m_perfectScale = 1.0f;
	private float m_fastScale = 1.0f;

	#region Game Hooks
	public override void Initialise()
	{
		// get the scale to apploy ot the menu items
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();
		
		// Small and large screen types get their own font sets, and every other type falls back to
		// the middle set.
		if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");		
		}
		else if (ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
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
		// The particle system is optional, and when no object carries the tag every particle call
		// below is skipped.
		m_starParticleGO = GameObject.FindGameObjectWithTag("StarParticleSystem");

		if( m_starParticleGO)
		{
			m_starParticleSystem = m_starParticleGO.GetComponent<ParticleSystem>();
		}
		// Create the buttons
		m_buttons = new List<dalberenButton>();
		
		// Workout menu layout
		int verticalMargin = (int)(64.0f * m_scale);
		
		int dropShadowDistance = (int)(16.0f * m_scale);
		int pressedOffset = (int)(8.0f * m_scale);
		
		float dropShadowAlpha = 0.3f;
		
		// The height is read from the next-level texture, scaled, and it places the cool button's
		// centre half a height plus the margin above the bottom edge. With m_scale 1, a 128-pixel
		// texture and a 1080-high screen, y = 1080 - 64 - 64 = 952, and x is three quarters of the
		// screen width.
		float buttonHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonHeight *= m_scale;
		
		m_coolButton = new dalberenButton(ResultsMenuSystem.Instance.g_coolUnpressedTexture, m_dropShadow512x128, (ScreenHandler.getScreenWidth() * 3 / 4), (int)(ScreenHandler.getScreenHeight() - buttonHeight * 0.5f - verticalMargin * 1.0f), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_coolButton);
		m_coolButton.m_scale = m_scale;
		m_coolButton.m_hitScaleX = 1.1f;
		m_coolButton.m_hitScaleY = 2.0f;
		m_coolButton.SetSpawnDelay(0.6f);
		
		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
	}

	public override void Enter()
	{
		// initialise the baseMenu
		base.Enter();

		// Start the button entry animations
		foreach (dalberenButton button in m_buttons) {
			if(button != null){
				button.Start();
			}
		}

		// set
		m_returnMenu = null;

		// AwardStar
		if (SuperCore.instance().didLastEarnCompleteStar())
		{
			// Only earned stars restart from zero; the others keep their previous scale.
			m_completeScale = 0;
		}
		if (SuperCore.instance().didLastEarnPerfectStar())
		{
			m_perfectScale = 0;
		}
		if (SuperCore.instance().didLastEarnFastStar())
		{
			m_fastScale = 0;
		}
		
		if( m_starParticleSystem)
		{
			// Stop and Clear before Play discard particles left from an earlier showing, so the
			// burst starts fresh.
			m_starParticleSystem.Stop();
			m_starParticleSystem.Clear();
			m_starParticleSystem.Play();
		}
		
		if(ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Play();
		}
		
		// Music is ducked while the sting plays and set back to full in Exit.
		LevelMusicManagerScript.instance.SetVolume(0.3f);

		m_active = true;
	}

	public override void Exit()
	{
		// reset things
		if( m_starParticleSystem)
		{
			m_starParticleSystem.Stop();
			m_starParticleSystem.Clear();
		}
		
		if(ResultsMenuSystem.Instance.g_awardStingGO)
		{
			ResultsMenuSystem.Instance.g_awardStingGO.audio.Stop();
		}
		
		LevelMusicManagerScript.instance.SetVolume(1);
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		// Call base update
		base.Update (timeDelta);
		
		// get the next menu to use
		BaseMenu nextMenu = this;
		
		// Particle Effects
		if(m_starParticleSystem){
			// The particles are stepped by hand with the real-time delta that ResultsMenuSystem
			// passes in.
			m_starParticleSystem.Simulate(timeDelta, true, false);
		}

		// Am I active?
		if (m_active) {

			// Star Animation Scaling Speed
			m_completeScale += timeDelta *1.5f;
			// At 1.5 per second a scale climbs from 0 to 1 in about 0.67 s, and the clamp then
			// holds it at 1.
			m_perfectScale += timeDelta *1.5f;
			m_fastScale += timeDelta *1.5f;

			//Clamping
			m_completeScale = Mathf.Clamp (m_completeScale, 0.0f, 1.0f);
			m_perfectScale = Mathf.Clamp (m_perfectScale, 0.0f, 1.0f);
			m_fastScale = Mathf.Clamp (m_fastScale, 0.0f, 1.0f);

			// Test for input
			bool exitSystem = false;
			bool forceExit = false;
			
			// Left arrow, a row of letter keys, space, return or the Proceed input all count as
			// confirming, just like pressing the button.
			bool keyLeft = Input.GetKeyDown (KeyCode.LeftArrow);
			bool keyRight = Input.GetKeyDown (KeyCode.RightArrow);			
			keyRight |= Input.GetKeyDown (KeyCode.A);
			keyRight |= Input.GetKeyDown (KeyCode.Z);
			keyRight |= Input.GetKeyDown (KeyCode.X);
			keyRight |= Input.GetKeyDown (KeyCode.C);
			keyRight |= Input.GetKeyDown (KeyCode.V);
			keyRight |= Input.GetKeyDown (KeyCode.B);
			keyRight |= Input.GetKeyDown (KeyCode.N);
			keyRight |= Input.GetKeyDown (KeyCode.M);
			keyRight |= Input.GetKeyDown (KeyCode.Space);
			keyRight |= Input.GetKeyDown (KeyCode.Return);
			keyRight |= Input.GetKeyDown (KeyCode.D);
			keyRight |= Input.GetButtonDown("Proceed");
			if (keyLeft || keyRight) {
				
				// OK set the exit menu pressed
				if( SuperCore.instance().didLastEarnFastStar() ){
					// The fast-star screen follows only if that star was also earned; otherwise
					// control returns to the plain results menu.
					nextMenu = ResultsMenuSystem.Instance.getResultsFastStarMenu();
				}
				else{
					nextMenu = ResultsMenuSystem.Instance.getResultsMenu();
				}

				// Flag the exit
				exitSystem = true;
				// forceExit skips the button loop below, where an Update returning true counts as
				// a press, so a key and a click in one frame take only one exit.
				forceExit = true;
			}

			// Don't accept input if already quitting
			if(!forceExit){

				// loop through the buttons
				foreach( dalberenButton button in m_buttons ){

					// check button
					if( button != null && button.Update(timeDelta) ){
						
						// Does the button command differ
						if (button == m_coolButton) {
							// OK set the exit menu pressed
							if( SuperCore.instance().didLastEarnFastStar() )
							{
								nextMenu = ResultsMenuSystem.Instance.getResultsFastStarMenu();
							} else {
								nextMenu = ResultsMenuSystem.Instance.getResultsMenu();
							}
						}

						// Flag the exit
						exitSystem = true;

						// Break out
						break;
					}
				}
			}
			
			// Is the results leaving?
			if( exitSystem ){

				// Ask the buttons to retreat
				foreach( dalberenButton button in m_buttons ){
					if( button != null ){
						button.RequestExit();
					}
				}
				
				// We Are Not longer Active!!
				m_returnMenu = nextMenu;
				// The chosen menu is kept in m_returnMenu and this menu stays current, so the
				// buttons can finish retreating before the hand-over.
				nextMenu = this;
				m_active = false;
			}
		}
		else {


			// Update the button wind back states only
			foreach( dalberenButton button in m_buttons ){
				if( button != null ){
					button.Update(timeDelta);
				}
			}

			// m_buttons[0] is the cool button, the only entry in the list, and its inactive state
			// is the signal to return m_returnMenu.
			if( m_buttons[0].isInactive() ){
				nextMenu = m_returnMenu;
			}
		}
		return nextMenu;
	}

	public override void Draw()
	{
		// draw the star
		float starScale = ResultsMenuSystem.Instance.m_starAppearCurve.Evaluate(m_baseTimer);
		// The alpha curve is read at twice the menu timer, so the fade runs at double the speed of
		// the scale curve.
		float starAlpha = ResultsMenuSystem.Instance.m_starAppearAlphaCurve.Evaluate(m_baseTimer * 2.0f);
		
		float backgroundAppearTimer = m_baseTimer;
		backgroundAppearTimer = dalberenUtility.easeIn(backgroundAppearTimer, 0.0f, 1.0f, 0.6f);
		
		// The black overlay's alpha is 0.3 times the eased timer value.
		GUI.color = new Color(0,0,0,0.3f * backgroundAppearTimer);
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0.0f);

		float messageScale = m_scale * 1.0f;
		// The skin's Label style is changed in place, and the plain GUI.Label calls below draw
		// with it, so the font and alignment set here carry over to each later label.
		GUIStyle insideStyle = GUI.skin.GetStyle ("Label");
		insideStyle.alignment = TextAnchor.MiddleCenter;
		insideStyle.font = m_bigText;
		float iconWidth = m_starTexture.width * messageScale;
		float iconHeight = m_starTexture.height * messageScale;

		// get the title sizes
		float labelW = (Screen.width * 1.0f);
		float labelH = (Screen.height * 0.2f);

		// get the label info
		float titleOffset = ResultsMenuSystem.Instance.m_titleAppearCurve.Evaluate(m_baseTimer);
		// A curve value of 1 lifts the title by 0.2 of the screen height, its own label height,
		// which takes it out of view; 0 leaves it at the top. On a 1080-high screen, 0.5 gives an
		// offset of -108.
		titleOffset = titleOffset * Screen.height * -0.2f;
			
		// Start with the title
		GUI.color = new Color(1,1,1, 1.0f * starAlpha);
		GUI.Label (new Rect(0.0f, 0.0f + titleOffset, labelW, labelH), "You Got The Perfect Star!!");

		GUI.color = new Color(1,1,1,1.0f * starAlpha);
		insideStyle.font = m_mediumText;
		GUI.Label (new Rect(0.0f, Screen.height * 0.1f + titleOffset, labelW, labelH), "Well Done!");
		
		// The star stays centred as it scales. With a 1920-wide screen, a 256-wide icon and
		// starScale 0.5, starX = 960 - 64 = 896 and the drawn width is 128.
		float starX = ScreenHandler.getScreenWidth() * 0.5f - iconWidth * 0.5f * starScale;
		float starY = ScreenHandler.getScreenHeight() * 0.5f - iconHeight * 0.5f * starScale;
		
		Rect starRect = new Rect (starX, starY, iconWidth * starScale, iconHeight * starScale);
		GUI.color = new Color(1,1,1,starAlpha);
		GUI.DrawTexture(starRect, m_starTexture, ScaleMode.StretchToFill, true);
		
		// Loop through the next menu cool button
		foreach (dalberenButton button in m_buttons) {
			if (button != null){
				button.OnGUI();
			}
		}
	}
	
	/// <summary>
	/// Draws a work-in-progress banner that fades with the base menu's m_baseAlpha rather than the
	/// star curves.
	/// </summary>
	public void DrawPlaceholderMessage()
	{
		// Reset the counters
		float globalAlpha = m_baseAlpha;
		
		// Prepare the GUI
		GUIStyle insideStyle = GUI.skin.GetStyle ("Label");
		insideStyle.alignment = TextAnchor.UpperLeft;
		insideStyle.font = m_bigText;
		float backWidth = ScreenHandler.getScreenWidth() * 1.0f;
		float backHeight = insideStyle.lineHeight;
		
		// Draw the outside of the block
		float blockY = 0.0f * m_scale;
		float blockX = 20.0f * m_scale;
		
		// Draw the backing into the block
		float insideX = blockX;
		float insideY = blockY;
		
		// Draw the back drop
		insideStyle.font = m_smallText;
		float deltaY = 0.05f;
		
		// Draw the description block first on top
		GUI.color = new Color (0, 0, 0, globalAlpha * 0.6f);
		// The dark band spans 0.55 to 0.8 of the screen height, with the title at 0.6 and the text
		// at 0.67.
		GUI.DrawTexture (new Rect (0, ScreenHandler.getScreenHeight() * (0.5f + deltaY), Screen.width, ScreenHandler.getScreenHeight() * 0.25f), ResultsMenuSystem.Instance.g_blankTexture);
		
		insideX = ScreenHandler.getScreenWidth() * 0.0f;
		insideY = ScreenHandler.getScreenHeight() * (0.55f + deltaY);
		
		
		string levelDescriptionTitle = "Placeholder Screen!!";
		string levelDescription = "Work In Progress!!";
		
		// Draw the title inside the block elements
		insideStyle.font = m_bigText;
		insideStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color (0, 0, 0, globalAlpha);
		// Each label is drawn first in black two pixels lower, then in white on top, which gives
		// it a drop shadow.
		GUI.Label (new Rect (insideX, insideY + 2, backWidth, backHeight), levelDescriptionTitle);
		GUI.color = new Color (1, 1, 1, globalAlpha);
		GUI.Label (new Rect (insideX, insideY, backWidth, backHeight), levelDescriptionTitle);
		
		// draw the text
		insideX = ScreenHandler.getScreenWidth() * 0.0f;
		insideY = ScreenHandler.getScreenHeight() * (0.62f + deltaY);
		insideStyle.font = m_mediumText;
		insideStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color (0, 0, 0, globalAlpha);
		GUI.Label (new Rect (insideX, insideY + 2, backWidth, backHeight), levelDescription);
		GUI.color = new Color (1, 1, 1, globalAlpha);
		GUI.Label (new Rect (insideX, insideY, backWidth, backHeight), levelDescription);

	}
	#endregion
}
