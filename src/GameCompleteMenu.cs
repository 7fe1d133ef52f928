/*
 * Shows the end-of-game screen, with staggered congratulation text, a logo and one back button,
 * then moves on to the credits scene. Initialise picks fonts by screen type and builds the button
 * from textures held by GameCompleteMenuSystem.Instance, so that instance must already be set.
 * Enter starts the buttons and arms input. While active, Update waits for a key or a button press,
 * tells SuperCore the screen was presented and visited, loads CreditsScene and asks the buttons to
 * exit. After that it only animates the buttons and returns m_returnMenu once the first button
 * reports inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCompleteMenu : BaseMenu
{
	//textures
	private Texture m_unpressedBackTexture;
	
	private Texture m_dropShadow512x128;
	
	//menu
	private dalberenButton m_backButton;
	
	private List<dalberenButton> m_buttons;
	
	/// <summary>
	/// True from Enter until the frame an exit is chosen; after that, Update only runs the buttons'
	/// exit animation.
	/// </summary>
	private bool m_active;
	
	/// <summary>
	/// Returned once the exit animation ends. Enter sets it to null and nothing here assigns it, so
	/// the owning system is left with no current menu.
	/// </summary>
	private BaseMenu m_returnMenu;
	
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;
	
	/// <summary>
	/// Used by Draw to size the logo and to place the thanks label relative to it.
	/// </summary>
	private float m_scale = 1.0f;
	
	/// <summary>
	/// Places the button so posY is half its scaled height plus bottomButtonOffset above the bottom
	/// edge; a 128-pixel texture at scale 1 gives 64 + 64 = 128 pixels.
	/// </summary>
	private int m_scaledButtonHeight = 1;
	
	public override void Initialise()
	{
		//poke first
		ScreenHandler.poke();

		m_scale = ScreenHandler.getScale();
		
		//fonts
		//font choice based on size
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
			//default to medium - standard iphone resolution
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		
		//textures
		m_unpressedBackTexture = GameCompleteMenuSystem.Instance.g_unpressedBackTexture;
		
		m_dropShadow512x128 = GameCompleteMenuSystem.Instance.g_dropShadow512x128;
		
		m_buttons = new List<dalberenButton>();
		
		//buttons
		
		//first lets determine the scale we want to apply for a max size
		float scale = ScreenHandler.getScale();
		// Base pixel sizes are multiplied by the screen scale and truncated to int; at scale 2
		// this gives an offset of 128, a shadow distance of 32 and a pressed offset of 16.
		int bottomButtonOffset = (int)(64.0f * scale);
		int dropShadowDistance = (int)(16.0f * scale);
		int pressedOffset = (int)(8.0f * scale);
		float dropShadowAlpha = 0.3f;
		
		m_scaledButtonHeight = (int)(m_unpressedBackTexture.height * scale);
		
		m_backButton = new dalberenButton(
			m_unpressedBackTexture, //Texture unpressedTexture, 
			m_dropShadow512x128, //Texture dropShadowTexture,
			(ScreenHandler.getScreenWidth() * 1) / 4, //int posX,
			ScreenHandler.getScreenHeight() - (m_scaledButtonHeight / 2 + bottomButtonOffset), //int posY,
			dropShadowDistance, //int dropShadowDistance,
			dropShadowAlpha, //float dropShadowAlpha,
			pressedOffset //int pressedOffset
			);
		
		m_buttons.Add(m_backButton);
		
		m_backButton.m_scale = scale;
		
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
		
		// Seven seconds is later than the 4-second delay Draw uses for the logo and thanks text.
		m_backButton.SetSpawnDelay(7.0f);
	}
	
	public override void Enter()
	{
		base.Enter();
		// Start is called on every non-null button each time the menu is entered, not only the
		// first time.
		foreach(dalberenButton currentButton in m_buttons)
		{
			if (currentButton != null)
			{
				currentButton.Start();
			}
		}
		
		m_returnMenu = null;
		
		m_active = true;
	}
	
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		// Returning this keeps the menu current; the system only switches menus when Update
		// returns something else.
		BaseMenu returnedMenu = this;
		
		if (m_active)
		{
			bool exitFlag = false;
			
			bool doneExit = false;
			
			// The left arrow is handled exactly like the continue keys, so both lead to the
			// credits scene.
			bool leftKeyDown = Input.GetKeyDown(KeyCode.LeftArrow);
			
			//new continue key
			bool continueKeyDown = Input.GetKeyDown(KeyCode.RightArrow);
			continueKeyDown |= Input.GetKeyDown(KeyCode.A);
			continueKeyDown |= Input.GetKeyDown(KeyCode.Z);
			continueKeyDown |= Input.GetKeyDown(KeyCode.X);
			continueKeyDown |= Input.GetKeyDown(KeyCode.C);
			continueKeyDown |= Input.GetKeyDown(KeyCode.V);
			continueKeyDown |= Input.GetKeyDown(KeyCode.B);
			continueKeyDown |= Input.GetKeyDown(KeyCode.N);
			continueKeyDown |= Input.GetKeyDown(KeyCode.M);
			continueKeyDown |= Input.GetKeyDown(KeyCode.Space);
			continueKeyDown |= Input.GetKeyDown(KeyCode.Return);
			continueKeyDown |= Input.GetKeyDown(KeyCode.D);
			// "Proceed" must exist as a button in Unity's Input Manager, otherwise GetButtonDown
			// throws an ArgumentException every frame.
			continueKeyDown |= Input.GetButtonDown("Proceed");
			
			if (leftKeyDown || continueKeyDown)
			{
				exitFlag = true;
				
				// The button path below repeats these same three calls, so a change to this exit
				// sequence needs to be made in both places.
				SuperCore.instance().notifyGameCompletePresented();
				
				SuperCore.instance().notifyGameCompleteBeenVisited();

				// Application.LoadLevel takes effect only after the current frame, so the code
				// below still runs and RequestExit is still sent to the buttons.
				Application.LoadLevel("CreditsScene");

				// Skipping the button loop keeps a key press and a button press in the same frame
				// from running the exit sequence twice.
				doneExit = true;
			}
			
			if (!doneExit)
			{
				foreach(dalberenButton currentButton in m_buttons)
				{
					// The loop stops at the first button whose Update returns true, so any later
					// buttons are not updated that frame.
					if (currentButton != null && currentButton.Update(timeDelta))
					{
						if (currentButton == m_backButton)
						{
							exitFlag = true;
							
							SuperCore.instance().notifyGameCompletePresented();

							SuperCore.instance().notifyGameCompleteBeenVisited();
							
							Application.LoadLevel("CreditsScene");
						}
						
						break;
					}
				}
			}
			
			if (exitFlag)
			{
				foreach(dalberenButton currentButton in m_buttons)
				{
					if (currentButton != null)
					{
						currentButton.RequestExit();
					}
				}
				// From the next frame on, the else branch runs: buttons keep updating so their
				// exit can finish.
				m_active = false;
			}
		}
		else
		{
			foreach(dalberenButton currentButton in m_buttons)
			{
				if (currentButton != null)
				{
					currentButton.Update(timeDelta);
				}
			}
			// Index 0 is the back button, the only entry Initialise adds, so the menu ends when
			// that button becomes inactive.
			if (m_buttons[0].isInactive())
			{
				returnedMenu = m_returnMenu;
			}
		}
		
		return returnedMenu;
	}
	
	public override void Draw()
	{
		//base style
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;
		
		// Used as the height of the thanks label's rectangle and to lift that label above the
		// logo.
		float smallBit = Screen.height * 0.2f;
		
		Texture mainLogoTexture = GameCompleteMenuSystem.Instance.g_vamflaxTexture;
		
		float textHeight = ScreenHandler.getScreenHeight() * 0.12f;
		
		//calculate offset for the animations
		//title
		float titleOffset = GameCompleteMenuSystem.Instance.g_TitleBounceCurve.Evaluate(m_baseTimer);
		float titleAlpha = GameCompleteMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer);
		// Clamping keeps a curve that overshoots from moving text more than 20% of the screen
		// height or pushing alpha past 1.
		titleOffset = Mathf.Clamp(titleOffset, 0.0f, 1.0f);
		titleAlpha = Mathf.Clamp(titleAlpha, 0.0f, 1.0f);

		float insultDelay = 4.0f;
		float insultOffset = GameCompleteMenuSystem.Instance.g_TitleBounceCurve.Evaluate(m_baseTimer - insultDelay);
		float insultAlpha = GameCompleteMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer - insultDelay);

		float amazingDelay = 2.0f;
		float amazingOffset = GameCompleteMenuSystem.Instance.g_TitleBounceCurve.Evaluate(m_baseTimer - amazingDelay);
		float amazingAlpha = GameCompleteMenuSystem.Instance.g_appearAlphaCurve.Evaluate(m_baseTimer - amazingDelay);

		insultOffset = Mathf.Clamp(insultOffset, 0.0f, 1.0f);
		insultAlpha = Mathf.Clamp(insultAlpha, 0.0f, 1.0f);
		amazingOffset = Mathf.Clamp(amazingOffset, 0.0f, 1.0f);
		amazingAlpha = Mathf.Clamp(amazingAlpha, 0.0f, 1.0f);
		
		// Offsets become pixel drops of up to 20% of the screen height; on a 1000-pixel screen, an
		// offset of 0.5 moves the text 100 pixels down.
		float titleYPos = Screen.height * 0.2f * titleOffset;
		float insultYPos = Screen.height * 0.2f * insultOffset;
		float amazingYPos = Screen.height * 0.2f * amazingOffset;
		
		//draw normal colours for exit text
		GUI.color = new Color(1.0f, 1.0f, 1.0f, titleAlpha);
		
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.0f, Screen.height * 0.1f + titleYPos, ScreenHandler.getScreenWidth(), textHeight), "Congratulations!");
		
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.0f, Screen.height * 0.18f + titleYPos, ScreenHandler.getScreenWidth(), textHeight), "You Beat The Game!");




		GUI.color = new Color(1.0f, 1.0f, 1.0f, amazingAlpha);

		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.0f, Screen.height * 0.3f + amazingYPos, ScreenHandler.getScreenWidth(), textHeight), "You're AMAZING!!");



		// The logo and thanks label move only 30% as far as the insult offset, so a 200-pixel drop
		// becomes 60.
		float insultBit = insultYPos * 0.3f;




		GUI.color = new Color(1.0f, 1.0f, 1.0f, insultAlpha);

		labelStyle.font = m_smallText;
		labelStyle.alignment = TextAnchor.LowerCenter;
		// The label's bottom edge lands 0.3 logo heights below the logo's top, at 0.7H − 0.5L −
		// smallBit + 0.3L + smallBit. With LowerCenter alignment, the text overlaps the top of the
		// logo and is shifted left by 0.3 of the logo's width.
		GUI.Label(new Rect(mainLogoTexture.width * m_scale * (-0.3f), insultBit + Screen.height * 0.7f - mainLogoTexture.height * m_scale * 0.5f - smallBit + mainLogoTexture.height * m_scale * 0.3f, ScreenHandler.getScreenWidth(), smallBit), "Thanks For Playing...");
		
		//draw texture finally
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - mainLogoTexture.width * m_scale * 0.5f, insultBit + Screen.height * 0.7f - mainLogoTexture.height * m_scale * 0.5f, mainLogoTexture.width * m_scale, mainLogoTexture.height * m_scale ), mainLogoTexture, ScaleMode.StretchToFill, true, 0.0f);
		
		// The buttons are drawn last, so they appear above the text and logo; GUI.color is still
		// set to the insult alpha at this point.
		foreach(dalberenButton currentButton in m_buttons)
		{
			if (currentButton != null)
			{
				currentButton.OnGUI();
			}
		}
	}
}
