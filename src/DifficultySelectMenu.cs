/*
 * Lets the player step through the worlds, shown as difficulty levels, and pick one before going
 * on to level select. Initialise loads fonts sized for the screen class and copies textures from
 * MainMenuSystem.Instance, so that system must exist first. Enter reads the chosen world from
 * SuperCore. Update turns keyboard, axis and button input into world changes written back to
 * SuperCore, or into a request to leave. Draw shows the world name, a description, progress, total
 * time and three stars. Leaving takes two steps: every button is asked to exit, and the menu keeps
 * returning itself until the first button goes inactive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DifficultySelectMenu : BaseMenu
{
	//Textures
	private Texture m_unpressedNextTexture;
	private Texture m_unpressedPreviousTexture;
	private Texture m_unpressedSelectTexture;
	private Texture m_unpressedBackTexture;
	
	private Texture m_starTexture;
	private Texture m_starMissingTexture;
	
	private Texture m_blankTexture;
	
	//Drop Shadow Textures
	private Texture m_dropShadow512x128;
	private Texture m_dropShadow256x128;
	
	/// <summary>
	/// The order in which these go into m_buttons matters, because the exit wait in Update polls
	/// m_buttons[0], which is the previous-world button.
	/// </summary>
	private dalberenButton m_previousWorldButton;
	private dalberenButton m_nextWorldButton;
	private dalberenButton m_selectButton;
	private dalberenButton m_backButton;
	private List<dalberenButton> m_buttons;
	
	/// <summary>
	/// Becomes false once a leave is requested; from then on Update only runs the buttons' exit and
	/// waits.
	/// </summary>
	private bool m_active;
	
	/// <summary>
	/// The menu to hand back once the exit finishes; it is null while no leave is pending.
	/// </summary>
	private BaseMenu m_returnMenu;
	
	private SuperCore	m_superCore;
	private Font		m_bigText;
	private Font		m_mediumText;
	private Font		m_smallText; //super small tbh.
	
	/// <summary>
	/// Index of the world on display, written to SuperCore's chosen world whenever it changes.
	/// </summary>
	private int			m_world;
	
	/// <summary>
	/// Fractions of screen height: the arrow buttons share the world title's row, and the
	/// description sits a little below it.
	/// </summary>
	private float		m_difficultyButtonHeight		= 0.25f;
	private float 		m_difficultyHeight         	= 0.25f;
	private float 		m_difficultyDescriptionHeight         	= 0.33f;
	
	private float 		m_scale 					= 1.0f;
	
	/// <summary>
	/// Axis value from the previous frame; a left or right step fires only if this was within ±0.5,
	/// so a held stick moves one world and not one per frame.
	/// </summary>
	private float 		m_lastLeftRight				= 1.0f;
	
	public override void Initialise()
	{	
		ScreenHandler.poke();
		
		m_scale = ScreenHandler.getScale();
		
		// Font sizes go up with the screen class: a small screen gets 40/30/20, a large one
		// 80/60/40, and any other 60/40/30.
		if(ScreenHandler.getScreenType()==ScreenHandler.ScreenType.ScreenTypeSmall)
		{
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}
		else if(ScreenHandler.getScreenType()==ScreenHandler.ScreenType.ScreenTypeLarge)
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
		m_unpressedSelectTexture = MainMenuSystem.Instance.g_unpressedSelectTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		
		m_starTexture = MainMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = MainMenuSystem.Instance.g_starMissingTexture;
		
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;
		
		m_buttons = new List<dalberenButton>();
		
		// Spacing, shadow and pressed offsets are given in reference pixels and then scaled; at
		// scale 0.5 they come to 32, 8 and 4.
		float scale = ScreenHandler.getScale();
		
		int buttonSpacing 		= (int)(64 * scale);
		int dropShadowDistance 	= (int)(16 * scale);
		int pressedOffset 	= (int)(8 * scale);
		
		float dropShadowAlpha 	= 0.3f;
		
		// The next-arrow texture's height sets the bottom row for both select and back.
		int buttonHeight = (int)(m_unpressedNextTexture.height * scale);
		
		// The arrows sit at 15% and 85% of screen width, on the same row as the world title.
		m_previousWorldButton = new dalberenButton(
		                            m_unpressedPreviousTexture,
		                            m_dropShadow256x128,
		                            (int)(ScreenHandler.getScreenWidth() * 0.15f),
		                            (int)(ScreenHandler.getScreenHeight() * m_difficultyButtonHeight),
		                            dropShadowDistance,
		                            dropShadowAlpha,
		                            pressedOffset);
		m_buttons.Add(m_previousWorldButton);
		m_previousWorldButton.m_scale = scale;
		m_previousWorldButton.m_multiPress = true;
		m_previousWorldButton.m_hitScaleX = 1.1f;	//Enlarge hit area to aid touchscreens
		m_previousWorldButton.m_hitScaleY = 2.0f;	//Enlarge hit area to aid touchscreens
		
		
		m_nextWorldButton = new dalberenButton(
		                            m_unpressedNextTexture,
		                            m_dropShadow256x128,
		                            (int)(ScreenHandler.getScreenWidth() * 0.85f),
		                            (int)(ScreenHandler.getScreenHeight() * m_difficultyButtonHeight),
		                            dropShadowDistance,
		                            dropShadowAlpha,
		                            pressedOffset);
		m_buttons.Add(m_nextWorldButton);
		m_nextWorldButton.m_scale = scale;
		m_nextWorldButton.m_multiPress = true;
		m_nextWorldButton.m_hitScaleX = 1.1f;	//Enlarge hit area to aid touchscreens
		m_nextWorldButton.m_hitScaleY = 2.0f;	//Enlarge hit area to aid touchscreens

		// Select sits at three quarters of the width and back at one quarter, both centred half a
		// button plus buttonSpacing above the bottom edge; a 128-pixel button at scale 1 puts the
		// centre 64 + 64 = 128 pixels up.
		m_selectButton = new dalberenButton(
		                            m_unpressedSelectTexture,
		                            m_dropShadow512x128,
		                            ScreenHandler.getScreenWidth()*3/4,
		                            Screen.height-(buttonHeight/2+buttonSpacing),
		                            dropShadowDistance,
		                            dropShadowAlpha,
		                            pressedOffset);
		m_buttons.Add(m_selectButton);
		m_selectButton.m_scale = scale;
		m_selectButton.m_hitScaleX = 1.1f;	//Enlarge hit area to aid touchscreens
		m_selectButton.m_hitScaleY = 2.0f;	//Enlarge hit area to aid touchscreens
                
		m_backButton = new dalberenButton(
		                            m_unpressedBackTexture,
		                            m_dropShadow512x128,
		                            ScreenHandler.getScreenWidth()*1/4,
		                            Screen.height-(buttonHeight/2+buttonSpacing),
		                            dropShadowDistance,
		                            dropShadowAlpha,
		                            pressedOffset);
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;	//Enlarge hit area to aid touchscreens
		m_backButton.m_hitScaleY = 2.0f;	//Enlarge hit area to aid touchscreens
	}
	
	public override void Enter()
	{
		base.Enter();
		
		m_superCore = SuperCore.instance();
		// A chosen world of -1 is taken as no choice and replaced by world 0, which is written
		// back so SuperCore holds the same value.
		m_world = m_superCore.getChosenWorld();
		
		if(m_world==-1)
		{
			m_world = 0;
			m_superCore.setChosenWorld(m_world);
		}
		
		// Every button is started on each entry, including after the exit that the previous leave
		// requested.
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.Start();	
			}
		}
		
		m_returnMenu = null;

		m_active = true;
		
		// Storing 1.0 makes the stick return within ±0.5 before any step can fire, so a stick held
		// while entering does not skip a world.
		m_lastLeftRight = 1.0f; //Block axis action on enter

	}
	
	public override BaseMenu Update(float timeDelta)
	{	
		base.Update(timeDelta);
		
		// Returning this keeps the menu current; any other value asks the owning system to switch.
		BaseMenu nextMenu = this;
		
		if(m_active)
		{
			bool actionMade = false;
			bool backAction = false;
			bool buttonAction = false;
			bool proceedAction = false;
			
			bool leftAction = false;
			bool rightAction = false;
			
			//Axis Actions
			float leftRight = Input.GetAxis("Left-Right");
			// Edge detection on the axis: a last value of 0.2 and a new one of 0.8 fires right,
			// while 0.8 then 0.9 fires nothing.
			if(Mathf.Abs(m_lastLeftRight)<=0.5f)
			{
				if(leftRight>0.5f)
				{
					rightAction = true;
				}
				else if(leftRight<-0.5f)
				{
					leftAction = true;
				}
			}
			m_lastLeftRight = leftRight;
			
			// All these keys, plus the Proceed input, count as proceed; GetKeyDown is true only on
			// the frame the key goes down.
			proceedAction |= Input.GetKeyDown(KeyCode.A);
            proceedAction |= Input.GetKeyDown(KeyCode.Z);
            proceedAction |= Input.GetKeyDown(KeyCode.X);
            proceedAction |= Input.GetKeyDown(KeyCode.C);
            proceedAction |= Input.GetKeyDown(KeyCode.V);
            proceedAction |= Input.GetKeyDown(KeyCode.B);
            proceedAction |= Input.GetKeyDown(KeyCode.N);
            proceedAction |= Input.GetKeyDown(KeyCode.M);
            proceedAction |= Input.GetKeyDown(KeyCode.Space);
            proceedAction |= Input.GetKeyDown(KeyCode.Return);
			proceedAction |= Input.GetKeyDown(KeyCode.D);
			proceedAction |= Input.GetButtonDown("Proceed");
			
			backAction |= Input.GetButtonDown("Back");
			
            backAction |= Input.GetKeyDown(KeyCode.Escape);
            backAction |= Input.GetKeyDown(KeyCode.Backspace);

			leftAction |= Input.GetKeyDown(KeyCode.LeftArrow);
			rightAction |= Input.GetKeyDown(KeyCode.RightArrow);
			
			// Priority is proceed, then back, then left, then right, so only one of them acts per
			// frame; proceed and back also set actionMade and start the leave.
			if(proceedAction)
			{
				nextMenu = MainMenuSystem.Instance.getLevelSelectMenu();
				actionMade = true;
				buttonAction = true;
			}
			else if(backAction)
			{
				nextMenu = MainMenuSystem.Instance.getMainMenu();
				actionMade = true;
				buttonAction = true;
			}
			else if(leftAction)
			{
				// Wraps around: with 3 worlds, left from 0 gives 2, and right from 2 gives 0 in
				// the branch below.
				m_world--;
				if(m_world<0)
				{
					m_world = (LevelHandler.getNumberOfWorlds()-1);
				}
				
				if(m_world > (LevelHandler.getNumberOfWorlds()-1))
				{
					m_world = 0;
				}
				
				m_world = Mathf.Clamp(m_world, 0, (LevelHandler.getNumberOfWorlds()-1));
				
				m_superCore.setChosenWorld(m_world);
				
				// Setting buttonAction skips the on-screen button check this frame, so a key and a
				// click cannot both act.
				buttonAction = true;
			}
			else if(rightAction)
			{
				m_world++;
				if(m_world<0)
				{
					m_world = (LevelHandler.getNumberOfWorlds()-1);
				}
				
				if(m_world > (LevelHandler.getNumberOfWorlds()-1))
				{
					m_world = 0;
				}
				
				m_world = Mathf.Clamp(m_world, 0, (LevelHandler.getNumberOfWorlds()-1));
				
				m_superCore.setChosenWorld(m_world);
				
				buttonAction = true;
			}
			
			// Only the first button that reports a press is acted on, because of the break at the
			// end.
			if(!buttonAction)
			{
				foreach(dalberenButton button in m_buttons)
				{
					if(button != null)
					{
						if(button.Update(timeDelta))
						{
							// The wrap and write-back run for any pressed button; for select and
							// back they leave m_world unchanged but still store it.
							if(button == m_nextWorldButton)
							{
								m_world++;
							}
							
							if(button == m_previousWorldButton)
							{
								m_world--;
							}
							
							if(m_world<0)
							{
								m_world = (LevelHandler.getNumberOfWorlds()-1);
							}
							
							if(m_world > (LevelHandler.getNumberOfWorlds()-1))
							{
								m_world = 0;
							}
							
							m_world = Mathf.Clamp(m_world, 0, (LevelHandler.getNumberOfWorlds()-1));
							
							m_superCore.setChosenWorld(m_world);
												
							// Only select and back set actionMade; the arrows change the world and
							// the menu stays active.
							if(button == m_selectButton)
							{
								actionMade = true;
								nextMenu = MainMenuSystem.Instance.getLevelSelectMenu();
							}
							
							if(button == m_backButton)
							{
								actionMade = true;
								nextMenu = MainMenuSystem.Instance.getMainMenu();
							}
							
							break;	//Others just switch off
						}
					}
				}
			}
			
			// The switch does not happen at once: the buttons are asked to exit, the target is
			// kept in m_returnMenu, and the menu keeps returning itself until the exit ends.
			if(actionMade)
			{
				foreach(dalberenButton button in m_buttons)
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
			
		}
		else
		{
			foreach(dalberenButton button in m_buttons)
			{
				if(button != null)
				{
					button.Update(timeDelta);
				}
			}
			
			// Only the first button is polled, and its going inactive is taken as the end of the
			// exit for all of them.
			if(m_buttons[0].isInactive())
			{
				nextMenu = m_returnMenu;
			}
		}
		
		return nextMenu;
	}
	
	/// <summary>
	/// Redrawn in full on each call from the chosen world; most elements are tinted by m_baseAlpha
	/// from BaseMenu so they fade together.
	/// </summary>
	public override void Draw()
	{
		//Top message
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		
		// Stars are drawn at 30% of the menu scale, with a gap of a tenth of a star width; a
		// 256-pixel star at scale 1 is 76.8 wide with a 7.68 gap.
		float startStarScale 	= m_scale * 0.3f;
		float startStarWidth	= m_starTexture.width * startStarScale;
		float startStarSpacing	= startStarWidth * 0.1f;
		float startStarHeight	= m_starTexture.height * startStarScale;

		// The shared Label style is changed in place, so each label below sets its own font and
		// alignment before it is drawn.
		GUIStyle textStyle = GUI.skin.GetStyle("Label");
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.font = m_bigText;
		
		float largeLabelWidth = Screen.width * 1.0f;
		float labelHeight = Screen.height * 0.2f;
		
		float titleHeight =  ScreenHandler.getScreenHeight() * 0.12f;

		// A translucent strip, 12% of screen height, runs across the top behind the page name.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0.0f,
			                         0.0f,
			                         Screen.width,
			                         titleHeight),
		                m_blankTexture,
		                ScaleMode.StretchToFill,
		                true);
		                
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		// TITLE
		
		//Top left page name
		textStyle.font = m_bigText;
		textStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(titleHeight*0.25f,
			                         0.0f,
			                         ScreenHandler.getScreenWidth(),
			                         titleHeight),
		          "CHOOSE DIFFICULTY");
		          
		//Title
		textStyle.alignment = TextAnchor.MiddleCenter;
		// The world name is centred on the arrow buttons' row, at m_difficultyHeight.
		GUI.Label(new Rect(
			ScreenHandler.getScreenWidth()*0.5f - largeLabelWidth*0.5f,
			ScreenHandler.getScreenHeight()*m_difficultyHeight - labelHeight*0.5f,
			largeLabelWidth,
			labelHeight),
		          LevelHandler.getWorldName(m_world));
		
		//Difficulty
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f);
		textStyle.font = m_mediumText;
		string difficultyText = string.Empty;
		// A world that is not Easy, Normal or Expert gets an empty description.
		if(m_world==(int)LevelHandler.World.Easy)
			difficultyText = "For Beginners";
		if(m_world==(int)LevelHandler.World.Normal)
			difficultyText = "Got Skills?";
		if(m_world==(int)LevelHandler.World.Expert)
			difficultyText = "Red Blocks Disqualify You!";
		GUI.Label(new Rect(
			ScreenHandler.getScreenWidth()*0.5f - largeLabelWidth*0.5f,
			ScreenHandler.getScreenHeight()*m_difficultyDescriptionHeight - labelHeight*0.5f,
			largeLabelWidth,
			labelHeight),
		          difficultyText);
				  
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha);
		
		//For the "this page is difficulty | medium | hard 1 of x too
		int numberOfLevelsOfThisDifficulty = LevelHandler.worldGetLevelCount(SuperCore.instance().getChosenWorld());
		// Counts the chosen world's levels whose star-complete flag is set, mapping each index
		// within the world to its level number.
		int numberOfLevelComplete = 0;
		for(int i = 0; i < numberOfLevelsOfThisDifficulty; i++)
		{
			int level = LevelHandler.worldGetLevel(SuperCore.instance().getChosenWorld(), i);
			bool levelComplete = SuperCore.instance().getLevelStarComplete(level);
			
			if(levelComplete)
			{
				numberOfLevelComplete++;
			}
		}
		
		// Shown one-based: world index 1 out of 3 worlds reads "2 of 3".
		string selectPageString = String.Format("{0} of {1}", (m_world+1), LevelHandler.getNumberOfWorlds());
		
		// Page number indicator
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f);
		textStyle.font = m_smallText;
		textStyle.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(
			ScreenHandler.getScreenWidth()*0.025f,
			ScreenHandler.getScreenHeight()*0.12f,
			largeLabelWidth,
			labelHeight),
		          selectPageString);

		string levelsCompleteString = "" + numberOfLevelComplete + " of " + numberOfLevelsOfThisDifficulty + " Levels Completed";
		
		// A total above zero shows the time and a hint; zero or less shows "No Time Set" and the
		// completed-level count instead.
		float totalTime = SuperCore.instance().getWorldTime(SuperCore.instance().getChosenWorld());

		//Total time stuff
		float difficultyTotalTimeHeight 		= 0.5f;	//For total time
		float difficultyBestTotalTimeHeight 	= difficultyTotalTimeHeight;
		
		// The "Total Time" caption sits 6% of screen height above the time row, and the hint or
		// count sits 6% below it.
		float difficultyLevelsCompleteHeightLow 	= difficultyTotalTimeHeight - 0.06f;
		float difficultyLevelsCompleteHeightHigh 	= difficultyTotalTimeHeight + 0.06f;
		
		// Show total time
		textStyle.font = m_smallText;
		textStyle.alignment = TextAnchor.MiddleCenter;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_baseAlpha * 0.6f);
		GUI.Label(new Rect(
			Screen.width*0.5f - largeLabelWidth*0.5f,
			Screen.height*difficultyLevelsCompleteHeightLow - labelHeight*0.5f,
			largeLabelWidth,
			labelHeight),
		          "Total Time");
		// The time value, or "No Time Set", uses the big font; from here on the colours use fixed
		// alpha values rather than m_baseAlpha.
		textStyle.font = m_bigText;
		if(totalTime>0)
		{
			string timeString = dalberenUtility.timeToString(totalTime);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			GUI.Label(new Rect(
				Screen.width*0.5f - largeLabelWidth*0.5f,
				Screen.height*difficultyBestTotalTimeHeight - labelHeight*0.5f,
				largeLabelWidth,
				labelHeight),
					timeString);
			
			// Explain the hole thing a bit
			textStyle.font = m_smallText;
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
			GUI.Label(new Rect(
				Screen.width * 0.5f - largeLabelWidth * 0.5f,
				Screen.height * difficultyLevelsCompleteHeightHigh - labelHeight * 0.5f,
				largeLabelWidth,
				labelHeight),
				"Beat Best Times To Improve!");
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.8f);
			GUI.Label(new Rect(
				Screen.width*0.5f - largeLabelWidth*0.5f,
				Screen.height*difficultyTotalTimeHeight - labelHeight*0.5f,
				largeLabelWidth,
				labelHeight),
					"No Time Set");
			
			// Show levels completed
			textStyle.font = m_smallText;
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
			GUI.Label(new Rect(
				Screen.width*0.5f - largeLabelWidth*0.5f,
				Screen.height*difficultyLevelsCompleteHeightHigh - labelHeight*0.5f,
				largeLabelWidth,
				labelHeight),
				levelsCompleteString);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
		//Draw buttons
		foreach(dalberenButton button in m_buttons)
		{
			if(button != null)
			{
				button.OnGUI();
			}
		}
		
		// --------------
		// star logo bits
		bool drawStar1 = SuperCore.instance().getWorldStarComplete(SuperCore.instance().getChosenWorld());
		bool drawStar2 = SuperCore.instance().getWorldStarPerfect(SuperCore.instance().getChosenWorld());
		bool drawStar3 = SuperCore.instance().getWorldStarFastest(SuperCore.instance().getChosenWorld());
		
		// The complete, perfect and fastest stars sit left, centre and right at 70% of screen
		// height; each shows the full or missing texture, and the sprite below it is drawn at 40%
		// opacity when not earned.
		float starHeightMultLow = 0.7f;
		
		bool shown = drawStar1;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		Texture starTexture = null;
		
		if(shown)
		{
			starTexture = m_starTexture;	
		}
		else
		{
			starTexture = m_starMissingTexture;
		}
		
		// The left star's right edge lies one gap to the left of the centre star's left edge.
		float startStarx 	= ScreenHandler.getScreenWidth()*0.5f - startStarWidth*0.5f - startStarSpacing - startStarWidth;
		float startStary 	= ScreenHandler.getScreenHeight()*starHeightMultLow - startStarHeight*0.5f;
		
		Rect starRect = 
			new Rect(
				startStarx, 
				startStary, 
				startStarWidth, 
				startStarHeight);
		
		GUI.DrawTexture(
			starRect,
			starTexture,
			ScaleMode.StretchToFill,
			true);
			
		
		// (stars)
		if(shown)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		}
		
		// Sprites use the full menu scale, not the star scale, and sit 16 scaled pixels below the
		// star row, centred under their star.
		Texture starSpriteTexture = MainMenuSystem.Instance.g_activeCompleteTexture;
		//start star sprite
		float starSpriteWidth 	= starSpriteTexture.width * m_scale;
		float starSpriteHeight	= starSpriteTexture.height * m_scale;
		
		float startStarSpritex 	= ScreenHandler.getScreenWidth()*0.5f - startStarWidth - startStarSpacing - starSpriteWidth*0.5f;
		float startStarSpritey 	= ScreenHandler.getScreenHeight()*starHeightMultLow + startStarHeight*0.5f + (16 * m_scale);
		
		Rect starSpriteRect = 
			new Rect(
				startStarSpritex, 
				startStarSpritey, 
				starSpriteWidth, 
				starSpriteHeight);
		
		GUI.DrawTexture(
			starSpriteRect,
			starSpriteTexture,
			ScaleMode.StretchToFill,
			true);
		
		
		shown = drawStar2;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		starTexture = null;
		
		if(shown)
		{
			starTexture = m_starTexture;	
		}
		else
		{
			starTexture = m_starMissingTexture;
		}
		
		// The centre star is centred on the screen's vertical midline.
		startStarx 	= ScreenHandler.getScreenWidth()*0.5f - startStarWidth*0.5f;	
		startStary 	= ScreenHandler.getScreenHeight()*starHeightMultLow - startStarHeight*0.5f;
		
		starRect = 
			new Rect(
				startStarx, 
				startStary, 
				startStarWidth, 
				startStarHeight);
		
		GUI.DrawTexture(
			starRect,
			starTexture,
			ScaleMode.StretchToFill,
			true);
		
		if(shown)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		}
		
		starSpriteTexture = MainMenuSystem.Instance.g_activePerfectTexture;	//Just use those stars
		//start star sprite
		starSpriteWidth 	= starSpriteTexture.width * m_scale;
		starSpriteHeight	= starSpriteTexture.height * m_scale;
		
		startStarSpritex 	= ScreenHandler.getScreenWidth()*0.5f - starSpriteWidth*0.5f;
		startStarSpritey 	= ScreenHandler.getScreenHeight()*starHeightMultLow + startStarHeight*0.5f + (16 * m_scale);
		
		starSpriteRect = 
			new Rect(
				startStarSpritex, 
				startStarSpritey, 
				starSpriteWidth, 
				starSpriteHeight);
		
		GUI.DrawTexture(
			starSpriteRect,
			starSpriteTexture,
			ScaleMode.StretchToFill,
			true);
		
		
		shown = drawStar3;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		starTexture = null;
		
		if(shown)
		{
			starTexture = m_starTexture;	
		}
		else
		{
			starTexture = m_starMissingTexture;
		}
		
		// The right star begins one gap past the centre star's right edge, mirroring the left one.
		startStarx 	= ScreenHandler.getScreenWidth()*0.5f + startStarWidth*0.5f + startStarSpacing;	
		startStary 	= ScreenHandler.getScreenHeight()*starHeightMultLow - startStarHeight*0.5f;
		
		starRect = 
			new Rect(
				startStarx, 
				startStary, 
				startStarWidth, 
				startStarHeight);
		
		GUI.DrawTexture(
			starRect,
			starTexture,
			ScaleMode.StretchToFill,
			true);
		
		if(shown)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		}
		
		starSpriteTexture = MainMenuSystem.Instance.g_activeFastTexture;
		//start star sprite
		starSpriteWidth 	= starSpriteTexture.width * m_scale;
		starSpriteHeight	= starSpriteTexture.height * m_scale;
		
		startStarSpritex 	= ScreenHandler.getScreenWidth()*0.5f + startStarWidth*0.5f + startStarSpacing - starSpriteWidth*0.5f;
		startStarSpritey 	= ScreenHandler.getScreenHeight()*starHeightMultLow + startStarHeight*0.5f + (16 * m_scale);
		
		starSpriteRect = 
			new Rect(
				startStarSpritex, 
				startStarSpritey, 
				starSpriteWidth, 
				starSpriteHeight);
		
		GUI.DrawTexture(
			starSpriteRect,
			starSpriteTexture,
			ScaleMode.StretchToFill,
			true);
		
		// (stars)
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}
}
