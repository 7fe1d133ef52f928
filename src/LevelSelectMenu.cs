/*
 * Lets the player step through the levels of the chosen world, showing each level's name,
 * screenshot and three star results, then hands off to the chopper-select or difficulty-select
 * menu. Initialise runs once to load fonts and build four buttons. Enter must run before Update on
 * each visit, because it fetches SuperCore, settles the world and level, and restarts the buttons.
 * Update reads keys, the stick and the buttons, moves m_levelIndex with wrap-around and writes
 * each change back through setChosenLevel, while Draw renders from the same state. Leaving takes
 * two steps: the target menu waits in m_returnMenu while the buttons animate out, and is returned
 * only when the first button reports inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectMenu : BaseMenu
{
	/// <summary>
	/// These textures are shared references copied from MainMenuSystem.Instance in Initialise, not
	/// loaded by this class.
	/// </summary>
	Texture m_unpressedNextTexture;
	Texture m_unpressedPreviousTexture;
	Texture m_unpressedPlayTexture;
	Texture m_unpressedBackTexture;
	Texture m_starTexture;
	Texture m_starMissingTexture;
	Texture m_dropShadow512x128;
	Texture m_dropShadow256x128;
	Texture m_blankTexture;

	/// <summary>
	/// Built in Initialise; Update compares a pressed button against these by reference to decide
	/// what the press does.
	/// </summary>
	dalberenButton m_previousLevelButton;
	dalberenButton m_nextLevelButton;
	dalberenButton m_playButton;
	dalberenButton m_backButton;

	/// <summary>
	/// Holds the buttons in the order previous, next, play, back. That order decides which pressed
	/// button is handled first in Update, and it makes the previous-level button the one whose
	/// inactivity ends an exit.
	/// </summary>
	List<dalberenButton>	m_buttons;

	/// <summary>
	/// Level id from LevelHandler.worldGetLevel, kept in step with m_levelIndex, which is that
	/// level's position in m_world's list. Enter sets both.
	/// </summary>
	int m_level = -1;
	float m_scale = 1.0f;


	/// <summary>
	/// These are vertical centres as fractions of screen height: the arrow buttons sit at 25%, the
	/// world name at 17% and the level name at 25%.
	/// </summary>
	float m_levelButtonHeight = 0.25f;
	float m_worldNameHeight = 0.17f;
	float m_levelNameHeight = 0.25f;

	/// <summary>
	/// Holds the Left-Right axis value from the previous frame. A step fires only when the axis was
	/// within ±0.5 then and is beyond 0.5 now, so holding the stick moves one level. For example,
	/// 0.2 then 0.8 steps right, but 0.8 then 0.9 does nothing.
	/// </summary>
	float m_lastLeftRight = 1.0f;
	
	/// <summary>
	/// True while input is accepted; false after an exit has been requested and the buttons are
	/// playing their exit.
	/// </summary>
	bool m_active;
	BaseMenu m_returnMenu;
	
	SuperCore	m_superCore;
	
	Font	m_bigText;
	Font	m_mediumText;
	Font	m_smallText;
	int		m_world;
	int		m_levelIndex;
	/// <summary>
	/// Opacity of the level shot. It resets to 0 when a new shot loads and rises by 3 per second,
	/// so it reaches full after about a third of a second.
	/// </summary>
	float m_levelShotAlpha = 0.0f;
	Texture m_levelShot;
	
	
	/// <summary>
	/// Runs once to pick fonts for the screen size, take shared textures and build the buttons;
	/// per-visit state is reset in Enter instead.
	/// </summary>
	public override void Initialise()
	{
		ScreenHandler.poke();
		
		m_scale = ScreenHandler.getScale();
		
		// Font sizes by screen type for big, medium and small text: small screens use 40/30/20,
		// large screens 80/60/40, and any other type 60/40/30.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge)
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
		
		m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
		m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
		m_unpressedPlayTexture = MainMenuSystem.Instance.g_unpressedSelectTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_starTexture = MainMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;
		
		m_buttons = new List<dalberenButton>();

		// Pixel offsets scale with the screen. At scale 1.5, the bottom margin is 96, the shadow
		// distance 24 and the pressed offset 12.
		float scale = ScreenHandler.getScale();
		int buttonBottomMargin = (int)(64 * scale);
		int dropShadowDistance = (int)(16 * scale);
		int pressedOffset = (int)(8 * scale);
		float dropShadowAlpha = 0.3f;

		float playTextureHeight = MainMenuSystem.Instance.g_unpressedPlayTexture.height;
		playTextureHeight *= m_scale;

		// Button height comes from the next-arrow texture and is also used to place the play and
		// back buttons.
		int buttonHeight = (int)(m_unpressedNextTexture.height * scale);

		// The arrow buttons sit at 15% and 85% of screen width, on the 25% height line.
		m_previousLevelButton = new dalberenButton(	m_unpressedPreviousTexture,
												m_dropShadow256x128,
												(int)(ScreenHandler.getScreenWidth() * 0.15f),
												(int)(ScreenHandler.getScreenHeight() * m_levelButtonHeight),
												dropShadowDistance,
												dropShadowAlpha,
												pressedOffset);
		m_buttons.Add(m_previousLevelButton);
		m_previousLevelButton.m_scale = scale;
		m_previousLevelButton.m_multiPress = true;
		m_previousLevelButton.m_hitScaleX = 1.1f;
		m_previousLevelButton.m_hitScaleY = 2.0f;

		m_nextLevelButton = new dalberenButton(	m_unpressedNextTexture,
											m_dropShadow256x128,
											(int)(ScreenHandler.getScreenWidth() * 0.85f),
											(int)(ScreenHandler.getScreenHeight() * m_levelButtonHeight),
											dropShadowDistance,
											dropShadowAlpha,
											pressedOffset);
		m_buttons.Add(m_nextLevelButton);
		m_nextLevelButton.m_scale = scale;
		m_nextLevelButton.m_multiPress = true;
		m_nextLevelButton.m_hitScaleX = 1.1f;
		m_nextLevelButton.m_hitScaleY = 2.0f;
		

		// Play and back sit at three quarters and one quarter of the width. Their centres are
		// buttonHeight/2 plus the margin above the bottom; at scale 1 with a 128-pixel texture,
		// that is 64 + 64 = 128 pixels up.
		m_playButton = new dalberenButton(	m_unpressedPlayTexture,
										m_dropShadow512x128,
										ScreenHandler.getScreenWidth()*3/4,
										Screen.height - (buttonHeight/2 + buttonBottomMargin),
										dropShadowDistance,
										dropShadowAlpha,
										pressedOffset);
		m_buttons.Add(m_playButton);
		m_playButton.m_scale = scale;
		m_playButton.m_hitScaleX = 1.1f;
		m_playButton.m_hitScaleY = 2.0f;
		
		
		m_backButton = new dalberenButton(	m_unpressedBackTexture,
										m_dropShadow512x128,
										ScreenHandler.getScreenWidth()*1/4,
										Screen.height - (buttonHeight/2 + buttonBottomMargin),
										dropShadowDistance,
										dropShadowAlpha,
										pressedOffset);
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 2.0f;
		
		
		m_previousLevelButton.m_scale	= scale;
		m_nextLevelButton.m_scale	= scale;

		m_previousLevelButton.m_multiPress = true;
		m_nextLevelButton.m_multiPress = true;
	}

	/// <summary>
	/// Settles which world and level to show, falling back when SuperCore holds none, then restarts
	/// the buttons and clears the shot so Update loads it afresh.
	/// </summary>
	public override void Enter()
	{
		base.Enter();
		
		m_superCore = SuperCore.instance();
		m_world = m_superCore.getChosenWorld();
		// A world of -1 means none is chosen, so world 0 is used and stored back.
		if(m_world == -1)
		{
			m_world = 0;
			m_superCore.setChosenWorld(m_world);
		}

		m_level = m_superCore.getChosenLevel();

		// An index of -1 means the chosen level is not in this world. The first level that passes
		// isPlayableLevel is taken instead, or index 0 if none does, and the result is saved to
		// SuperCore.
		m_levelIndex = LevelHandler.worldGetLevelIndex(m_world, m_level);
		if(m_levelIndex == -1)
		{
			bool foundPlayable = false;
			for(m_levelIndex = 0; m_levelIndex < LevelHandler.worldGetLevelCount(m_world); ++m_levelIndex)
			{
				m_level = LevelHandler.worldGetLevel(m_world, m_levelIndex);
				if(SuperCore.instance().isPlayableLevel(m_level))
				{
					foundPlayable = true;
					break;
				}
			} // END - for
			
			if(!foundPlayable)
			{
				m_levelIndex = 0;
				m_level = LevelHandler.worldGetLevel(m_world, m_levelIndex);
			}
			
			m_superCore.setChosenLevel(m_level);
		}


		foreach(dalberenButton b in m_buttons)
		{
			if(b != null)
			{
				b.Start();
			}
		}
		
		// Clearing the shot makes the next Update load the shot for the chosen level.
		m_levelShotAlpha = 0.0f;
		m_levelShot = null;

		m_returnMenu = null;
		m_active = true;

		// Treats the stick as already pushed, so a stick held on entry is ignored until it returns
		// to centre.
		m_lastLeftRight = 1.0f;
	}
	
	public override void Exit()
	{
	}
	
	/// <summary>
	/// Returns this while the menu stays, and the next menu once the exit animation has finished.
	/// Input is read only while m_active.
	/// </summary>
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);
		
		BaseMenu toReturn = this;
		
		if(m_active)
		{
			// The fade uses Time.deltaTime, not timeDelta, and is capped at 1.
			m_levelShotAlpha += Time.deltaTime * 3.0f;
			
			if(m_levelShotAlpha > 1.0f)
			{
				m_levelShotAlpha = 1.0f;
			}

			bool requestExit = false;
			bool backButtonPressed = false;
			bool selectButtonPressed = false;
			bool selectLeft = false;
			bool selectRight = false;

			float leftRight = Input.GetAxis("Left-Right");

			if(Mathf.Abs(m_lastLeftRight) <= 0.5f)
			{
				if(leftRight > 0.5f)
				{
					selectRight = true;
				}
				else if(leftRight < -0.5f)
				{
					selectLeft = true;
				}
			}
			m_lastLeftRight = leftRight;
                        
      // Many keys count as select. Each uses GetKeyDown, so a held key fires once.
      selectButtonPressed |= Input.GetKeyDown(KeyCode.A);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.Z);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.X);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.C);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.V);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.B);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.N);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.M);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.Space);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.Return);
			selectButtonPressed |= Input.GetKeyDown(KeyCode.D);
			selectButtonPressed |= Input.GetButtonDown("Proceed");
			
			backButtonPressed |= Input.GetButtonDown("Back");
			backButtonPressed |= Input.GetKeyDown(KeyCode.Escape);
			backButtonPressed |= Input.GetKeyDown(KeyCode.Backspace);
			selectLeft |= Input.GetKeyDown(KeyCode.LeftArrow);    
			selectRight |= Input.GetKeyDown(KeyCode.RightArrow);    
			                
			// Select takes priority over back, and back over left/right; only one of them runs per
			// frame.
			if(selectButtonPressed)
			{
				toReturn = MainMenuSystem.Instance.getChopperSelectMenu();
				requestExit = true;
				// Setting backButtonPressed here and in the left/right branches skips the
				// on-screen button pass below, so one frame cannot also act on a button.
				backButtonPressed = true;
			}
			else if(backButtonPressed)
			{
				toReturn = MainMenuSystem.Instance.getDifficultySelectMenu();
				requestExit = true;
			}
			else if(selectLeft)
			{
				int oldLevel = m_level;
				
				// Steps back with wrap-around: at index 0 in a five-level world, -1 becomes 4, and
				// the clamp keeps the index in range.
				m_levelIndex -= 1;
				if(m_levelIndex < 0)
				{
					m_levelIndex = LevelHandler.worldGetLevelCount(m_world) - 1;
				}
				if(m_levelIndex > LevelHandler.worldGetLevelCount(m_world) - 1)
				{
					m_levelIndex = 0;
				}
				
				
				m_levelIndex = Mathf.Clamp(m_levelIndex, 0, LevelHandler.worldGetLevelCount(m_world)-1);
				m_level = LevelHandler.worldGetLevel(m_world, m_levelIndex);
				m_superCore.setChosenLevel(m_level);
				
				// A changed level drops the current shot, so the end of Update loads the new one.
				if(m_level != oldLevel)
				{
					m_levelShot = null;
				}
				
				backButtonPressed = true;
			}
			else if(selectRight)
			{
				int oldLevel = m_level;
				
				// Steps forward with wrap-around: at index 4 in a five-level world, 5 becomes 0.
				m_levelIndex += 1;
				if(m_levelIndex < 0)
				{
					m_levelIndex = LevelHandler.worldGetLevelCount(m_world) - 1;
				}
				if(m_levelIndex > LevelHandler.worldGetLevelCount(m_world) - 1)
				{
					m_levelIndex = 0;
				}
				
				
				m_levelIndex = Mathf.Clamp(m_levelIndex, 0, LevelHandler.worldGetLevelCount(m_world)-1);
				m_level = LevelHandler.worldGetLevel(m_world, m_levelIndex);
				m_superCore.setChosenLevel(m_level);
				
				if(m_level != oldLevel)
				{
					m_levelShot = null;
				}
				
				backButtonPressed = true;
			}
			
			if(!backButtonPressed)
			{
				// Because of the break, only the first button whose Update returns true is acted
				// on. The arrow buttons move the index; every press re-stores the level, which
				// stays the same for play and back.
				foreach(dalberenButton b in m_buttons)
				{
					if(b != null)
					{
						if(b.Update(timeDelta))
						{
							int oldLevel = m_level;
							
							if(b == m_nextLevelButton)
							{	
								m_levelIndex += 1;
							}
							if(b == m_previousLevelButton)
							{
								m_levelIndex -= 1;
							}

							// Uses the same wrap rule as the keyboard branches; for example, index
							// -1 in a three-level world becomes 2.
							if(m_levelIndex < 0)
							{
								m_levelIndex = LevelHandler.worldGetLevelCount(m_world) - 1;
							}
							if(m_levelIndex > LevelHandler.worldGetLevelCount(m_world) - 1)
							{
								m_levelIndex = 0;
							}
							
							
							m_levelIndex = Mathf.Clamp(m_levelIndex, 0, LevelHandler.worldGetLevelCount(m_world)-1);
							m_level = LevelHandler.worldGetLevel(m_world, m_levelIndex);
							m_superCore.setChosenLevel(m_level);

							if(m_level != oldLevel)
							{
								m_levelShot = null;
							}
							
							if(b == m_playButton)
							{
									toReturn = MainMenuSystem.Instance.getChopperSelectMenu();
									requestExit = true;
							}
							
							if(b == m_backButton)
							{
								requestExit = true;
								toReturn = MainMenuSystem.Instance.getDifficultySelectMenu();
							}
							
							break;
						}
					}
				}
			}
			
			// Starts the exit: every button begins leaving and the target is parked in
			// m_returnMenu. This menu keeps returning itself so it stays drawn while the buttons
			// animate.
			if(requestExit)
			{
				foreach(dalberenButton b in m_buttons)
				{
					if(b != null)
					{
						b.RequestExit();
					}
				}

				m_returnMenu = toReturn;
				toReturn = this;
				m_active = false;
			}
		}
		else
		{
			// While leaving, the buttons keep animating. Once the first entry in m_buttons, the
			// previous-level button, reports inactive, the stored menu is returned.
			foreach(dalberenButton b in m_buttons)
			{
				if(b != null)
				{
					b.Update(timeDelta);
				}
			}
			
			if(m_buttons[0].isInactive())
			{
				toReturn = m_returnMenu;
			}
		}
		
		
		// Loads the screenshot for SuperCore's chosen level from the LevelShots resource folder
		// and restarts its fade from 0.
		if(null == m_levelShot)
		{
			string s = "LevelShots/" + LevelHandler.getLevelShotName(SuperCore.instance().getChosenLevel());
			m_levelShot = (Texture)Resources.Load(s);
			m_levelShotAlpha = 0.0f;
		}

		return toReturn;
	}
	
	/// <summary>
	/// Draws the top bar and titles, then the level shot, the buttons and the three star columns,
	/// with text tinted by m_baseAlpha.
	/// </summary>
	public override void Draw()
	{
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);

		float starScale = m_scale * 0.18f;
		float largeStarScale = m_scale * 0.8f;
		float starW = (float)m_starTexture.width * starScale;
		float starH = (float)m_starTexture.height * starScale;

		float labelWidth = (float)Screen.width * 1.0f;
		float labelHeight = (float)Screen.height * 0.20f;
		// This is the skin's shared Label style, so each label below sets its own font and
		// alignment before drawing.
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;
		
		// The top bar is 12% of screen height, filled with the blank texture at 30% of the base
		// alpha.
		float barHeight = ScreenHandler.getScreenHeight() * 0.12f;

		//World Display
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, (float)Screen.width, barHeight), m_blankTexture, ScaleMode.StretchToFill, true);

		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleLeft;

		GUI.Label(new Rect((barHeight*0.25f), 0.0f, (float)ScreenHandler.getScreenWidth(), barHeight), "CHOOSE LEVEL");

		// One-based page text: index 2 in a five-level world reads 3 of 5.
		string selectPageString = string.Format("{0} of {1}", m_levelIndex + 1, LevelHandler.worldGetLevelCount(m_world));
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f);
		labelStyle.font = m_smallText;
		labelStyle.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.025f, ScreenHandler.getScreenHeight() * 0.12f, labelWidth, labelHeight), selectPageString);

		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f);
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect((ScreenHandler.getScreenWidth()*0.5f) - labelWidth*0.5f, ScreenHandler.getScreenHeight() * m_worldNameHeight - labelHeight*0.5f, labelWidth, labelHeight), LevelHandler.getWorldName(SuperCore.instance().getChosenWorld()));

		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect((ScreenHandler.getScreenWidth()*0.5f) - labelWidth*0.5f, ScreenHandler.getScreenHeight() * m_levelNameHeight - labelHeight*0.5f, labelWidth, labelHeight), LevelHandler.getLevelName(m_level));

		labelStyle.font = m_smallText;

		// The shot fills a band from 32% to 68% of screen height. At a height of 1000 pixels that
		// is 360 tall, so a 16:9 shot is 640 wide and centred horizontally.
		if(m_levelShot)
		{
			float levelMaxY = ScreenHandler.getScreenHeight() * 0.32f;
			float levelMinY = ScreenHandler.getScreenHeight() * 0.68f;
			float levelHeight = levelMinY - levelMaxY;

			float levelShotAspect = ((float)m_levelShot.width) / ((float)m_levelShot.height);
			float levelDrawWidth = levelHeight * levelShotAspect;
			float levelDrawY = levelMaxY;
			float levelDrawX = ScreenHandler.getScreenWidth() * 0.5f - levelDrawWidth * 0.5f;

			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_levelShotAlpha);
			
			GUI.DrawTexture(new Rect(levelDrawX, levelDrawY, levelDrawWidth, levelHeight), m_levelShot, ScaleMode.ScaleToFit, true);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
		foreach(dalberenButton b in m_buttons)
		{
			if(b != null)
			{
				b.OnGUI();
			}
		}
		
		
		// Star flags are read for SuperCore's chosen level, which Update keeps equal to m_level.
		bool starComplete =  SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
		bool starPerfect =  SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
		bool starFastest =  SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());

		//star
		Texture activestarTexture = MainMenuSystem.Instance.g_activeCompleteTexture;
		// Column spacing comes from the width w of the complete-description texture, giving three
		// columns at midX - 0.7w, midX and midX + 0.7w.
		float activestarW = (float)activestarTexture.width * largeStarScale;
		float activestarH = (float)activestarTexture.height * largeStarScale;



		float midX = (ScreenHandler.getScreenWidth() * 0.5f);
		float starY = (ScreenHandler.getScreenHeight() * 0.73f);
		float smallStarDist = activestarW *0.7f;

		//star 1
		{
			// Each column draws a small star icon at 0.18 of scale, centred at 73% height, earned
			// or missing. Below it, 16 scaled pixels down, comes its description texture at 0.8 of
			// scale, dimmed to 40% alpha when the star is not earned.
			bool shown = starComplete;
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			Texture showTexture = null;
			if(shown)
			{
				showTexture = m_starTexture;
			}
			else
			{
				showTexture = m_starMissingTexture;
			}
			
			float starX = midX - smallStarDist - starW*0.5f;
			float starY2 = starY - starH*0.5f;
			Rect dest = new Rect(starX, starY2, starW, starH);
			GUI.DrawTexture(dest, showTexture, ScaleMode.StretchToFill, true);

			if(shown)
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
			}

			Texture stardescTexture = MainMenuSystem.Instance.g_activeCompleteTexture;
			float x = (midX - smallStarDist) - (activestarW*0.5f);
			float y = starY + starH * 0.5f + (16.0f * m_scale);
			Rect dest2 = new Rect(x, y, activestarW, activestarH);
			GUI.DrawTexture(dest2, stardescTexture, ScaleMode.StretchToFill, true);
			
		}

		//star 2
		{
			// The centre column shows the perfect result with its own description texture.
			bool shown = starPerfect;
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			Texture showTexture = null;
			if(shown)
			{
				showTexture = m_starTexture;
			}
			else
			{
				showTexture = m_starMissingTexture;
			}


			float starX = midX - starW*0.5f;
			float starY2 = starY - starH*0.5f;
			Rect dest = new Rect(starX, starY2, starW, starH);
			GUI.DrawTexture(dest, showTexture, ScaleMode.StretchToFill, true);


			if(shown)
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
			}

			Texture stardescTexture = MainMenuSystem.Instance.g_activePerfectTexture;
			float x = midX - (activestarW*0.5f);
			float y = starY + starH * 0.5f + (16.0f * m_scale);
			Rect dest2 = new Rect(x, y, activestarW, activestarH);
			GUI.DrawTexture(dest2, stardescTexture, ScaleMode.StretchToFill, true);
			
		}

		//star 3
		{
			// The right column shows the fastest result.
			bool shown = starFastest;
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			Texture showTexture = null;
			if(shown)
			{
				showTexture = m_starTexture;
			}
			else
			{
				showTexture = m_starMissingTexture;
			}


			float starX = midX + smallStarDist - starW*0.5f;
			float starY2 = starY - starH*0.5f;
			Rect dest = new Rect(starX, starY2, starW, starH);
			GUI.DrawTexture(dest, showTexture, ScaleMode.StretchToFill, true);


			if(shown)
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
			}

			Texture stardescTexture = MainMenuSystem.Instance.g_activeFastTexture;
			float x = (midX + smallStarDist) - (activestarW*0.5f);
			float y = starY + starH * 0.5f + (16.0f * m_scale);
			Rect dest2 = new Rect(x, y, activestarW, activestarH);
			GUI.DrawTexture(dest2, stardescTexture, ScaleMode.StretchToFill, true);
			
		}
		
		
		
		
		// Resets the tint so later GUI drawing is not faded.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}

	/// <summary>
	/// Draws a dark band from 55% to 80% of screen height with two centred lines of text. Each line
	/// is drawn twice: black, 2 pixels lower, as a shadow, then white on top.
	/// </summary>
	void DrawWebLockedMessage()
	{
		float alpha = 1.0f;

		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.UpperLeft;
		labelStyle.font = m_bigText;
		float labelWidth = (float)ScreenHandler.getScreenWidth() * 1.0f;
		float labelHeight = labelStyle.lineHeight;

		float messageX = 0.0f * m_scale;
		float messageY = 20.0f * m_scale;

		labelStyle.font = m_smallText;
		float rectVerticalOffset = 0.05f;

		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha*0.6f);
		GUI.DrawTexture(new Rect(0.0f, ScreenHandler.getScreenHeight() * (0.5f+rectVerticalOffset), (float)Screen.width, ScreenHandler.getScreenHeight() * 0.25f), m_blankTexture, ScaleMode.StretchToFill, true);

		messageX = ((float)ScreenHandler.getScreenWidth() * 0.0f);
		messageY = ((float)ScreenHandler.getScreenHeight() * (0.55f+rectVerticalOffset));

		string message = "Level Locked!!";
		string message2 = "Buy soon on iOS/Android/PC/Mac/OUYA!!";

		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;

		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label(new Rect(messageX, messageY+2.0f, labelWidth, labelHeight), message);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);

		GUI.Label(new Rect(messageX, messageY, labelWidth, labelHeight), message);

		messageX = ((float)ScreenHandler.getScreenWidth() * 0.0f);
		messageY = ((float)ScreenHandler.getScreenHeight() * (0.62f+rectVerticalOffset));

		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;

		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.Label(new Rect(messageX, messageY+2.0f, labelWidth, labelHeight), message2);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);

		GUI.Label(new Rect(messageX, messageY, labelWidth, labelHeight), message2);
	}

}
