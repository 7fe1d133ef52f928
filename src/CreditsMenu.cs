/*
 * Runs a looping slideshow of credit screens under a title bar, with an exit button, a link button
 * and a twitter button along the bottom, and leaves to another scene when the player asks to.
 * Initialise loads fonts and textures to suit the screen, creates the three buttons and then
 * builds the screen list, which takes those buttons and fonts as arguments, so the order matters.
 * Enter restarts the buttons and rewinds the slideshow. Each Update advances the current screen,
 * reads keys and buttons, and on exit loads a scene and keeps updating the buttons until the first
 * one reports inactive. Draw paints the bar, the current screen and then the buttons, and the link
 * actions read their URLs from whichever screen m_screenIndex points at.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Relies on BaseMenu for m_baseTimer and m_baseAlpha. Update returns this while the credits run
/// and m_returnMenu once the exit has finished.
/// </summary>
public class CreditsMenu : BaseMenu
{	
	private Texture m_unpressedBackTexture;
	private Texture m_unpressedLinkTexture;
	/// <summary>
	/// Shared shadow texture for the exit and link buttons; the twitter button takes its own shadow
	/// texture straight from CreditsMenuSystem.
	/// </summary>
	private Texture m_dropShadow512x128;
	/// <summary>
	/// Stretched over the full width to form the translucent title bar in Draw.
	/// </summary>
	private Texture m_blankTexture;
	
	private dalberenButton m_exitButton;
	private dalberenButton m_linkButton;
	private dalberenButton m_twitterButton;
	/// <summary>
	/// Filled in the order exit, link, twitter. Update checks presses in this order and treats
	/// index 0 as the exit button when waiting for the exit to finish.
	/// </summary>
	private List<dalberenButton> m_buttons;
	/// <summary>
	/// Holds 1 only until Initialise overwrites it with the back texture's height times the screen
	/// scale.
	/// </summary>
	private int m_scaledButtonHeight = 1;
	
	/// <summary>
	/// True from Enter until an exit is requested. While true, Update reads input; once false, it
	/// only updates the buttons and waits for them to finish.
	/// </summary>
	private bool m_active;
	
	/// <summary>
	/// The menu Update hands back after the exit has finished. Enter clears it, and nothing else in
	/// this class assigns it.
	/// </summary>
	private BaseMenu m_returnMenu;
	
	/// <summary>
	/// One set of three fonts is picked in Initialise from the screen type. m_bigText also goes to
	/// every CreditsScreen, and the title label in Draw uses it.
	/// </summary>
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;
	
	
	public CreditsMenu()
	{
		
	}
	
	
	public override void Initialise()
	{
		ScreenHandler.poke();
		
		// Each screen type gets its own trio of font resources, and neighbouring types share one
		// size. Small uses the resource that is medium for the default type, and large reuses the
		// default type's big font as its small one. Any type other than small or large falls
		// through to the default trio.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = Resources.Load("Fonts/Asap40/Asap40") as Font;
			m_mediumText = Resources.Load("Fonts/Asap30/Asap30") as Font;
			m_smallText = Resources.Load("Fonts/Asap20/Asap20") as Font;
		}
		else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
		{
			m_bigText = Resources.Load("Fonts/Asap80/Asap80") as Font;
			m_mediumText = Resources.Load("Fonts/Asap60/Asap60") as Font;
			m_smallText = Resources.Load("Fonts/Asap40/Asap40") as Font;
		}
		else
		{
			m_bigText = Resources.Load("Fonts/Asap60/Asap60") as Font;
			m_mediumText = Resources.Load("Fonts/Asap40/Asap40") as Font;
			m_smallText = Resources.Load("Fonts/Asap30/Asap30") as Font;
		}
		
		
		// These textures are read from the CreditsMenuSystem singleton, so that instance must
		// exist and be populated before Initialise runs.
		m_unpressedBackTexture = CreditsMenuSystem.Instance.g_unpressedBackTexture;
		m_unpressedLinkTexture = CreditsMenuSystem.Instance.g_unpressedLinkTexture;
		m_dropShadow512x128 = CreditsMenuSystem.Instance.g_dropShadow512x128;
		m_blankTexture = CreditsMenuSystem.Instance.g_blankTexture;
		
		m_buttons = new List<dalberenButton>();
		
		// All pixel distances are base values multiplied by the screen scale and truncated to int.
		// For example, at scale 1.5 the bottom margin is 96, the shadow distance is 24 and the
		// pressed offset is 12, while the shadow alpha stays fixed at 0.30.
		float scale = ScreenHandler.getScale();
		int bottom = (int)(64.0f*scale);
		int dropShadowDistance = (int)(16.0f*scale);
		int pressedOffset = (int)(8.0f*scale);
		float dropShadowAlpha = 0.30f;
		
		// All three buttons take their vertical position from this height, so they sit on one row
		// even though the twitter button uses a different texture.
		m_scaledButtonHeight = (int)(m_unpressedBackTexture.height * scale);
		
		// The x position is the button's centre: integer maths multiplies before dividing, so with
		// a width of 1366 the exit button gets 341 and the link button gets 1024. With a scaled
		// height of 192, a bottom margin of 96 and a screen height of 1080, y is 1080 - (96 + 96)
		// = 888.
		m_exitButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth()*1/4, ScreenHandler.getScreenHeight() - (m_scaledButtonHeight/2+bottom), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_exitButton);
		m_exitButton.m_scale = scale;
		// The hit area is stretched beyond the drawn size, more vertically than horizontally. The
		// other two buttons use the same factors.
		m_exitButton.m_hitScaleX = 1.1f;
		m_exitButton.m_hitScaleY = 1.5f;	
				
		m_linkButton = new dalberenButton(m_unpressedLinkTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth()*3/4, ScreenHandler.getScreenHeight() - (m_scaledButtonHeight/2+bottom), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_linkButton);
		m_linkButton.m_scale = scale;
		m_linkButton.m_hitScaleX = 1.1f;
		m_linkButton.m_hitScaleY = 1.5f;
		// The link and twitter buttons are marked multi-press, while the exit button keeps the
		// default.
		m_linkButton.m_multiPress = true;		
		
		m_twitterButton = new dalberenButton(CreditsMenuSystem.Instance.g_unpressedTwitterTexture, CreditsMenuSystem.Instance.g_dropShadowTwitter, ScreenHandler.getScreenWidth()*2/4, ScreenHandler.getScreenHeight() - (m_scaledButtonHeight/2+bottom), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_twitterButton);
		m_twitterButton.m_scale = scale;
		m_twitterButton.m_hitScaleX = 1.1f;
		m_twitterButton.m_hitScaleY = 1.5f;
		m_twitterButton.m_multiPress = true;		
		
		// Both link-type buttons are killed straight after creation, so only the exit button
		// starts live. The same objects are then passed to every CreditsScreen in
		// BuildScreenSystem.
		m_linkButton.Kill();
		m_twitterButton.Kill();
		
		
		
		
		// Must run last, because every screen receives m_linkButton, m_twitterButton and the
		// fonts, which would still be null if this ran earlier.
		BuildScreenSystem();
	}
	
	public override void Enter()
	{
		base.Enter();
			
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				// Restarts each button so the menu can be entered again after an earlier exit,
				// including the one that called RequestExit.
				button.Start();
			}
		}
			
		m_returnMenu = null;	
		m_active = true;
		
		// Rewinds to "no screen yet": the first UpdateScreens call then skips Exit, increments -1
		// to 0 and enters the first screen. This overrides the 0 that BuildScreenSystem leaves
		// behind.
		m_screenIndex = -1;
		m_nextScreen = true;
	}
	
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		BaseMenu returnMenu = this;
		
		// The slideshow does not start until the base timer passes 0.3. Until then m_screenIndex
		// stays -1, so DrawScreens draws nothing and the link actions do nothing.
		if( m_baseTimer > 0.3f)
		{
			UpdateScreens(timeDelta);
		}
		
		
		if(m_active)
		{
			bool exit = false;
			bool hitButton = false;
			bool pressExitButton = false;
			bool pressLinkButton = false;
			
			//if any keyboard button is hit
			pressLinkButton |= Input.GetKeyDown(KeyCode.A);
			// Any of these keys, or the "Proceed" input below, counts as pressing the link button
			// for the current screen.
			pressLinkButton |= Input.GetKeyDown(KeyCode.Z);
			pressLinkButton |= Input.GetKeyDown(KeyCode.X);
			pressLinkButton |= Input.GetKeyDown(KeyCode.C);
			pressLinkButton |= Input.GetKeyDown(KeyCode.V);
			pressLinkButton |= Input.GetKeyDown(KeyCode.B);
			pressLinkButton |= Input.GetKeyDown(KeyCode.N);
			pressLinkButton |= Input.GetKeyDown(KeyCode.M);
			pressLinkButton |= Input.GetKeyDown(KeyCode.Space);
			pressLinkButton |= Input.GetKeyDown(KeyCode.Return);
			pressLinkButton |= Input.GetKeyDown(KeyCode.D);
			
			pressLinkButton |= Input.GetButtonDown("Proceed");
			
			pressExitButton |= Input.GetKeyDown(KeyCode.R);
			pressExitButton |= Input.GetButtonDown("Restart");
			
			// Back is checked first, so in a frame where both back and a link key are pressed,
			// only the exit runs.
			if(Input.GetButtonDown("Back") || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
			{
				if(m_exitButton != null)
				{
					// The destination is chosen in order. If any unlocks are unshown, the game
					// goes to "UnlockScene". Otherwise it goes to "TitleScreen" if the
					// game-complete screen has been visited, and to "MenuScene" if not. The
					// on-screen exit button below repeats this same choice.
					if(SuperCore.instance().getUnshownUnlockCount() == 0)
					{
						if(SuperCore.instance().hasGameCompleteBeenVisited())
						{
							// The three SuperCore notifications are sent before the title scene
							// loads, and only on this path.
							SuperCore.instance().notifyReturnToOptionsMenu();
							SuperCore.instance().notifyReturnToMainMenu();
							SuperCore.instance().notifyRequireMainMenu();
							
							Application.LoadLevel("TitleScreen");
						}
						else
						{
							Application.LoadLevel("MenuScene");
						}
					}
					else
					{
						Application.LoadLevel("UnlockScene");
					}
					
					// Marking the input as handled skips the per-button loop for this frame, so a
					// button press cannot also fire in the same frame as a keyboard exit.
					hitButton = true;
					exit = true;
				}
			}
			else if( pressLinkButton )
			{
				// A keyboard link press calls FollowLink directly, without going through the link
				// button's own Update.
				if(m_linkButton != null)
				{	
					FollowLink();
					hitButton = true;
				}
			}
			
			if(!hitButton)
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					// A true return from a button's Update is taken as a press. Every button is
					// still updated each frame until one reports a press.
					if(button.Update(timeDelta))
					{
						if(button == m_exitButton)
						{
							exit = true;
							
							if(SuperCore.instance().getUnshownUnlockCount() == 0)
							{
								if(SuperCore.instance().hasGameCompleteBeenVisited())
								{
									SuperCore.instance().notifyReturnToOptionsMenu();
									SuperCore.instance().notifyReturnToMainMenu();
									SuperCore.instance().notifyRequireMainMenu();
									
									Application.LoadLevel("TitleScreen");
								}
								else
								{
									Application.LoadLevel("MenuScene");
								}
							}
							else
							{
								Application.LoadLevel("UnlockScene");
							}
						}
						
						if(button == m_linkButton)
						{	
							FollowLink();
						}
						
						if(button == m_twitterButton)
						{
							FollowTwitter();
						}
						
						// Stops at the first pressed button, so buttons later in the list are not
						// updated in that frame.
						break;
					}
				}
			}
			
			
			// Both the keyboard and the button exit paths reach this point. Every button is asked
			// to exit, and input handling stops from the next frame on.
			if(exit)
			{			
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						button.RequestExit();
					}
				}
				m_active = false;
			}
		}
		else
		{
			// After an exit, the buttons keep updating here until the exit button, at index 0,
			// reports inactive.
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					button.Update(timeDelta);
				}
			}			
			
			if(m_buttons[0].isInactive())
			{
				// Because Enter set m_returnMenu to null and nothing in this class changes it, the
				// value returned here is null.
				returnMenu = m_returnMenu;
			}					
		}
		
		return returnMenu;
	}
	
	
	public override void Draw()
	{
		// GetStyle returns the skin's shared label style, so the font and alignment set here stay
		// in effect for later labels that use it, including any drawn inside DrawScreens.
		GUIStyle titleStyle = GUI.skin.GetStyle ("Label");
		
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.font = m_bigText;
		
		// The bar is 12% of the screen height. At 1080 that is 129.6, so the title starts a
		// quarter of that, 32.4, in from the left.
		float titleBarSize = ScreenHandler.getScreenHeight() * 0.12f;
		
		// The bar is drawn at 30% of the menu's current alpha, and the colour is reset to full
		// base alpha before the title, so both fade together with m_baseAlpha.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha*0.3f);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, titleBarSize), m_blankTexture, ScaleMode.StretchToFill, true, 0);
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		
		titleStyle.font = m_bigText;
		titleStyle.alignment = TextAnchor.MiddleLeft;
		
		GUI.Label(new Rect(titleBarSize*0.25f, 0, ScreenHandler.getScreenWidth(), titleBarSize), "CREDITS");
		
		
		// The order sets the layering: bar and title first, then the current credit screen, then
		// the buttons on top.
		DrawScreens();
		
		
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.OnGUI();
			}
		}
	}
	
	/// <summary>
	/// Opens the current screen's link URL. It does nothing before the first screen has been
	/// entered, or when that screen was built with a null link.
	/// </summary>
	private void FollowLink()
	{
		if(m_screenIndex >= 0)
		{
			string url = m_screenList[m_screenIndex].m_linkURL;
			
			if(url != null)
			{
				Application.OpenURL(url);
			}
		}
	}
	
	/// <summary>
	/// Same as FollowLink, but uses the screen's twitter URL, which many screens leave null.
	/// </summary>
	private void FollowTwitter()
	{
		if(m_screenIndex >= 0)
		{
			string url = m_screenList[m_screenIndex].m_twitterURL;
			
			if(url != null)
			{
				Application.OpenURL(url);
			}
		}
	}
	
	/// <summary>
	/// The current screen's Update decides when to move on. Its return value is stored in
	/// m_nextScreen, and the switch happens on the next call: exit the old screen, step the index
	/// and enter the new one.
	/// </summary>
	private void UpdateScreens(float timeDelta)
	{
		if(m_nextScreen)
		{
			if(m_screenIndex >= 0)
			{
				m_screenList[m_screenIndex].Exit();
			}
			
			m_screenIndex++;
			// Wraps to the start so the credits loop until the player leaves. With the 33 screens
			// built below, index 32 steps to 33, which is past Count-1, so it becomes 0.
			if(m_screenIndex > m_screenList.Count-1)
			{
				m_screenIndex = 0;	
			}
			
			m_screenList[m_screenIndex].Enter();
		}
		
		if(m_screenIndex >= 0)
		{
			// Reached in the same call as a switch, so the newly entered screen gets its first
			// Update straight away.
			m_nextScreen = m_screenList[m_screenIndex].Update(timeDelta);
		}
	}
	
	private void DrawScreens()
	{
		if(m_screenIndex >= 0)
		{
			m_screenList[m_screenIndex].Draw();
		}
	}
	
	
	
	/// <summary>
	/// Builds every credit screen in display order. Each CreditsScreen takes a title, a link URL, a
	/// twitter URL, a display time, the two link-type buttons and the title font, and its items are
	/// added before it is appended to the list.
	/// </summary>
	private void BuildScreenSystem()
	{
		m_screenList = new List<CreditsScreen>();
		
		CreditsScreen newScreen;
		Color textColour = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		// Every screen gets the same display time. The three line positions are shared so that
		// text rows line up from screen to screen.
		float displayTime = 3.5f;
		float firstLineY = 0.48f;
		float secondLineY = 0.56f;
		float thirdLineY = 0.63f;
		
		
		//	VelsaNor
		newScreen = new CreditsScreen(null, "http://VelsaNor.com", "http://www.twitter.com/samcarterdev", displayTime, m_linkButton, m_twitterButton, m_bigText);		
		// An image item has null text and font, a texture, and 0.2 where text items pass -1.0, and
		// it is drawn at 80% alpha above the text lines.
		newScreen.AddItem(new CreditsItem(null, null, 0.5f, 0.23f, CreditsMenuSystem.Instance.g_VelsaNorTexture, 0.2f, new Color(1.0f, 1.0f, 1.0f, 0.8f)));
		
		newScreen.AddItem(new CreditsItem("All Development by", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Sam Carter", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Director", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		// Screens can pass null for the title, and for either URL. The link actions check for null
		// before opening anything.
		newScreen = new CreditsScreen(null, "http://VelsaNor.com", null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem(null, null, 0.5f, 0.23f, CreditsMenuSystem.Instance.g_VelsaNorTexture, 0.2f, new Color(1.0f, 1.0f, 1.0f, 0.8f)));
		
		newScreen.AddItem(new CreditsItem("Mira Jane Holt", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Director", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);


		newScreen = new CreditsScreen("Ultimate Thanks", "http://VelsaNor.com", null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Being The Best Son Ever!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Theo Carter", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Additional Design, Playtesting, and Inspiration", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		newScreen = new CreditsScreen("Ultimate Thanks", "http://VelsaNor.com", null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Just Being Herself!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Ivy Rose Holt-Penn", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));

		m_screenList.Add(newScreen);
		
		
		
		
		newScreen = new CreditsScreen("Ultimate Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Endless Enthusiasm And Motivation!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Gordon Holt", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("2012 Digiturk Open Champion", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));

		m_screenList.Add(newScreen);
		
		
		//	Ultimate Thanks Screen
		newScreen = new CreditsScreen("Ultimate Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support, And Laughs!  :D", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Friends & Family", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		
		newScreen = new CreditsScreen("Ultra Special Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Amazing Support and Feedback!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Alan Price", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("THE Alan Price", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));

		
		m_screenList.Add(newScreen);
		
		
		
		
		
		newScreen = new CreditsScreen("Ultra Special Thanks", null, "http://www.twitter.com/gbennett_golf", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Gary Bennett", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Golf Partner, Good Friend..", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		newScreen = new CreditsScreen("Super Special 'Bear-Hug' Thanks", "http://ifightbears.co.uk", "http://www.twitter.com/RoryFinch", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		// This screen has an image lower down (0.43), so its three text lines below are each moved
		// down by 0.1, to 0.58, 0.66 and 0.73.
		newScreen.AddItem(new CreditsItem(null, null, 0.5f, 0.43f, CreditsMenuSystem.Instance.g_iFightBearsTexture, 0.2f, new Color(1.0f, 1.0f, 1.0f, 1.0f)));

		newScreen.AddItem(new CreditsItem("For Inspiration, Support, and Feedback", m_smallText, 0.5f, firstLineY+0.1f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Rory Finch", m_bigText, 0.5f, secondLineY+0.1f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Bearded Indie Game Developer!", m_smallText, 0.5f, thirdLineY+0.1f, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		
		newScreen = new CreditsScreen("Super Special Thanks", null, "http://www.twitter.com/o_turner", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Incredibly Detailed Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Owen Turner", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		newScreen = new CreditsScreen("Super Special Thanks", null, "https://twitter.com/KyleDawson", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Support, Feedback, and Promo!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Kyle Dawson", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		
		newScreen = new CreditsScreen("Super Special Thanks", null, "https://twitter.com/sbaxter", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Scott Baxter", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		
		
		newScreen = new CreditsScreen("Super Special Thanks", "http://plantpot.co", "http://www.twitter.com/ColinReeves", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		newScreen.AddItem(new CreditsItem("For Awesome Advice!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Colin Reeves", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Plant Pot - Game Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		

		newScreen = new CreditsScreen("Super Special Thanks", "http://www.zerodependency.com", "http://www.twitter.com/DeanWalshDev", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support, Feedback, And For Solving The Restart Riddle!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Dean Walsh", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("WIP Indie Game Developer!", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);		
		
		
		
			
		newScreen = new CreditsScreen("Super Special Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Wicked Business Advice!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Arjun Mehta", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		

		newScreen = new CreditsScreen("Super Special Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support, Feedback, and Tech Support!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Greg Fuller", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Games Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);

		
		
		
		newScreen = new CreditsScreen("Super Special Thanks", null, "https://twitter.com/doc_hale", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support, Feedback, and Promo!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Dr. Victor \"Vic\" Hale", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Programmer/Detective", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		

		newScreen = new CreditsScreen("Super Special Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support, Feedback, and Promo!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Carl Whitmore", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Games Artist", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);

		
		
		
		newScreen = new CreditsScreen("Special Thanks", "http://xiotex-studios.com", "http://www.twitter.com/xiotex", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem (new CreditsItem("For Support, Feedback, And Advice!", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem (new CreditsItem("Felix Ward-Morgan", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem (new CreditsItem("Xiotex Studios - Games Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		newScreen = new CreditsScreen("Special Thanks", "http://www.ladyshotgun.com", "http://www.twitter.com/LadyShotgunGame", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Clara Stone", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Lady Shotgun - Games Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		
		newScreen = new CreditsScreen("Special Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Martin Cole", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Indie Games Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);

		
		
		newScreen = new CreditsScreen("Special Thanks", "http://www.eiconic.com", "http://www.twitter.com/ewanroberts", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem (new CreditsItem("For Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem (new CreditsItem("Ewan Roberts", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem (new CreditsItem("Eiconic Games", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);

		
		
		
		newScreen = new CreditsScreen("Special Thanks", "http://leonfletchersounds.example/", "https://twitter.com/LFletcherSounds", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem (new CreditsItem("For Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem (new CreditsItem("Leon Fletcher", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem (new CreditsItem("Music and Sound Design", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		newScreen = new CreditsScreen("Special Thanks", null, "https://twitter.com/pdoylegeek", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("For Support and Advice", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Patrick Doyle", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		



		//	Midoki
		newScreen = new CreditsScreen("Special Thanks", "http://www.midoki.com", "http://www.twitter.com/MidokiGames", displayTime, m_linkButton, m_twitterButton, m_bigText);
		
		// The team list starts 0.14 above the usual lines and steps down by 0.06 per name. The
		// second line's 0.56 becomes 0.42 for the first name and 0.72 for the sixth.
		newScreen.AddItem(new CreditsItem("Midoki", m_smallText, 0.5f, firstLineY-0.14f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Oliver Hughes", m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Luis Ortega-Blanc", m_mediumText, 0.5f, secondLineY-0.14f+0.06f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Max Fischer", m_mediumText, 0.5f, secondLineY-0.14f+0.12f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Ray Collins", m_mediumText, 0.5f, secondLineY-0.14f+0.18f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Tom Riley", m_mediumText, 0.5f, secondLineY-0.14f+0.24f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Jack Morton", m_mediumText, 0.5f, secondLineY-0.14f+0.30f, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		//	PixelToys
		newScreen = new CreditsScreen("Special Thanks", "http://www.pixeltoys.com", "http://www.twitter.com/PixelToysLTD", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("Support and Feedback", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Nina Volk", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Pixel Toys - Games Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);
		
		
		
		
		newScreen = new CreditsScreen("Special Thanks", null, "http://www.twitter.com/ericdale", displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("Support, Feedback, and 'Device' Testing", m_smallText, 0.5f, firstLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Eric Dale", m_bigText, 0.5f, secondLineY, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Games Developer", m_smallText, 0.5f, thirdLineY, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);




		// List of unsung heroes (and one sung)

		// #1
		newScreen = new CreditsScreen("Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		// The thanks lists use the same stacking as the team screen: six medium-font rows from
		// 0.42 to 0.72 in steps of 0.06, with no subtitle line.
		newScreen.AddItem(new CreditsItem("Liam Foster", m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Noah Grant", m_mediumText, 0.5f, secondLineY-0.14f+0.06f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Ethan Blake", m_mediumText, 0.5f, secondLineY-0.14f+0.12f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Lucas Reid", m_mediumText, 0.5f, secondLineY-0.14f+0.18f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Mason Hart", m_mediumText, 0.5f, secondLineY-0.14f+0.24f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Henry Duval", m_mediumText, 0.5f, secondLineY-0.14f+0.30f, null, -1.0f, textColour));

		m_screenList.Add(newScreen);


		// #2
		newScreen = new CreditsScreen("Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("Jacob Lin", m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Harry Sutton", m_mediumText, 0.5f, secondLineY-0.14f+0.06f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Oscar Wells", m_mediumText, 0.5f, secondLineY-0.14f+0.12f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Joel Hayes", m_mediumText, 0.5f, secondLineY-0.14f+0.18f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Stavros Petrakis", m_mediumText, 0.5f, secondLineY-0.14f+0.24f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Lina Costa", m_mediumText, 0.5f, secondLineY-0.14f+0.30f, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);


		// #3
		newScreen = new CreditsScreen("Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("Hugo Kemp", m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Frank Nolan", m_mediumText, 0.5f, secondLineY-0.14f+0.06f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Emma Thorne", m_mediumText, 0.5f, secondLineY-0.14f+0.12f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Adrian Vale", m_mediumText, 0.5f, secondLineY-0.14f+0.18f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Peter Quinn", m_mediumText, 0.5f, secondLineY-0.14f+0.24f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Karan Iyer", m_mediumText, 0.5f, secondLineY-0.14f+0.30f, null, -1.0f, textColour));

		m_screenList.Add(newScreen);


		// #4
		newScreen = new CreditsScreen("Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("Dylan Moss", m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Ross Keller", m_mediumText, 0.5f, secondLineY-0.14f+0.06f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Tristan Ford", m_mediumText, 0.5f, secondLineY-0.14f+0.12f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Callum McBride", m_mediumText, 0.5f, secondLineY-0.14f+0.18f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Warren Robson", m_mediumText, 0.5f, secondLineY-0.14f+0.24f, null, -1.0f, textColour));
		newScreen.AddItem(new CreditsItem("Miles Winter", m_mediumText, 0.5f, secondLineY-0.14f+0.30f, null, -1.0f, textColour));

		m_screenList.Add(newScreen);


		// #5
		newScreen = new CreditsScreen("Thanks", null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem("NeoGAF Indies  :D", m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);

		// The last screen is built with string.Empty as both its title and its single item. After
		// it, UpdateScreens wraps back to the first screen.
		newScreen = new CreditsScreen(string.Empty, null, null, displayTime, m_linkButton, m_twitterButton, m_bigText);
		newScreen.AddItem(new CreditsItem(string.Empty, m_mediumText, 0.5f, secondLineY-0.14f, null, -1.0f, textColour));
		
		m_screenList.Add(newScreen);

		// Overwritten with -1 by Enter. Without Enter, the first UpdateScreens would call Exit on
		// screen 0 without ever having entered it, and then start at screen 1.
		m_screenIndex = 0;
	}

    //	Private Members
	int 					m_screenIndex 	= -1;
	/// <summary>
	/// Starts true so the first UpdateScreens enters a screen. After that it holds whatever the
	/// current screen's Update last returned.
	/// </summary>
	bool					m_nextScreen	= true;
	
	/// <summary>
	/// Created fresh by each BuildScreenSystem call. It is indexed by m_screenIndex, which
	/// UpdateScreens keeps between 0 and Count-1, or -1 before the first screen.
	/// </summary>
	List<CreditsScreen>			m_screenList;
}
