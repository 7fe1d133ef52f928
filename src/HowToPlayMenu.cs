/*
 * A paged "how to play" screen driven by a menu owner through Initialise, then Enter, then Update
 * and Draw each frame. Initialise loads fonts sized to the screen type, builds back, previous and
 * next buttons, and fills a page list with a texture list of the same length and order. Update
 * reads stick, keys and button taps to move a clamped page index, or starts an exit that loads
 * "MenuScene" and hands control to m_returnMenu once the buttons have gone inactive. Draw fades
 * the current page's text and picture in over 0.6 s, timed by a counter that Update resets
 * whenever the page changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HowToPlayMenu : BaseMenu {

	// Textures
	private Texture						m_unpressedBackTexture;
	private Texture 					m_dropShadow512x128;
	private Texture						m_dropShadow256x128;
	private Texture 					m_blankTexture;

	// Buttons
	private dalberenButton					m_backButton;
	private List<dalberenButton>				m_buttons;

	// Menu data
	private bool						m_active;
	private BaseMenu					m_returnMenu;

	// Fonts
	private Font						m_bigText;

	// HowToPlay texture pages
	private List<Texture>				m_HTTextureList;

	/// <summary>
	/// Index into both m_pages and m_HTTextureList; Update keeps it clamped to 0..m_pages.Count-1.
	/// </summary>
	private int							m_currentPage;
	private enum Page						{ Power, Direction, PowerStandalone, DirectionStandalone, CollectGems, ActivatePad, LandOnPad, GreenCollision, RedCollision, LevelStars, DifficultyStars, GameStars, GameTime }
	private List<Page>					m_pages;

	private dalberenButton					m_previousButton;
	private dalberenButton					m_nextButton;
	
	private Font						m_mediumText;
	private Font						m_smallText;

	private float						m_scale = 1f;

	/// <summary>
	/// Axis value from the previous frame, used so a held stick turns only one page per push.
	/// </summary>
	private float						m_lastLeftRight = 1.0f;
	/// <summary>
	/// Seconds spent on the current page; Draw turns it into the fade-in alpha.
	/// </summary>
	private float						m_timer;

	public HowToPlayMenu()
	{
	}
	
	
	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();

		// Font sizes step with the screen class: small uses 40/30/20, large 80/60/40, and every
		// other type 60/40/30.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall) {
			m_bigText 				= (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText			= (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText				= (Font)Resources.Load("Fonts/Asap20/Asap20");
		} else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge) {
			m_bigText 				= (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_mediumText			= (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText				= (Font)Resources.Load("Fonts/Asap40/Asap40");
		} else {
			m_bigText 				= (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText			= (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText				= (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		
		m_unpressedBackTexture		= HowToPlayMenuSystem.Instance.g_unpressedBackTexture;
		m_dropShadow512x128			= HowToPlayMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128			= HowToPlayMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture				= HowToPlayMenuSystem.Instance.g_blankTexture;
		
		m_buttons					= new List<dalberenButton>();

		float scale					= ScreenHandler.getScale();
		int bottomSpacing			= (int)(64f * scale);
		int dropShadowDistance				= (int)(16f * scale);
		int pressedOffset				= (int)(8f * scale);
		float dropShadowAlpha			= 0.3f;
		int backButtonX					= ScreenHandler.getScreenWidth()/2;
		// Centres the back button above a bottom margin; e.g. scale 1, a 128 px tall texture and a
		// 768 px screen give 768 - (64 + 64) = 640.
		int backButtonY					= ScreenHandler.getScreenHeight() - ((int)(m_unpressedBackTexture.height*scale)/2 + bottomSpacing);

		m_backButton				= new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, backButtonX, backButtonY, dropShadowDistance, dropShadowAlpha, pressedOffset);
		// The back button must stay first in m_buttons, because Update tests
		// m_buttons[0].isInactive() to decide when the exit has finished.
		m_buttons.Add(m_backButton);
		m_backButton.m_scale		= scale;



		// Previous and next sit at 15% and 85% of the screen width, halfway down.
		m_previousButton			= new dalberenButton(HowToPlayMenuSystem.Instance.g_unpressedPreviousTexture, m_dropShadow256x128, (int)(ScreenHandler.getScreenWidth()*0.15f), (int)(ScreenHandler.getScreenHeight()*0.5f), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_previousButton);
		m_previousButton.m_scale	= scale;
		m_previousButton.m_multiPress = true;
		m_previousButton.m_hitScaleX = 1.1f;
		m_previousButton.m_hitScaleY = 2.0f;

		m_nextButton				= new dalberenButton(HowToPlayMenuSystem.Instance.g_unpressedNextTexture, m_dropShadow256x128, (int)(ScreenHandler.getScreenWidth()*0.85f), (int)(ScreenHandler.getScreenHeight()*0.5f), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_nextButton);
		m_nextButton.m_scale		= scale;
		m_nextButton.m_multiPress 	= true;
		m_nextButton.m_hitScaleX 	= 1.1f;
		m_nextButton.m_hitScaleY 	= 2.0f;

		// Both arrows start hidden; Update calls Spawn or Kill on them every frame according to
		// the current page.
		m_previousButton.Kill();
		m_nextButton.Kill();

		// Page order here is the order shown; its length also sets the clamp range and the "N of
		// M" count.
		m_pages						= new List<Page>();
		m_pages.Add(Page.PowerStandalone);
		m_pages.Add(Page.DirectionStandalone);
		m_pages.Add(Page.CollectGems);
		m_pages.Add(Page.ActivatePad);
		m_pages.Add(Page.LandOnPad);
		m_pages.Add(Page.GreenCollision);
		m_pages.Add(Page.RedCollision);
		m_pages.Add(Page.LevelStars);
		m_pages.Add(Page.DifficultyStars);
		m_pages.Add(Page.GameStars);
		m_pages.Add(Page.GameTime);

		// Parallel to m_pages, read with the same index: entry i is the picture for page i, null
		// for none. Adding, removing or reordering a page must be mirrored here, or Draw will show
		// the wrong picture or index past the end.
		m_HTTextureList						= new List<Texture>();
		m_HTTextureList.Add(null);
		m_HTTextureList.Add(null);
		m_HTTextureList.Add(HowToPlayMenuSystem.Instance.g_HTPTexture005);
		m_HTTextureList.Add(HowToPlayMenuSystem.Instance.g_HTPTexture006);
		m_HTTextureList.Add(HowToPlayMenuSystem.Instance.g_HTPTexture007);
		m_HTTextureList.Add(HowToPlayMenuSystem.Instance.g_HTPTexture008);
		m_HTTextureList.Add(HowToPlayMenuSystem.Instance.g_HTPTexture009);
		m_HTTextureList.Add(null);
		m_HTTextureList.Add(null);
		m_HTTextureList.Add(null);
		m_HTTextureList.Add(null);
	}



	
	public override void Enter()
	{
		base.Enter();

		foreach(dalberenButton button in m_buttons) {
			if(button != null) {
				// Start the buttons pulsing
				button.Start();
			}
		}
		// Starting at 1.0 means a stick already held when the screen opens turns no page until it
		// returns to the centre.
		m_lastLeftRight		= 1.0f;

		m_returnMenu = null;
		m_currentPage = 0;
		m_active = true;

		m_timer				= 0f;
	}
	
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);

		// Stay on the same menu unless told to do otherwise
		BaseMenu 			nextMenu = this;

		int					lastPage = m_currentPage;

		// If the game is running
		if(m_active) {
			// Careful here:  the buttons and the global key inputs can trigger different things...
			bool				animateOut		= false;
			bool				hasButtonBeenHit= false;
			bool				hasBackBeenHit	= false;
			bool				moveLeft		= false;
			bool				moveRight		= false;

			// Check all the keyboard inputs
			float 				axisLeftRight	= Input.GetAxis("Left-Right");
			// Edge detection: a page turn fires only when last frame's axis was within ±0.5 and
			// this frame's goes past it, so holding the stick does not repeat.
			if(Mathf.Abs(m_lastLeftRight) <= 0.5f) {
				if(axisLeftRight > 0.5f) {
					moveRight				= true;
				} else if(axisLeftRight < -0.5f) {
					moveLeft				= true;
				}
			}
			m_lastLeftRight					= axisLeftRight;

			// Loads of keys for 'TRACK'!
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.A);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.Z);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.X);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.C);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.V);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.B);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.N);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.M);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.Space);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.Return);
			hasButtonBeenHit				|= Input.GetKeyDown(KeyCode.D);
			hasButtonBeenHit				|= Input.GetButtonDown("Proceed");
			// And a few for 'BACK' too!
			hasBackBeenHit					|= Input.GetButtonDown("Back");
			hasBackBeenHit					|= Input.GetKeyDown(KeyCode.Escape);
			hasBackBeenHit					|= Input.GetKeyDown(KeyCode.Backspace);
			// A few non gamepad button ones
			moveLeft						|= Input.GetKeyDown(KeyCode.LeftArrow);
			moveRight						|= Input.GetKeyDown(KeyCode.RightArrow);

			// Zip if the back button was triggered or the key is pressed
			if(hasBackBeenHit) {
				animateOut					= true;
				Application.LoadLevel("MenuScene");

			// Check for key input first
			} else if(moveLeft) {
				m_currentPage --;
				// Clamping stops at the ends; e.g. on page 0 a left press gives -1, which clamps
				// back to 0.
				m_currentPage				= Mathf.Clamp(m_currentPage, 0, m_pages.Count-1);
			} else if(moveRight) {
				m_currentPage ++;
				m_currentPage				= Mathf.Clamp(m_currentPage, 0, m_pages.Count-1);

			// Otherwise check for tap inputs
			} else {
				foreach(dalberenButton button in m_buttons) {
					if(button != null) {
						// The loop stops at the first button that reports a hit, so one tap
						// changes at most one thing per frame.
						if(button.Update(timeDelta)) {
							if(button == m_backButton) {
								animateOut 	= true;
								Application.LoadLevel("MenuScene");
							} else if(button == m_previousButton) {
								m_currentPage --;
							} else if(button == m_nextButton) {
								m_currentPage ++;
							}
							// Runs for every hit button, including back, where it leaves the index
							// unchanged.
							m_currentPage	= Mathf.Clamp(m_currentPage, 0, m_pages.Count-1);
							break;
						}
					}
				}
			}

			// If an exit is requested, request all buttons then update no more
			if(animateOut) {
				// Each button is asked to play its exit, and m_active is cleared so later frames
				// go to the branch that only animates.
				foreach(dalberenButton button in m_buttons) {
					if(button != null) {
						button.RequestExit();
					}
				}
				m_active = false;
			}

		// Otherwise the menus are now fading in or out
		} else {
			// Update all buttons anyway
			foreach(dalberenButton button in m_buttons) {
				if(button != null) {
					button.Update(timeDelta);
				}
			}

			// If the first button is inactive assume all the others are too
			if(m_buttons[0].isInactive()) {
				nextMenu					= m_returnMenu;
			}
		}

		// Arrows are toggled every frame, so previous is hidden on the first page and next on the
		// last; e.g. with 11 pages, next disappears at index 10.
		if(m_currentPage == 0) {
			m_previousButton.Kill();
		} else {
			m_previousButton.Spawn();
		}

		if(m_currentPage == m_pages.Count-1) {
			m_nextButton.Kill();
		} else {
			m_nextButton.Spawn();
		}


		// A page change restarts the fade-in. The timer advances by Time.deltaTime, not by the
		// timeDelta argument.
		if(lastPage != m_currentPage) {
			m_timer			= 0f;
		} else {
			m_timer			= m_timer + Time.deltaTime;
		}

		return nextMenu;
	}
	


	public override void Draw()
	{
		// Fade-in alpha: the timer over 0.6 s, clamped to 0..1, then scaled by the menu's base
		// alpha; e.g. 0.3 s gives 0.5 before scaling.
		float				textDrawT		= m_timer/0.6f;
		textDrawT			= Mathf.Clamp(textDrawT, 0f, 1f);

		textDrawT			*= m_baseAlpha;

		// This is the skin's shared Label style, changed in place, so font and alignment persist
		// into later labels; each block below resets them before drawing.
		GUIStyle			instructionStyle = GUI.skin.GetStyle("Label");
		instructionStyle.alignment			= TextAnchor.MiddleCenter;
		instructionStyle.font				= m_bigText;

		float				footerWidth		= Screen.width*0.9f;
		float				footerHeight	= Screen.height*0.2f;

		float				bodyWidth		= Screen.width*0.5f;
		float				bodyHeight		= Screen.height*0.5f;

		GUI.color							= new Color(1f, 1f, 1f, textDrawT);

		string				headingLine1			= string.Empty;
		string				headingLine2			= string.Empty;
		string				noteLine1			= string.Empty;
		string				noteLine2			= string.Empty;
		string				bodyText			= string.Empty;
		// Each page fills only the strings it needs; empty ones still draw, as blank labels.
		switch(m_pages[m_currentPage]) {
		case Page.Power:
			headingLine1						= "Press Right Side Of";
			headingLine2						= "Screen To Climb.";
			noteLine2						= "(Let Go To Fall.)";
			break;
		case Page.Direction:
			headingLine1						= "Left Side Of Screen";
			headingLine2						= "Controls Direction.";
			noteLine2						= "(Joystick Created By Pressing Screen.)";
			break;
		case Page.PowerStandalone:
			headingLine1						= "Press Power Button To Climb.";
			headingLine2						= "(Let Go To Fall.)";
			bodyText						= "By default, Power is assigned to the following keys:\nCtrl, Shift, Space, Z, X, C, V, B, N, M\n\nSet up a controller using the Input tab of the startup dialog.";
			break;
		case Page.DirectionStandalone:
			headingLine1						= "Arrow Keys Control Direction.";
			headingLine2						= string.Empty;
			bodyText						= "Set up a controller using the Input tab of the startup dialog.";
			break;
		case Page.CollectGems:
			headingLine1						= "Collect Gems...";
			break;
		case Page.ActivatePad:
			headingLine1						= "Landing Pad Activates When";
			headingLine2						= "You Collect ALL Gems...";
			break;
		case Page.LandOnPad:
			headingLine1						= "Land On Pad To";
			headingLine2						= "Complete Level...";
			break;
		case Page.GreenCollision:
			headingLine1						= "Avoid Collisions!";
			noteLine1						= "(1 Second Penalty Per Collision.)";
			break;
		case Page.RedCollision:
			headingLine1						= "Collision With Red Objects";
			headingLine2						= "Results In DISQUALIFICATION!";
			break;

		case Page.LevelStars:
			headingLine1						= "Level Stars";
			break;
		case Page.DifficultyStars:
			headingLine1						= "Difficulty Stars";
			break;
		case Page.GameStars:
			headingLine1						= "Game Stars";
			break;
		case Page.GameTime:
			headingLine1						= "Game Time";
			break;
		}
		instructionStyle.font				= m_mediumText;
		instructionStyle.alignment			= TextAnchor.MiddleCenter;
		GUI.color							= new Color(1f, 1f, 1f, textDrawT);
		// Each label rect is footerHeight tall and placed so its centre sits at the given fraction
		// of screen height (8% and 15% for headings); MiddleCenter then centres the text on that
		// line.
		GUI.Label(new Rect(Screen.width * 0.5f - footerWidth * 0.5f, Screen.height * 0.08f - footerHeight * 0.5f, footerWidth, footerHeight), headingLine1);
		GUI.Label(new Rect(Screen.width * 0.5f - footerWidth * 0.5f, Screen.height * 0.15f - footerHeight * 0.5f, footerWidth, footerHeight), headingLine2);
		instructionStyle.font				= m_smallText;
		// Note lines at 18% and 22% of the height are drawn at 60% of the fade alpha to sit back
		// from the headings.
		GUI.color							= new Color(1f, 1f, 1f, textDrawT*0.6f);
		GUI.Label(new Rect(Screen.width * 0.5f - footerWidth * 0.5f, Screen.height * 0.18f - footerHeight * 0.5f, footerWidth, footerHeight), noteLine1);
		GUI.color							= new Color(1f, 1f, 1f, textDrawT*0.6f);
		GUI.Label(new Rect(Screen.width * 0.5f - footerWidth * 0.5f, Screen.height * 0.22f - footerHeight * 0.5f, footerWidth, footerHeight), noteLine2);
		GUI.color							= new Color(1f, 1f, 1f, textDrawT*1f);
		GUI.Label(new Rect(Screen.width * 0.5f - bodyWidth * 0.5f, Screen.height * 0.5f - bodyHeight * 0.5f, bodyWidth, bodyHeight), bodyText);

		// Draw any adjuncts to the instructions, centered under the PanelBG output
		Texture				htpTexture		= m_HTTextureList[m_currentPage];
		if(htpTexture != null) {
			float			scaleOffset		= 0.9f;
			float			yPos			= Screen.height*0.5f;
			// The picture is drawn at 90% of its scaled size, centred on the screen; e.g. a
			// 512x256 texture at scale 1 becomes 460.8x230.4.
			float			boxW			= htpTexture.width*m_scale*scaleOffset;
			float			boxH			= htpTexture.height*m_scale*scaleOffset;
			float			xPos			= ScreenHandler.getScreenWidth()*0.5f - boxW*0.5f;
			Rect			boxRect			= new Rect(xPos, yPos - boxH*0.5f, boxW, boxH);
			GUI.color						= new Color(1, 1, 1, textDrawT);
			GUI.DrawTexture(boxRect, htpTexture, ScaleMode.StretchToFill, true, 0);
		}

		// Reveal some progress!
		string				progressString	= string.Format("{0} of {1}", m_currentPage+1, m_pages.Count);
		GUI.color							= new Color(1, 1, 1, m_baseAlpha*0.3f);
		instructionStyle.font				= m_smallText;
		instructionStyle.alignment			= TextAnchor.UpperLeft;
		GUI.Label(new Rect(ScreenHandler.getScreenWidth()*0.01f, ScreenHandler.getScreenHeight()*0.0f, footerWidth, footerHeight), progressString);


		// For some pages we need to add extra stuff
		GUI.color							= new Color(1f, 1f, 1f, textDrawT);
		switch(m_pages[m_currentPage]) {
		case Page.LevelStars:
			instructionStyle.font				= m_smallText;
			instructionStyle.alignment			= TextAnchor.UpperCenter;
			GUI.color							= new Color(1f, 1f, 1f, textDrawT);
			// Level stars page: the three captions are MiddleLeft labels whose rects are centred
			// at 35%, 50% and 65% of the height, matching the rows of star icons drawn below.
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.15f, Screen.width*0.50f, Screen.height*0.50f), "Earn 3 Level Stars per Level");

			instructionStyle.font				= m_smallText;
			instructionStyle.alignment			= TextAnchor.MiddleLeft;
			GUI.Label(new Rect(Screen.width*0.47f, Screen.height*0.35f-Screen.height*0.5f * 0.5f, Screen.width*0.50f, Screen.height*0.50f), "Complete Level");
			GUI.Label(new Rect(Screen.width*0.47f, Screen.height*0.50f-Screen.height*0.5f * 0.5f, Screen.width*0.50f, Screen.height*0.50f), "Perfect Level");
			GUI.color							= new Color(1, 1, 1, textDrawT * 0.6f);
			GUI.Label(new Rect(Screen.width*0.50f, Screen.height*0.55f-Screen.height*0.5f * 0.5f, Screen.width*0.50f, Screen.height*0.50f), "(no collisions)");
			GUI.color							= new Color(1,1,1, textDrawT);
			GUI.Label(new Rect(Screen.width*0.47f, Screen.height*0.65f-Screen.height*0.5f * 0.5f, Screen.width*0.50f, Screen.height*0.50f), "Beat Target Time");

			// Stars are drawn fully opaque, so unlike the text they do not fade in.
			GUI.color							= new Color(1, 1, 1, 1);
			Texture			starTexture			= HowToPlayMenuSystem.Instance.g_starTexture;
			float			starScale			= m_scale*0.3f;
			float			texWidth			= starTexture.width*starScale;
			float			texHeight			= starTexture.height*starScale;
			// Stars sit at 30% of scaled size, centred at 40% of the width, just left of the
			// captions that start at 47%.
			float			xTL					= ScreenHandler.getScreenWidth()*0.4f - texWidth * 0.5f;
			float			yTL					= ScreenHandler.getScreenHeight()*0.35f - texHeight * 0.5f;
			Rect			starRect					= new Rect(xTL, yTL, texWidth, texHeight);
			GUI.DrawTexture(starRect, starTexture, ScaleMode.StretchToFill, true, 0);
			xTL					= ScreenHandler.getScreenWidth()*0.4f - texWidth * 0.5f;
			yTL					= ScreenHandler.getScreenHeight()*0.5f - texHeight * 0.5f;
			starRect					= new Rect(xTL, yTL, texWidth, texHeight);
			GUI.DrawTexture(starRect, starTexture, ScaleMode.StretchToFill, true, 0);
			xTL					= ScreenHandler.getScreenWidth()*0.4f - texWidth * 0.5f;
			yTL					= ScreenHandler.getScreenHeight()*0.65f - texHeight * 0.5f;
			starRect					= new Rect(xTL, yTL, texWidth, texHeight);
			GUI.DrawTexture(starRect, starTexture, ScaleMode.StretchToFill, true, 0);



			break;
		case Page.DifficultyStars:
			instructionStyle.font				= m_smallText;
			instructionStyle.alignment			= TextAnchor.MiddleCenter;
			GUI.color							= new Color(1f, 1f, 1f, textDrawT);
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.25f, Screen.width*0.50f, Screen.height*0.50f), "Difficulty Stars are earned by " +
					"completing, perfecting, and beating Target Times in all the levels in a Difficulty Mode.");
			break;
		case Page.GameStars:
			instructionStyle.font				= m_smallText;
			instructionStyle.alignment			= TextAnchor.MiddleCenter;
			GUI.color							= new Color(1f, 1f, 1f, textDrawT);
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.25f, Screen.width*0.50f, Screen.height*0.50f), "Game Stars are earned by " +
					"completing, perfecting, and beating Target Times in all the levels in the game!" + "\n\n" + "3 Star the game for a secret bonus!");
			break;
		case Page.GameTime:
			instructionStyle.font				= m_smallText;
			instructionStyle.alignment			= TextAnchor.MiddleCenter;
			GUI.color							= new Color(1f, 1f, 1f, textDrawT);
			GUI.Label(new Rect(Screen.width*0.25f, Screen.height*0.25f, Screen.width*0.50f, Screen.height*0.50f), "Complete all the levels in the game to get a Game Time" +
					".\n\n Beat your best Level Times to improve your Game Time!" + "\n\n" + "\n" + "\n" + "Good luck!  :D");
			break;
		}

		// Draw all the buttons on top
		foreach (dalberenButton button in m_buttons) {
			if (button != null) {
				button.OnGUI();
			}
		}

		// Restores opaque white so GUI drawn after this menu is not tinted by the last alpha.
		GUI.color = new Color (1, 1, 1, 1);
	}
	

	private void DrawPlaceholderMessage()
	{
		// Draws a dark band with two shadowed text lines using the menu's base alpha.
		float				overlayT		= m_baseAlpha;
		
		GUIStyle			instructionStyle = GUI.skin.GetStyle("Label");
		instructionStyle.alignment			= TextAnchor.UpperLeft;
		instructionStyle.font				= m_bigText;
		
		float				instructsWidth	= ScreenHandler.getScreenWidth()*1f;
		// Height is the big font's line height, read after the font is set to it.
		float				instructsHeight	= instructionStyle.lineHeight;
		
		float				centreHeight	= 0 * m_scale;
		float				textSpacing		= 20 * m_scale;
		
		float				textX	= textSpacing;
		float				textY= centreHeight;

		instructionStyle.font				= m_smallText;


		// Draw a black box under the logo
		float				placeholderTop	= 0.05f;
		GUI.color							= new Color(0f, 0f, 0f, overlayT*0.6f);
		// Black band at 60% opacity running from 55% to 80% of the screen height.
		GUI.DrawTexture(new Rect(0, ScreenHandler.getScreenHeight()*(0.5f+placeholderTop), Screen.width, ScreenHandler.getScreenHeight()*0.25f), m_blankTexture, ScaleMode.StretchToFill, true, 0);

		// Now actually draw the text
		textX						= ScreenHandler.getScreenWidth()*0;
		textY					= ScreenHandler.getScreenHeight()*(0.55f+placeholderTop);
		string				phLine1			= "Placeholder Screen!!";
		string				phLine2			= "Work In Progress!!";

		instructionStyle.font				= m_bigText;
		instructionStyle.alignment			= TextAnchor.MiddleCenter;
		GUI.color							= new Color(0f, 0f, 0f, overlayT);
		// Each line is drawn twice, black 2 px lower and then white on top, to give a drop shadow.
		GUI.Label(new Rect(textX, textY+2, instructsWidth, instructsHeight), phLine1);
		GUI.color							= new Color(1f, 1f, 1f, overlayT);
		GUI.Label(new Rect(textX, textY, instructsWidth, instructsHeight), phLine1);

		textX						= ScreenHandler.getScreenWidth()*0;
		textY					= ScreenHandler.getScreenHeight()*(0.62f+placeholderTop);

		instructionStyle.font				= m_mediumText;
		instructionStyle.alignment			= TextAnchor.MiddleCenter;
		GUI.color							= new Color(0f, 0f, 0f, overlayT);
		GUI.Label(new Rect(textX, textY+2, instructsWidth, instructsHeight), phLine2);
		GUI.color							= new Color(1f, 1f, 1f, overlayT);
		GUI.Label(new Rect(textX, textY, instructsWidth, instructsHeight), phLine2);
	}
}
