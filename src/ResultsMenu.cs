/*
 * Runs the end-of-level results screen. Initialise loads fonts for the screen size, builds four
 * buttons and creates one state record per result section. Enter removes the buttons that don't
 * apply to this run, takes a snapshot of its times and stars, and starts the first section. Update
 * then moves the sections in turn through slide-in, hold and slide-out, and handles key and button
 * presses. Draw shows the shaded panel, the visible sections, the buttons and a top info bar.
 * Initialise must run before Enter, and Enter before Update or Draw, because the later calls read
 * what the earlier ones fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultsMenu : BaseMenu {
	/// <summary>
	/// State record for one rotating result panel. Update writes m_nextState, applies it on its
	/// next pass and resets m_timer at that point. m_stateProgress holds the eased 0 to 1 value
	/// that Draw uses for sliding and fading.
	/// </summary>
	public class ResultsSection {
		public enum ResultSectionState {
			Null,
			Inactive,
			TransitionIn,
			Active,
			TransitionOut,
		}
		/// <summary>
		/// Set to Invalid by the constructor and not changed anywhere in this class; the section's
		/// kind comes from its array index.
		/// </summary>
		public ResultType m_type;
		public ResultSectionState m_state;
		public ResultSectionState m_nextState;
		public float m_timer;
		public float m_stateProgress;
		
		public ResultsSection(){
			this.m_type = ResultType.Invalid;
			this.m_state = ResultSectionState.Null;
			this.m_nextState = ResultSectionState.Null;
			this.m_timer = 0.0f;
			this.m_stateProgress = 0.0f;
		}
	}
	/// <summary>
	/// The order of the values before NumberOfResultTypes is both the array index and the rotation
	/// order: TimeVsBest, TimeVsTarget, Collisions, Stars. NumberOfResultTypes (4) sizes the
	/// arrays, and Invalid lies past it, so it is never used as an index.
	/// </summary>
	public enum ResultType {
		TimeVsBest,
		TimeVsTarget,
		Collisions,
		Stars,
		
		NumberOfResultTypes,
		Invalid,
	}
	/// <summary>
	/// Indexed by (int)ResultType, with exactly NumberOfResultTypes entries, all created in
	/// Initialise.
	/// </summary>
	private ResultsSection[] m_resultSections;
	/// <summary>
	/// Index of the section currently being shown; it wraps back to 0 after the last one.
	/// </summary>
	private int m_currentSection;
	/// <summary>
	/// Time since the current section was started, compared against transition plus active duration
	/// to decide when to move on.
	/// </summary>
	private float m_timer;
	
	private dalberenButton m_restartButton;
	private dalberenButton m_exitButton;
	private dalberenButton m_nextButton;
	private dalberenButton m_unlockButton;
	private List<dalberenButton> m_buttons;
	/// <summary>
	/// True while the screen accepts input. It goes false once any action fires, after which Update
	/// only lets the buttons finish their exit.
	/// </summary>
	private bool m_active;
	/// <summary>
	/// Returned by Update once the exit has finished. Enter sets it to null and nothing here
	/// assigns it again.
	/// </summary>
	private BaseMenu m_returnMenu;
	
	private GameMonitorScript m_gameMonitorScript;
	
	private Font m_bigText;
	private Font m_mediumText;
	private Font m_smallText;
	private float m_scale = 1.0f;
	private float m_levelTime;
	private float m_bestTime;
	private float m_targetTime;
	private Texture m_starTexture;
	private Texture m_starMissingTexture;
	
	/// <summary>
	/// Drives the 0.6 s slide-in of the info bar in DrawInfoBar; it starts counting again from zero
	/// on each Enter.
	/// </summary>
	private float m_infoBarTimer;
	private string m_difficultyName = "";
	private string m_levelName = "";
	private int m_levelIndex = 1;
	
	private Texture m_dropShadow512x128;
	
	private bool m_starComplete;
	private bool m_starPerfect;
	private bool m_starFast;
	
	/// <summary>
	/// Pop-in scale for each star. Enter sets it to 0 when the last run earned that star, and
	/// Update grows it back to 1. A star not just earned keeps 1 and does not animate.
	/// </summary>
	private float m_completeScale = 1.0f;
	private float m_perfectScale = 1.0f;
	private float m_fastScale = 1.0f;
	
	public override void Initialise(){
		ScreenHandler.poke();
		// Every pixel size below is multiplied by this screen scale, so layout stays proportional
		// across resolutions.
		m_scale = ScreenHandler.getScale();
		// Font sizes are chosen in three steps by screen type; the big font of each step is the
		// medium font of the next larger one.
		if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeSmall){
			m_bigText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load("Fonts/Asap30/Asap30");
			m_smallText = (Font)Resources.Load("Fonts/Asap20/Asap20");
		}else if(ScreenHandler.getScreenType() == ScreenHandler.ScreenType.ScreenTypeLarge){
			m_bigText = (Font)Resources.Load("Fonts/Asap80/Asap80");
			m_mediumText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_smallText = (Font)Resources.Load("Fonts/Asap40/Asap40");
		}else{
			m_bigText = (Font)Resources.Load("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load("Fonts/Asap40/Asap40");
			m_smallText = (Font)Resources.Load("Fonts/Asap30/Asap30");
		}
		m_dropShadow512x128 = ResultsMenuSystem.Instance.g_dropShadow512x128;
		
		// The results screen reads its run data from the scene object named GameMonitor; Enter,
		// Update and Draw all call into this component.
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		
		m_buttons = new List<dalberenButton>();
		// Margins and press offset are rounded down to whole pixels after scaling. For example, at
		// scale 1.5 the margin is 96, the shadow distance 24 and the press offset 12.
		int verticalMargin = (int)(64f*m_scale);
		int dropShadowDistance = (int)(16f*m_scale);
		int pressedOffset = (int)(8f*m_scale);
		float dropShadowAlpha = 0.3f;
		// Every button's vertical position is based on the next-level texture's height, even for
		// buttons drawn with other textures.
		float buttonHeight = ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture.height;
		buttonHeight*=m_scale;
		// Sits at three quarters of the screen width, and its vertical value is the bottom edge
		// minus half a button and one margin. For example, with a 1000-pixel-high screen, a button
		// height of 100 and a margin of 64, it is 886.
		m_nextButton = new dalberenButton(ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture, m_dropShadow512x128, Screen.width*3/4, (int)(ScreenHandler.getScreenHeight() - buttonHeight*0.5f-verticalMargin), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_nextButton);
		m_nextButton.m_scale = m_scale;
		// Widens the touch area beyond the drawn button, 10% horizontally and double vertically.
		m_nextButton.m_hitScaleX = 1.1f;
		m_nextButton.m_hitScaleY = 2.0f;
		
		// At the left quarter, one full button height plus one extra margin above the exit button.
		// It is the only button not in the bottom row.
		m_restartButton = new dalberenButton(ResultsMenuSystem.Instance.g_labelRestartTexture, m_dropShadow512x128, Screen.width*1/4, (int)(ScreenHandler.getScreenHeight() - buttonHeight*1.5f-verticalMargin*2f), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_restartButton);
		m_restartButton.m_scale = m_scale;
		m_restartButton.m_hitScaleX = 1.1f;
		m_restartButton.m_hitScaleY = 2.0f;
		
		m_exitButton = new dalberenButton(ResultsMenuSystem.Instance.g_labelExitUnpressedTexture, m_dropShadow512x128, Screen.width*1/4, (int)(ScreenHandler.getScreenHeight() - buttonHeight*0.5f-verticalMargin), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_exitButton);
		m_exitButton.m_scale = m_scale;
		m_exitButton.m_hitScaleX = 1.1f;
		m_exitButton.m_hitScaleY = 2.0f;
		
		// Uses the same texture and spot as the next button. Enter never keeps both, so they don't
		// overlap on screen.
		m_unlockButton = new dalberenButton(ResultsMenuSystem.Instance.g_nextLVLUnpressedTexture, m_dropShadow512x128, Screen.width*3/4, (int)(ScreenHandler.getScreenHeight() - buttonHeight*0.5f-verticalMargin), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_unlockButton);
		m_unlockButton.m_scale = m_scale;
		m_unlockButton.m_hitScaleX = 1.1f;
		m_unlockButton.m_hitScaleY = 2.0f;
		
		m_starTexture = ResultsMenuSystem.Instance.g_starTexture;
		m_starMissingTexture = ResultsMenuSystem.Instance.g_starMissingTexture;
		
		// Each section starts in state Null, so nothing is drawn until Enter queues the first
		// transition.
		m_resultSections = new ResultsSection[(int)ResultType.NumberOfResultTypes];
		m_resultSections[(int)ResultType.TimeVsBest] = new ResultsSection();
		m_resultSections[(int)ResultType.Collisions] = new ResultsSection();
		m_resultSections[(int)ResultType.TimeVsTarget] = new ResultsSection();
		m_resultSections[(int)ResultType.Stars] = new ResultsSection();
	}
	
	public override void Enter(){
		base.Enter();
		// With no unshown unlocks, the unlock button is always dropped, and the next button is
		// dropped too if the run failed or this was the last level. With pending unlocks, only the
		// unlock button stays, which forces the player through the unlock flow. Each removal also
		// nulls the field, and Update relies on that to ignore actions whose button is gone.
		if(SuperCore.instance().getUnshownUnlockCount() == 0){
			if(m_gameMonitorScript.isDead() || m_gameMonitorScript.isOutOfBounds() || SuperCore.instance().isLastLevel()){
				m_buttons.Remove(m_nextButton);
				m_nextButton = null;
			}
			m_buttons.Remove(m_unlockButton);
			m_unlockButton = null;
		}else{
			m_buttons.Remove(m_nextButton);
			m_nextButton = null;
			m_buttons.Remove(m_restartButton);
			m_restartButton = null;
			m_buttons.Remove(m_exitButton);
			m_exitButton = null;
		}
		// Only buttons still in the list are started. The null check guards against entries
		// already removed.
		foreach(dalberenButton button in m_buttons){
			if(button != null){
				button.Start();
			}
		}
		
		m_returnMenu = null;
		m_levelTime = m_gameMonitorScript.getTotalLevelTime();
		// The stored best time for the chosen level. It is read after the run, so it may already
		// include this run's time.
		m_bestTime = SuperCore.instance().getLevelTime(SuperCore.instance().getChosenLevel());
		m_targetTime = SuperCore.instance().getLevelTargetTime();
		
		// The stars earned so far on this level, not only in this run. Draw shows earned ones in
		// full and missing ones faded.
		m_starComplete = SuperCore.instance().getLevelStarComplete(SuperCore.instance().getChosenLevel());
		m_starPerfect = SuperCore.instance().getLevelStarPerfect(SuperCore.instance().getChosenLevel());
		m_starFast = SuperCore.instance().getLevelStarFastest(SuperCore.instance().getChosenLevel());
		
		// Stars earned on the last run restart their scale at 0, so Update plays a pop-in for them
		// only.
		if(SuperCore.instance().didLastEarnCompleteStar()){
			m_completeScale = 0.0f;
		}
		if(SuperCore.instance().didLastEarnPerfectStar()){
			m_perfectScale = 0.0f;
		}
		if(SuperCore.instance().didLastEarnFastStar()){
			m_fastScale = 0.0f;
		}
		
		m_levelName = SuperCore.instance().getChosenLevelName();
		m_difficultyName = LevelHandler.getWorldName(SuperCore.instance().getChosenWorld());
		// Converts the level's position in its world into a 1-based number for display; for
		// example, index 0 is shown as level 1.
		m_levelIndex = LevelHandler.worldGetLevelIndex(SuperCore.instance().getChosenWorld(), SuperCore.instance().getChosenLevel()) + 1;
		
		
		m_active = true;
		m_currentSection = 0;
		m_timer = 0.0f;
		// Only the first section, TimeVsBest, is queued; Update applies the queued state and
		// starts its timer on the next call.
		m_resultSections[m_currentSection].m_nextState = ResultsSection.ResultSectionState.TransitionIn;
		
		m_infoBarTimer = 0.0f;
	}
	public override BaseMenu Update(float timeDelta){
		base.Update(timeDelta);
		
		BaseMenu returnMenu = this;
		if(m_active ==  true){
			m_timer += timeDelta;
			m_infoBarTimer += timeDelta;
			// When one section's slot (transition plus active duration) runs out, the current
			// section is sent out and the next one, wrapping after Stars, is sent in within the
			// same frame. For example, with 0.5 s transitions and a 2 s hold, a new section is
			// started every 2.5 s.
			if(m_timer > ResultsMenuSystem.Instance.getResultsSectionTransitionDuration()+ResultsMenuSystem.Instance.getResultsSectionActiveDuration()){
				m_resultSections[m_currentSection].m_nextState = ResultsSection.ResultSectionState.TransitionOut;
				m_currentSection++;
				if(m_currentSection >= (int)ResultType.NumberOfResultTypes){
					m_currentSection = 0;
				}
				m_resultSections[m_currentSection].m_nextState = ResultsSection.ResultSectionState.TransitionIn;
				m_timer = 0.0f;
			}
			int i;
			
			//result sections update
			for(i = 0; i < (int)ResultType.NumberOfResultTypes; i++){
				// A state queued on the previous frame takes effect here, and its timer starts
				// from zero. So each change reaches the drawn state one Update later than it was
				// requested.
				if(m_resultSections[i].m_state != m_resultSections[i].m_nextState){
					m_resultSections[i].m_timer = 0.0f;
					m_resultSections[i].m_state = m_resultSections[i].m_nextState;
				}else{
					m_resultSections[i].m_timer += timeDelta;
				}
				switch(m_resultSections[i].m_state){
					case ResultsSection.ResultSectionState.TransitionIn:
						// Eased progress from 0 to 1 over the transition duration; Draw turns it
						// into a slide from the left edge.
						m_resultSections[i].m_stateProgress = dalberenUtility.easeOut(m_resultSections[i].m_timer, 0.0f, 1.0f, ResultsMenuSystem.Instance.getResultsSectionTransitionDuration());
						if(m_resultSections[i].m_timer > ResultsMenuSystem.Instance.getResultsSectionTransitionDuration()){
							// A section can end its own slide-in and, later, its hold, on its own
							// timer. The rotation above can also force TransitionOut; whichever
							// happens first sets it.
							m_resultSections[i].m_nextState = ResultsSection.ResultSectionState.Active;
						}
						break;
					case ResultsSection.ResultSectionState.Active:
						if(m_resultSections[i].m_timer > ResultsMenuSystem.Instance.getResultsSectionActiveDuration()){
							m_resultSections[i].m_nextState = ResultsSection.ResultSectionState.TransitionOut;
						}
						break;
					case ResultsSection.ResultSectionState.TransitionOut:
						// Progress from 0 to 1 again. Draw reads it as the amount already slid off
						// to the right and faded out.
						m_resultSections[i].m_stateProgress = dalberenUtility.easeIn(m_resultSections[i].m_timer, 0.0f, 1.0f, ResultsMenuSystem.Instance.getResultsSectionTransitionDuration());
						if(m_resultSections[i].m_timer > ResultsMenuSystem.Instance.getResultsSectionTransitionDuration()){
							// Inactive, like Null, has no case here or in Draw, so the section
							// stays hidden until the rotation queues it in again.
							m_resultSections[i].m_nextState = ResultsSection.ResultSectionState.Inactive;
						}
						break;
				}
			}
			
			//guifx update
			m_completeScale += timeDelta*1.5f;
			m_perfectScale += timeDelta*1.5f;
			m_fastScale += timeDelta*1.5f;
			m_completeScale = Mathf.Clamp(m_completeScale, 0.0f, 1.0f);
			m_perfectScale = Mathf.Clamp(m_perfectScale, 0.0f, 1.0f);
			m_fastScale = Mathf.Clamp(m_fastScale, 0.0f, 1.0f);
			
			//button press
			bool buttonPressed = false;
			bool buttonSelectTriggered = false;
			bool buttonRestartTriggered = false;
			bool buttonExitTriggered = false;
			
			// Many keys and the Proceed input button all count as select, so any of them takes the
			// next or unlock action.
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.A);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.Z);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.X);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.C);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.V);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.B);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.N);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.M);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.Space);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.Return);
			buttonSelectTriggered |= Input.GetKeyDown(KeyCode.D);
			buttonSelectTriggered |= Input.GetButtonDown("Proceed");
			
			buttonRestartTriggered |= Input.GetKeyDown(KeyCode.R);
			buttonRestartTriggered |= Input.GetButtonDown("Restart");
			
			buttonExitTriggered |= Input.GetButtonDown("Back");
			buttonExitTriggered |= Input.GetKeyDown(KeyCode.Escape);
			buttonExitTriggered |= Input.GetKeyDown(KeyCode.Backspace);
			
			// Keyboard actions are checked in a fixed order: restart, exit, next, unlock. Each one
			// only works if its button survived Enter. For example, when only the unlock button
			// exists, R and Escape do nothing, and a select key goes to the unlock flow.
			if(buttonRestartTriggered && m_restartButton != null){
				m_gameMonitorScript.notifyRestart();
				buttonSelectTriggered = true;
				buttonPressed = true;
			}else if(buttonExitTriggered && m_exitButton != null){
				Application.LoadLevel("MenuScene");
				buttonSelectTriggered = true;
				buttonPressed = true;
			}else if(buttonSelectTriggered && m_nextButton != null){
				// Moves on to the next level by number, works out the world from that number so
				// that crossing into a new world updates both, and asks for preview mode before
				// loading that level's scene.
				int levelNum = SuperCore.instance().getChosenLevel();
				levelNum++;
				SuperCore.instance().setChosenLevel(levelNum);
				SuperCore.instance().setChosenWorld(SuperCore.instance().getWorldForLevel(SuperCore.instance().getChosenLevel()));
				SuperCore.instance().requestPreviewMode();
				Application.LoadLevel(LevelHandler.getLevelSceneName(SuperCore.instance().getChosenLevel()));
				buttonSelectTriggered = true;
				buttonPressed = true;
			}else if(buttonSelectTriggered && m_unlockButton != null){
				// The game-complete scene is shown once, when the game is complete and it hasn't
				// been shown yet; otherwise the unlock scene loads.
				if(SuperCore.instance().isGameComplete() && !SuperCore.instance().hasGameCompleteBeenShown()){
					Application.LoadLevel("GameCompleteScene");
				}else{
					Application.LoadLevel("UnlockScene");
				}
				buttonSelectTriggered = true;
				buttonPressed = true;
			}
			
			//test all buttons
			if(!buttonPressed){
				foreach(dalberenButton button in m_buttons){
					if(button != null && button.Update(timeDelta)){
						if(button == m_restartButton){
							m_gameMonitorScript.notifyRestart();
						}
						if(button == m_exitButton){
							Application.LoadLevel("MenuScene");
						}
						if(button == m_nextButton){
							int nextlevelNum = SuperCore.instance().getChosenLevel();
							nextlevelNum++;
							SuperCore.instance().setChosenLevel(nextlevelNum);
							SuperCore.instance().setChosenWorld(SuperCore.instance().getWorldForLevel(SuperCore.instance().getChosenLevel()));
							SuperCore.instance().requestPreviewMode();
							Application.LoadLevel(LevelHandler.getLevelSceneName(SuperCore.instance().getChosenLevel()));
						}
						if(button == m_unlockButton){
							if(SuperCore.instance().isGameComplete() && !SuperCore.instance().hasGameCompleteBeenShown()){
								Application.LoadLevel("GameCompleteScene");
							}else{
								Application.LoadLevel("UnlockScene");
							}
						}
						buttonPressed = true;
						break;
					} 
				}
			}
			
			
			//force exit
			if(buttonPressed){
				foreach(dalberenButton button in m_buttons){
					if(button !=null){
						button.RequestExit();
					}
				}
				m_active = false;
			}
		}else{
			foreach(dalberenButton button in m_buttons){
				if(button != null){
					button.Update(timeDelta);
				}
			}
			// Index 0 is safe because Enter always keeps at least one button, either restart and
			// exit or unlock. The menu waits on the first remaining button to finish its exit,
			// then returns m_returnMenu.
			if(m_buttons[0].isInactive()){
				returnMenu = m_returnMenu;
			}
		}
		
		return returnMenu;
	}
	public override void Draw(){
		
		// The fade-in comes from BaseMenu's timer, eased to full over 0.6 s. Every colour below is
		// multiplied by it, so the whole screen fades in together.
		float alpha = m_baseTimer;
		alpha = dalberenUtility.easeIn(alpha, 0.0f, 1.0f, 0.6f);
		float starScale = m_scale*0.33f;
		
		// Changes the skin's shared Label style, so alignment and font stay set for later labels.
		// For that reason each draw sets the font just before each label.
		GUIStyle timeLabelStyle = GUI.skin.GetStyle("Label");
		timeLabelStyle.alignment = TextAnchor.MiddleCenter;
		timeLabelStyle.font = m_bigText;
		
		
		float starWidth = m_starTexture.width * starScale;
		float starGap = starWidth * 0.1f;
		float starHeight = m_starTexture.height * starScale;
		
		float screenWidth = Screen.width*1.0f;
		// The screen is cut into three bands: the top 20% and the bottom 40% are darkened at 0.3
		// alpha, and the middle panel from 20% to 60% is darkened at 0.6.
		float panelY = ScreenHandler.getScreenHeight() * 0.2f;
		float panelBottomY = ScreenHandler.getScreenHeight() * 0.6f;
		float panelHeight = panelBottomY-panelY;
		
		//transition of blank with shadow
		GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.3f*alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, panelY), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);
		GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.6f*alpha);
		GUI.DrawTexture(new Rect(0, panelY, Screen.width, panelHeight), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);
		GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.3f*alpha);
		GUI.DrawTexture(new Rect(0, panelY+panelHeight, Screen.width, ScreenHandler.getScreenHeight()-panelBottomY), ResultsMenuSystem.Instance.g_blankTexture, ScaleMode.StretchToFill, true, 0);
		
		
		// These are fractions of the panel height. Each label rect starts half a panel above its
		// target and is one panel tall, and with centred text that puts the text's centre at
		// panelY + panelHeight × fraction. For example, with a 1000-pixel-high screen, panel
		// 200–600, prePos 0.4 centres the text at y 360.
		float prePos = 0.4f;
		float postPos = 0.6f;
		
		float transitionTop = 0.23f;
		float transitionMid = 0.55f;
		float defaultMid = 0.75f;
		
		float rowY = 0.55f;
		
		// A disqualified or out-of-bounds run shows a fixed two-line message instead of the
		// rotating sections.
		if(m_gameMonitorScript.isDead()){
			GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			timeLabelStyle.font = m_bigText;
			GUI.Label(new Rect(0, panelY-panelHeight*0.5f+panelHeight*prePos, screenWidth, panelHeight), "DISQUALIFIED!!");
			timeLabelStyle.font = m_mediumText;
			GUI.Label(new Rect(0, panelY-panelHeight*0.5f+panelHeight*postPos, screenWidth, panelHeight), "Avoid the Red Blocks!");
		}else if(m_gameMonitorScript.isOutOfBounds()){
			GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			timeLabelStyle.font = m_bigText;
			GUI.Label(new Rect(0, panelY-panelHeight*0.5f+panelHeight*prePos, screenWidth, panelHeight), "OUT OF BOUNDS!!");
			timeLabelStyle.font = m_mediumText;
			GUI.Label(new Rect(0, panelY-panelHeight*0.5f+panelHeight*postPos, screenWidth, panelHeight), "Stay in the Level!");
		}else{
			string timeString = dalberenUtility.timeToString(m_levelTime);
			string bestString = null;
			if(SuperCore.instance().getLastWasBest()){
				bestString = "New Fastest Time!!";
			}else{
				bestString = "Best: " + dalberenUtility.timeToString(m_bestTime);
			}
			string collisionsInfoString = null;
			string collisionsMainString = null;
			// The count is clamped to 0–99 for display, and the info line shows one second of
			// penalty per collision. For example, 3 collisions reads "3 Collisions" and "3s
			// penalty".
			if(m_gameMonitorScript.getCollisionCount() == 0){
				collisionsMainString = "Zero Collisions!";
				collisionsInfoString = "Perfect!";
			}else{
				int c = m_gameMonitorScript.getCollisionCount();
				c = Mathf.Clamp(c, 0, 99);
				collisionsMainString = string.Format("{0} Collisions", c);
				collisionsInfoString = string.Format("{0}s penalty", c);
			}
			
			// The sign says whether the target was beaten (positive) or missed (negative). The
			// absolute value is formatted by hundredthsToString.
			int targetDiff = dalberenUtility.CompareDisplayTimes(m_targetTime, m_levelTime);
			int targetDiffAbs = targetDiff;
			if(targetDiff < 0){
				targetDiffAbs = -targetDiff;
			}
			string targetDiffAbsString = dalberenUtility.hundredthsToString(targetDiffAbs);
			string targetDiffMainString = "";
			string targetDiffExtraString = "";
			
			if(targetDiff < 0){
				targetDiffMainString = "Missed by " + targetDiffAbsString;
			}else if(targetDiff > 0){
				targetDiffMainString = "Beat by " + targetDiffAbsString;
			}else{
				targetDiffMainString = "Target Matched Exactly!";
			}
			
			// Collisions replace the target line with a disqualified message. Otherwise the extra
			// line is decided in order: the last-run fast flag, then the thresholds. For example,
			// -8 shows "So close!", -30 shows "Nearly!" and -80 shows "Too slow!". A zero or
			// positive difference without the fast flag also meets -10 and shows "So close!".
			if(m_gameMonitorScript.getCollisionCount() > 0){
				targetDiffMainString = "Disqualified!";
				targetDiffExtraString = "Avoid collisions!";
			}else if(SuperCore.instance().getLastWasFast()){
				targetDiffExtraString = "You're fast!!";
			}else if(targetDiff >= -10){
				targetDiffExtraString = "So close!";
			}else if(targetDiff >= -50){
				targetDiffExtraString = "Nearly!";
			}else{
				targetDiffExtraString = "Too slow!";
			}
			
			for(int i = 0; i < (int)ResultType.NumberOfResultTypes; i++){
				bool displayedSection = false;
				float transitionPos = 0.0f;
				float transitionAlpha = 0.0f;
				switch(m_resultSections[i].m_state){
					case ResultsSection.ResultSectionState.Active:
						displayedSection = true;
						transitionPos = 0;
						transitionAlpha = 1;
						break;
					case ResultsSection.ResultSectionState.TransitionIn:
						displayedSection = true;
						// A section sliding in starts one screen width to the left and arrives at
						// 0 as progress reaches 1. For example, at progress 0.5 it is half a
						// screen to the left.
						transitionPos = -(float)ScreenHandler.getScreenWidth() * (1.0f - m_resultSections[i].m_stateProgress);
						transitionAlpha = m_resultSections[i].m_stateProgress;
						break;
					case ResultsSection.ResultSectionState.TransitionOut:
						displayedSection = true;
						transitionPos = ScreenHandler.getScreenWidth() * m_resultSections[i].m_stateProgress;
						transitionAlpha = 1.0f - m_resultSections[i].m_stateProgress;
						break;
				}
				// The section's own fade is multiplied by the screen's fade-in, so sections can't
				// show before the panel has appeared.
				transitionAlpha *= alpha;
				if(displayedSection){
					GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
					switch(i){
						case (int)ResultType.TimeVsBest:
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionTop, screenWidth, panelHeight), "TIME");
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionMid, screenWidth, panelHeight), timeString);
							timeLabelStyle.font = m_mediumText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*defaultMid, screenWidth, panelHeight), bestString);
							break;
						case (int)ResultType.Collisions:
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionTop, screenWidth, panelHeight), "PENALTIES");
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionMid, screenWidth, panelHeight), collisionsMainString);
							timeLabelStyle.font = m_mediumText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*defaultMid, screenWidth, panelHeight), collisionsInfoString);
							break;
						case (int)ResultType.TimeVsTarget:
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionTop, screenWidth, panelHeight), "TARGET TIME");
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionMid, screenWidth, panelHeight), targetDiffMainString);
							
							
							timeLabelStyle.font = m_mediumText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*defaultMid, screenWidth, panelHeight), targetDiffExtraString);
							break;
						case (int)ResultType.Stars:
							GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							timeLabelStyle.font = m_bigText;
							GUI.Label(new Rect(transitionPos, panelY-panelHeight*0.5f+panelHeight*transitionTop, screenWidth, panelHeight), "STARS");
							
							
							bool complete = m_starComplete;
							GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							Texture completeStarTex = null;
							if(complete){
								completeStarTex = m_starTexture;
							}else{
								completeStarTex = m_starMissingTexture;
							}
							// At full scale the three stars sit in a row centred on the screen,
							// each starWidth wide, with starGap between them. For example, with a
							// centre of 500, width 100 and gap 10, they cover 340–440, 450–550 and
							// 560–660. A scale below 1 shifts the star's position according to its
							// pop-in value.
							float xo1 = ScreenHandler.getScreenWidth() * 0.5f - starWidth*1.5f - starGap + starWidth*(1.0f-m_completeScale)*0.5f;
							float yo1 = panelY + panelHeight * rowY - starHeight*m_completeScale*0.5f;
							Rect r1 = new Rect(xo1+transitionPos, yo1, starWidth, starHeight);
							GUI.DrawTexture(r1, completeStarTex, ScaleMode.StretchToFill, true);
							
							if(complete){
								GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							}else{
								// The badge for a star not yet earned is drawn at 40% of the
								// section's alpha.
								GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha*0.4f);
							}
							Texture completeBadgeTex = ResultsMenuSystem.Instance.g_activeCompleteTexture;
							float width1b = completeBadgeTex.width*m_scale;
							float height1b = completeBadgeTex.height*m_scale;
							// Each badge is centred under its star, 16 scaled pixels below the
							// star row.
							float xo1b = ScreenHandler.getScreenWidth() * 0.5f - starWidth*1.0f - starGap - width1b*0.5f;
							float yo1b = panelY + panelHeight * rowY + starHeight*0.5f + 16*m_scale;
							Rect r1b = new Rect(xo1b+transitionPos, yo1b, width1b, height1b);
							GUI.DrawTexture(r1b, completeBadgeTex, ScaleMode.StretchToFill, true);
							
							bool perfect = m_starPerfect;
							GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							Texture perfectStarTex = null;
							if(perfect){
								perfectStarTex = m_starTexture;
							}else{
								perfectStarTex = m_starMissingTexture;
							}
							float xo2 = ScreenHandler.getScreenWidth() * 0.5f - starWidth*m_perfectScale*0.5f;
							float yo2 = panelY + panelHeight * rowY - starHeight*m_perfectScale*0.5f;
							Rect r2 = new Rect(xo2+transitionPos, yo2, starWidth, starHeight);
							GUI.DrawTexture(r2, perfectStarTex, ScaleMode.StretchToFill, true);
							
							if(perfect){
								GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							}else{
								GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha*0.4f);
							}
							Texture perfectBadgeTex = ResultsMenuSystem.Instance.g_activePerfectTexture;
							float width2b = perfectBadgeTex.width*m_scale;
							float height2b = perfectBadgeTex.height*m_scale;
							float xo2b = ScreenHandler.getScreenWidth() * 0.5f - width2b*0.5f;
							float yo2b = panelY + panelHeight * rowY + starHeight*0.5f + 16*m_scale;
							Rect r2b = new Rect(xo2b+transitionPos, yo2b, width2b, height2b);
							GUI.DrawTexture(r2b, perfectBadgeTex, ScaleMode.StretchToFill, true);
							
							bool fast = m_starFast;
							GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							Texture fastStarTex = null;
							if(fast){
								fastStarTex = m_starTexture;
							}else{
								fastStarTex = m_starMissingTexture;
							}
							float xo3 = ScreenHandler.getScreenWidth() * 0.5f + starWidth + starGap - starWidth*m_fastScale*0.5f;
							float yo3 = panelY + panelHeight * rowY - starHeight*m_fastScale*0.5f;
							Rect r3 = new Rect(xo3+transitionPos, yo3, starWidth, starHeight);
							GUI.DrawTexture(r3, fastStarTex, ScaleMode.StretchToFill, true);
							if(fast){
								GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
							}else{
								GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha*0.4f);
							}
							Texture fastBadgeTex = ResultsMenuSystem.Instance.g_activeFastTexture;
							float width3b = fastBadgeTex.width*m_scale;
							float height3b = fastBadgeTex.height*m_scale;
							
							float xo3b = ScreenHandler.getScreenWidth() * 0.5f + starWidth + starGap - width3b*0.5f;
							float yo3b = panelY + panelHeight * rowY + starHeight*0.5f + 16*m_scale;
							Rect r3b = new Rect(xo3b+transitionPos, yo3b, width3b, height3b);
							GUI.DrawTexture(r3b, fastBadgeTex, ScaleMode.StretchToFill, true);
							
							break;
					}
				}
			}
		}
		// Resets the tint so the buttons draw at full opacity no matter what section or fade was
		// last applied.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		foreach(dalberenButton button in m_buttons){
			if(button != null){
				button.OnGUI();
			}
		}
		
		
		// Drawn after everything else so the info bar sits on top.
		DrawInfoBar();
	}
	private void DrawInfoBar(){
		// Fades in over 0.6 s from Enter. Over the same time the bar slides down from 10% of the
		// screen height above its place to rest at the top.
		float tweenAlpha = m_infoBarTimer/0.6f;
		tweenAlpha = Mathf.Clamp(tweenAlpha, 0.0f, 1.0f);
		float transitionAlpha = tweenAlpha;
		float offscreenTransition = (1.0f-tweenAlpha)*ScreenHandler.getScreenHeight() * -0.1f;
		
		float barHeight = ScreenHandler.getScreenHeight() * 0.06f;
		GUI.color = new Color(0.0f, 0.0f, 0.0f, tweenAlpha*0.3f);
		GUI.DrawTexture(new Rect(0, 0+offscreenTransition, Screen.width, barHeight), ResultsMenuSystem.Instance.g_blankTexture,  ScaleMode.StretchToFill, true, 0);
		GUIStyle nameLabelStyle = GUI.skin.GetStyle("Label");
		
		
		nameLabelStyle.alignment = TextAnchor.UpperLeft;
		nameLabelStyle.font = m_bigText;
		float screenWidth = ScreenHandler.getScreenWidth() * 1.0f;
		float y1 = 0f*m_scale;
		
		string timeString = dalberenUtility.timeToString(m_levelTime);
		
		// Builds "<world name> <level number>  /  <level name>  /  ", then adds either the failure
		// reason or the formatted run time.
		string infoString = m_difficultyName + " " + m_levelIndex + "  /  " + m_levelName + "  /  ";
		
		if(m_gameMonitorScript.isDead()){
			infoString += "Disqualified";
		}else if(m_gameMonitorScript.isOutOfBounds()){
			infoString += "Out Of Bounds";
		}else{
			infoString += timeString;
		}
		
		
		
		float position = y1;
		
		nameLabelStyle.font = m_smallText;
		
		nameLabelStyle.font = m_smallText;
		
		
		position = 0.0f;
		// Switches the shared Label style to left-middle, so the text is vertically centred in the
		// bar and starts a third of the bar height in from the left.
		nameLabelStyle.alignment = TextAnchor.MiddleLeft;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, tweenAlpha);
		GUI.Label(new Rect(barHeight*0.33f, position+offscreenTransition, screenWidth, barHeight), infoString);
		
		// A small version of the three-star row. The stars are placed right to left from the
		// screen's right edge, with a scaled margin and a gap of a tenth of a star between them,
		// and are centred vertically in the bar.
		float starSize = m_scale * 0.08f;
		float starEdgeMargin = m_scale * 10.0f;
		
		float starWidth = m_starTexture.width * starSize;
		float starGap = starWidth * 0.1f;
		float starHeight = m_starTexture.height * starSize;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
		nameLabelStyle.font = m_bigText;
		bool complete = m_starComplete;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
		Texture completeStarTex = null;
		if(complete){
			completeStarTex = m_starTexture;
		}else{
			completeStarTex = m_starMissingTexture;
		}
		// The leftmost of the three: the margin, three star widths and two gaps in from the right
		// edge.
		float xo1 = ScreenHandler.getScreenWidth() - starEdgeMargin - starWidth - starGap - starWidth - starGap - starWidth;
		float yo1 = barHeight*0.5f - starHeight*0.5f;
		Rect r1 = new Rect(xo1, yo1+offscreenTransition, starWidth, starHeight);
		GUI.DrawTexture(r1, completeStarTex, ScaleMode.StretchToFill, true);
		
		
		
		bool perfect = m_starPerfect;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
		Texture perfectStarTex = null;
		if(perfect){
			perfectStarTex = m_starTexture;
		}else{
			perfectStarTex = m_starMissingTexture;
		}
		float xo2 = ScreenHandler.getScreenWidth() - starEdgeMargin - starWidth - starGap - starWidth;
		float yo2 = barHeight*0.5f - starHeight*0.5f;
		Rect r2 = new Rect(xo2, yo2+offscreenTransition, starWidth, starHeight);
		GUI.DrawTexture(r2, perfectStarTex, ScaleMode.StretchToFill, true);
		
		bool fast = m_starFast;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, transitionAlpha);
		Texture fastStarTex = null;
		if(fast){
			fastStarTex = m_starTexture;
		}else{
			fastStarTex = m_starMissingTexture;
		}
		float xo3 = ScreenHandler.getScreenWidth() - starEdgeMargin - starWidth;
		float yo3 = barHeight*0.5f - starHeight*0.5f;
		Rect r3 = new Rect(xo3, yo3+offscreenTransition, starWidth, starHeight);
		GUI.DrawTexture(r3, fastStarTex, ScaleMode.StretchToFill, true);
		
	}
}
