/*
 * Runs the chopper choosing screen: Initialise builds fonts, buttons and prefab references once,
 * Enter restores the saved world, level and chopper, and Update spawns a showcase model whenever
 * the chosen chopper differs from the one on screen. Keys, the stick and on-screen buttons step
 * the choice round a wrapping list and save it to SuperCore, start the chosen level, or go back.
 * Leaving takes two phases. Update first asks every button to exit and goes inactive, then keeps
 * returning this menu until the first button reports inactive, and only then returns the stored
 * next menu. Draw and DrawLockedMessage show titles, the loaded model's name and description, and
 * a fading locked notice.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChopperSelectMenu : BaseMenu
{
	Texture m_unpressedNextTexture;
	Texture m_unpressedPreviousTexture;
	Texture m_unpressedPlayTexture;
	Texture m_unpressedBackTexture;
	Texture m_dropShadow512x128;
	Texture m_dropShadow256x128;
	Texture m_blankTexture;

	dalberenButton m_previousChopperButton = null;
	dalberenButton m_nextChopperButton = null;
	dalberenButton m_playButton = null;
	dalberenButton m_backButton = null;

	List<dalberenButton> m_buttons;
	bool m_active = false;
	BaseMenu m_returnMenu = null;

	SuperCore m_superCore = null;

	Font m_bigText;
	Font m_mediumText;
	Font m_smallText;
	/// <summary>
	/// Chosen world, chosen level and that level's position within the world, refreshed in Enter.
	/// </summary>
	int m_world;
	int m_level = -1;
	int m_levelIndex;

	/// <summary>
	/// m_chopper is the selection and m_loadedChopper is the type whose model is on screen; -1 in
	/// m_loadedChopper forces a spawn on the next Update.
	/// </summary>
	int m_chopper = 0;
	int m_loadedChopper = -1;
	GameObject m_spawnPoint = null;
	UnityEngine.Object m_beginnerChopper = null;
	UnityEngine.Object m_doubleRotorChopper = null;
	UnityEngine.Object m_proChopper = null;
	UnityEngine.Object m_superProChopper = null;
	UnityEngine.Object m_ufoChopper = null;
	UnityEngine.Object m_attackChopper = null;
	GameObject m_heli = null;
	/// <summary>
	/// False when the loaded model's chopper is locked; it hides the play button and switches Draw
	/// to the locked text.
	/// </summary>
	bool m_unlocked = false;
	float m_scale = 1.0f;
	/// <summary>
	/// Seconds since the current model spawned; DrawLockedMessage fades in from it.
	/// </summary>
	float m_chopperTimer = 0.0f;

	/// <summary>
	/// Left-Right axis value from the previous frame, used to turn the analogue stick into one step
	/// per push.
	/// </summary>
	float m_lastLeftRight = 1.0f;

	ChopperSelectMovementScript m_chopperSelectMovementScript = null;

	/// <summary>
	/// Must run before Enter, which uses the buttons and the movement script set up here. Fonts are
	/// picked by screen type, and textures come from the MainMenuSystem instance.
	/// </summary>
	public override void Initialise()
	{
		ScreenHandler.poke();
		m_scale = ScreenHandler.getScale();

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

		m_unpressedNextTexture = MainMenuSystem.Instance.g_unpressedNextTexture;
		m_unpressedPreviousTexture = MainMenuSystem.Instance.g_unpressedPreviousTexture;
		m_unpressedPlayTexture = MainMenuSystem.Instance.g_unpressedPlayTexture;
		m_unpressedBackTexture = MainMenuSystem.Instance.g_unpressedBackTexture;
		m_dropShadow512x128 = MainMenuSystem.Instance.g_dropShadow512x128;
		m_dropShadow256x128 = MainMenuSystem.Instance.g_dropShadow256x128;
		m_blankTexture = MainMenuSystem.Instance.g_blankTexture;

		m_buttons = new List<dalberenButton>();

		// Pixel sizes scale with the screen; at scale 2 the margin is 128, the drop shadow
		// distance 32 and the pressed offset 16.
		float scale = ScreenHandler.getScale();
		int margin = (int)(64.0f * scale);
		int dropShadowDistance = (int)(16.0f * scale);
		int pressedOffset = (int)(8.0f * scale);
		float dropShadowAlpha = 0.3f;

		// The next texture's height sets the vertical placement of both bottom buttons.
		int buttonHeight = (int)(m_unpressedNextTexture.height * scale);

		// Previous and next sit at 15% and 85% of the width, a quarter of the way down, level with
		// the chopper name drawn in Draw.
		m_previousChopperButton = new dalberenButton(m_unpressedPreviousTexture, m_dropShadow256x128, Screen.width * 15 / 100, Screen.height * 25 / 100, dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_previousChopperButton);
		m_previousChopperButton.m_hitScaleX = 1.1f;
		m_previousChopperButton.m_hitScaleY = 2.0f;

		m_nextChopperButton = new dalberenButton(m_unpressedNextTexture, m_dropShadow256x128, Screen.width * 85 / 100, Screen.height * 25 / 100, dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_nextChopperButton);
		m_nextChopperButton.m_hitScaleX = 1.1f;
		m_nextChopperButton.m_hitScaleY = 2.0f;

		// Play and back sit at three quarters and one quarter of the width; with texture height
		// 128, scale 1 and a 720-pixel screen, y is 720 - (64 + 64) = 592.
		m_playButton = new dalberenButton(m_unpressedPlayTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() * 3 / 4, Screen.height - (buttonHeight / 2 + margin), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_playButton);
		m_playButton.m_scale = scale;
		m_playButton.m_hitScaleX = 1.1f;
		m_playButton.m_hitScaleY = 2.0f;

		m_backButton = new dalberenButton(m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth() * 1 / 4, Screen.height - (buttonHeight / 2 + margin), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add(m_backButton);
		m_backButton.m_scale = scale;
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 2.0f;

		m_previousChopperButton.m_scale = scale;
		m_nextChopperButton.m_scale = scale;
		m_previousChopperButton.m_multiPress = true;
		m_nextChopperButton.m_multiPress = true;

		// Every showcase model is placed at this tagged object's position and rotation.
		m_spawnPoint = GameObject.FindGameObjectWithTag("Spawn");
		m_beginnerChopper = Resources.Load("HeliBeginnerPrefab");
		m_proChopper = Resources.Load("HeliProPrefab");
		m_doubleRotorChopper = Resources.Load("HeliChinookBeginnerPrefab");
		m_superProChopper = Resources.Load("HeliSuperProPrefab");
		m_ufoChopper = Resources.Load("HeliUfoPrefab");
		m_attackChopper = Resources.Load("HeliAttackPrefab");
		m_heli = null;
		m_unlocked = false;

		// The scene must contain an object of this name carrying a ChopperSelectMovementScript, or
		// GetComponent is called on null.
		m_chopperSelectMovementScript = GameObject.Find("ChopperMovementObject").GetComponent<ChopperSelectMovementScript>();
	}

	/// <summary>
	/// Falls back to the Easy world when none is chosen, and to the world's first level when the
	/// chosen level isn't in that world, writing each fallback back to SuperCore.
	/// </summary>
	public override void Enter()
	{
		base.Enter();

		m_superCore = SuperCore.instance();
		m_world = m_superCore.getChosenWorld();
		if (m_world == -1)
		{
			m_world = (int)LevelHandler.World.Easy;
			m_superCore.setChosenWorld(m_world);
		}
		m_level = m_superCore.getChosenLevel();
		m_levelIndex = LevelHandler.worldGetLevelIndex(m_world, m_level);
		if (m_levelIndex == -1)
		{
			m_levelIndex = 0;
			m_level = LevelHandler.worldGetLevel(m_world, m_levelIndex);
			m_superCore.setChosenLevel(m_level);
		}
		m_chopper = m_superCore.getChosenChopper();
		// Clearing the loaded type makes the next Update spawn a fresh model, since Exit destroyed
		// the last one.
		m_loadedChopper = -1;
		m_heli = null;

		m_chopperSelectMovementScript.reset();

		foreach (dalberenButton button in m_buttons)
		{
			if (button != null)
			{
				button.Start();
			}
		}
		m_returnMenu = null;
		m_active = true;

		m_chopperTimer = 0.0f;

		// Treating the stick as already pushed means a stick still held on entry doesn't step the
		// chopper until it returns within 0.5 of centre.
		m_lastLeftRight = 1;

		RotorRotate.powered = false;
	}

	/// <summary>
	/// Destroys the showcase model so it doesn't stay in the scene once the menu is left.
	/// </summary>
	public override void Exit()
	{
		if (null != m_heli)
		{
			GameObject.Destroy(m_heli);
			m_heli = null;
		}
	}

	/// <summary>
	/// Returns this menu while active or while its buttons are still leaving, and the stored next
	/// menu once they have gone.
	/// </summary>
	public override BaseMenu Update(float timeDelta)
	{
		base.Update(timeDelta);

		BaseMenu returnMenu = this;
		if (m_active)
		{
			bool proceed = false;

			// True on the first frame after Enter and on any frame after the selection changes;
			// other frames only advance the timer.
			if (m_loadedChopper != m_chopper)
			{
				// delete the old chopper, e.g. if the player changed the chopper.
				if (null != m_heli)
				{
					GameObject.Destroy(m_heli);
					m_heli = null;
				}

				// spawn the new chopper
				Object chopperPrefab = null;
				// Beginner, DualRotor and Pro leave this true; only SuperPro, UFO and Attack ask
				// SuperCore whether they are unlocked.
				m_unlocked = true;
				if (m_chopper == (int)ChopperHandler.ChopperType.Beginner)
				{
					chopperPrefab = m_beginnerChopper;
				}
				else if (m_chopper == (int)ChopperHandler.ChopperType.DualRotor)
				{
					chopperPrefab = m_doubleRotorChopper;
				}
				else if (m_chopper == (int)ChopperHandler.ChopperType.Pro)
				{
					chopperPrefab = m_proChopper;
				}
				else if (m_chopper == (int)ChopperHandler.ChopperType.SuperPro)
				{
					chopperPrefab = m_superProChopper;
					if (false == SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.SuperPro))
						m_unlocked = false;
				}
				else if (m_chopper == (int)ChopperHandler.ChopperType.UFO)
				{
					chopperPrefab = m_ufoChopper;
					if (false == SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.UFO))
						m_unlocked = false;
				}
				else if (m_chopper == (int)ChopperHandler.ChopperType.Attack)
				{
					chopperPrefab = m_attackChopper;
					if (false == SuperCore.instance().isChopperUnlocked(ChopperHandler.ChopperType.Attack))
						m_unlocked = false;
				}
				// m_chopper must be one of the six handled types here, or chopperPrefab is still
				// null when it is instantiated.
				m_heli = (GameObject)GameObject.Instantiate(chopperPrefab, m_spawnPoint.transform.position, m_spawnPoint.transform.rotation);

				// Reset the colours for the sun and the fog etc for the chopper select screen to match the default level colour schemes.
				LevelColourScript.SetMaterials(LevelColourScript.SkyType.Default);

				// The controller is disabled and gravity turned off so the model neither responds
				// to flight input nor falls; the movement script animates it instead.
				HeliController heli = m_heli.GetComponent("HeliController") as HeliController;
				heli.enabled = false;

				m_heli.rigidbody.useGravity = false;

				// Locked models hide the play button and are greyed out: rotor materials keep
				// their look, canopies get a dark translucent tint, and any other renderer takes
				// the shared locked material. Reading renderer.material gives that renderer its
				// own material instance, so the tint leaves the prefab's asset alone.
				if (false == m_unlocked)
				{
					m_playButton.Kill();

					Renderer[] renderers = m_heli.GetComponentsInChildren<Renderer>();
					foreach (Renderer renderer in renderers)
					{
						if (false == renderer.material.name.Contains("RotorMaterial"))
						{
							if (renderer.material.name.Contains("Canopy"))
							{
								renderer.material.color = new Color(0.3f, 0.3f, 0.3f, 0.8f);
							}
							else
							{
								renderer.material = MainMenuSystem.Instance.g_lockedChopperMaterial;
							}
						}
					}
				} // end of if (false == m_unlocked)
				else
				{
					m_playButton.Spawn();
				}

				// Reset comes before setChopper so the motion timer restarts and the new model's
				// spawn pose becomes its base pose.
				m_chopperSelectMovementScript.reset();
				m_chopperSelectMovementScript.setChopper(m_heli);

				// Recording the loaded type stops respawning until the selection changes again;
				// the timer restart begins the locked fade from zero.
				m_loadedChopper = m_chopper;
				m_chopperTimer = 0.0f;
			}
			else
			{
				m_chopperTimer += Time.deltaTime;
			}

			bool handled = false;
			bool back = false;
			bool select = false;

			float leftRight = Input.GetAxis("Left-Right");

			bool prev = false;
			bool next = false;
			// A step fires only when last frame's axis was within ±0.5 and this frame's passes
			// 0.5; for example 0.2 then 0.8 gives next, and a following 0.9 gives nothing until
			// the stick comes back near centre.
			if (Mathf.Abs(m_lastLeftRight) <= 0.5f)
			{
				if (leftRight > 0.5f)
					next = true;
				else if (leftRight < -0.5f)
					prev = true;
			}

			m_lastLeftRight = leftRight;
			// Any of these keys, or the Proceed button, counts as select on the frame it goes
			// down.
			select |= Input.GetKeyDown(KeyCode.A);
			select |= Input.GetKeyDown(KeyCode.Z);
			select |= Input.GetKeyDown(KeyCode.X);
			select |= Input.GetKeyDown(KeyCode.C);
			select |= Input.GetKeyDown(KeyCode.V);
			select |= Input.GetKeyDown(KeyCode.B);
			select |= Input.GetKeyDown(KeyCode.N);
			select |= Input.GetKeyDown(KeyCode.M);
			select |= Input.GetKeyDown(KeyCode.Space);
			select |= Input.GetKeyDown(KeyCode.Return);
			select |= Input.GetKeyDown(KeyCode.D);

			select |= Input.GetButtonDown("Proceed");
			back |= Input.GetButtonDown("Back");

			back |= Input.GetKeyDown(KeyCode.Escape);
			back |= Input.GetKeyDown(KeyCode.Backspace);

			prev |= Input.GetKeyDown(KeyCode.LeftArrow);
			next |= Input.GetKeyDown(KeyCode.RightArrow);

			// Order of priority is select, back, previous, next, and only one acts per frame;
			// select on a locked chopper is ignored and the checks below still run.
			if ((select) && m_superCore.isChopperUnlocked((ChopperHandler.ChopperType)m_chopper))
			{
				// Play asks SuperCore for preview mode, then loads the chosen level's scene.
				m_superCore.requestPreviewMode();
				Application.LoadLevel(LevelHandler.getLevelSceneName(m_level));
				proceed = true;
				handled = true;
			}
			else if (back)
			{
				returnMenu = MainMenuSystem.Instance.getLevelSelectMenu();

				proceed = true;
				handled = true;
			}
			else if (prev)
			{
				// Steps wrap round: from 0, previous goes to NumberOfChopperTypes - 1, and past
				// the last type next returns to Beginner; the clamp then bounds the result before
				// the choice is saved to SuperCore.
				m_chopper--;
				if (m_chopper < 0)
				{
					m_chopper = (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1;
				}

				if (m_chopper > (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1)
				{
					m_chopper = (int)ChopperHandler.ChopperType.Beginner;
				}

				m_chopper = Mathf.Clamp(m_chopper, (int)ChopperHandler.ChopperType.Beginner, (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1);
				m_superCore.setChosenChopper(m_chopper);
				handled = true;
			}
			else if (next)
			{
				// Same wrap and save as previous, stepping the other way.
				m_chopper++;
				if (m_chopper < 0)
				{
					m_chopper = (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1;
				}

				if (m_chopper > (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1)
				{
					m_chopper = (int)ChopperHandler.ChopperType.Beginner;
				}

				m_chopper = Mathf.Clamp(m_chopper, (int)ChopperHandler.ChopperType.Beginner, (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1);
				m_superCore.setChosenChopper(m_chopper);
				handled = true;
			}

			// On-screen buttons are polled only when no key or stick input acted this frame; the
			// first button whose Update reports a press is handled and the loop stops.
			if (false == handled)
			{
				foreach (dalberenButton button in m_buttons)
				{
					if (button != null)
					{
						if (button.Update(timeDelta))
						{
							if (button == m_nextChopperButton)
							{
								m_chopper++;
							}

							if (button == m_previousChopperButton)
							{
								m_chopper--;
							}

							// The wrap and save run for whichever button was pressed, including
							// play and back, which leave the index unchanged.
							if (m_chopper < 0)
							{
								m_chopper = (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1;
							}

							if (m_chopper > (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1)
							{
								m_chopper = (int)ChopperHandler.ChopperType.Beginner;
							}

							m_chopper = Mathf.Clamp(m_chopper, (int)ChopperHandler.ChopperType.Beginner, (int)ChopperHandler.ChopperType.NumberOfChopperTypes - 1);
							m_superCore.setChosenChopper(m_chopper);

							// As with the keys, play does nothing while the selected chopper is
							// locked.
							if (button == m_playButton && m_superCore.isChopperUnlocked((ChopperHandler.ChopperType)m_chopper))
							{
								m_superCore.requestPreviewMode();
								Application.LoadLevel(LevelHandler.getLevelSceneName(m_level));
								proceed = true;
							}

							if (button == m_backButton)
							{
								proceed = true;
								returnMenu = MainMenuSystem.Instance.getLevelSelectMenu();
							}

							break;
						}
					}
				}
			}

			if (proceed)
			{
				// Start other buttons (nicely) moving off the screen
				foreach (dalberenButton button in m_buttons)
				{
					if (button != null)
					{
						button.RequestExit();
					}
				}
				// The target is stored and this menu is returned until the exit animation ends; on
				// the play path returnMenu is still this, so m_returnMenu is this menu.
				m_returnMenu = returnMenu;
				returnMenu = this;
				m_active = false;
			}
		}
		else
		{
			foreach (dalberenButton button in m_buttons)
			{
				if (button != null)
				{
					button.Update(timeDelta);
				}
			}

			// Only the first button in the list, the previous-chopper button, decides when the
			// exit has finished.
			if (m_buttons[0].isInactive())
			{
				returnMenu = m_returnMenu;
			}
		}

		return returnMenu;
	}

	/// <summary>
	/// Every element uses the menu's base alpha. labelStyle is the skin's shared Label style, so
	/// each section sets font and alignment before drawing.
	/// </summary>
	public override void Draw()
	{
		GUI.color = new Color(1, 1, 1, m_baseAlpha);

		float menuWidth = Screen.width * 1.0f;
		float menuHeight = Screen.height * 0.2f;

		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;

		float topDarkPaneHeight = ScreenHandler.getScreenHeight() * 0.12f;
		GUI.color = new Color(1, 1, 1, m_baseAlpha * 0.3f);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, topDarkPaneHeight), m_blankTexture, ScaleMode.StretchToFill, true);

		GUI.color = new Color(1, 1, 1, m_baseAlpha);

		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(topDarkPaneHeight * 0.25f, 0, ScreenHandler.getScreenWidth(), topDarkPaneHeight),
			"CHOOSE CHOPPER");

		// The count starts at 1 and follows the selection, so index 2 reads "3 of" the number of
		// chopper types.
		string numberInRange = string.Format("{0} of {1}", (m_chopper + 1), (int)ChopperHandler.ChopperType.NumberOfChopperTypes);
		GUI.color = new Color(1, 1, 1, m_baseAlpha * 0.6f);
		labelStyle.font = m_smallText;
		labelStyle.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.025f,
			ScreenHandler.getScreenHeight() * 0.12f,
			menuWidth, menuHeight), numberInRange);

		labelStyle.alignment = TextAnchor.MiddleCenter;

		string chopperNameString = string.Empty;
		string chopperDescriptionString = string.Empty;

		// Name and description follow the loaded model, not the selection, so the text matches the
		// model on screen; an unmatched value leaves both empty.
		switch (m_loadedChopper)
		{
			case (int)ChopperHandler.ChopperType.Beginner:
				chopperNameString = "Rookie 1000";
				chopperDescriptionString = "For beginners. This Chopper can't beat Normal Difficulty Target Times.";
				break;
			case (int)ChopperHandler.ChopperType.DualRotor:
				chopperNameString = "Twin Spinner";
				chopperDescriptionString = "Heavy Duty! Twice the fun!!";
				break;
			case (int)ChopperHandler.ChopperType.Pro:
				chopperNameString = "Red Squirrel";
				chopperDescriptionString = "You can beat all the Target Times in this Chopper.";
				break;
			case (int)ChopperHandler.ChopperType.SuperPro:
				chopperNameString = "Super Stunt";
				chopperDescriptionString = "Only serious pilots can control this Chopper.";
				break;
			case (int)ChopperHandler.ChopperType.UFO:
				chopperNameString = "UFO";
				chopperDescriptionString = "Gary.. is that you..!?";
				break;
			case (int)ChopperHandler.ChopperType.Attack:
				chopperNameString = "The Wolf";
				chopperDescriptionString = "What's your vector Victor, Over..";
				break;
		}

		// Locked models show only the word Locked here; DrawLockedMessage adds the details.
		if (false == m_unlocked)
		{
			chopperDescriptionString = string.Empty;
			chopperNameString = "Locked";
		}

		labelStyle.font = m_bigText;
		GUI.color = new Color(1, 1, 1, m_baseAlpha);
		GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.5f - menuWidth * 0.5f,
			ScreenHandler.getScreenHeight() * 0.25f - 0.5f * menuHeight,
			menuWidth, menuHeight),
			chopperNameString);

		labelStyle.font = m_mediumText;
		// The description box is narrowed to 80% of the width and centred three quarters of the
		// way down.
		menuWidth = ScreenHandler.getScreenWidth() * 0.8f;
		GUI.color = new Color(1, 1, 1, m_baseAlpha * 0.6f);
		GUI.Label(new Rect(ScreenHandler.getScreenWidth() * 0.5f - menuWidth * 0.5f,
			ScreenHandler.getScreenHeight() * 0.75f - 0.5f * menuHeight,
			menuWidth, menuHeight),
			chopperDescriptionString);

		foreach (dalberenButton button in m_buttons)
		{
			if (button != null)
			{
				button.OnGUI();
			}
		}
		GUI.color = new Color(1, 1, 1, 1.0f);

		if (false == m_unlocked)
		{
			DrawLockedMessage();
		}
	}

	/// <summary>
	/// Draws a black pane from 55% to 80% of the screen height and two centred lines. Each line is
	/// drawn as a black copy 2 pixels lower with a white copy on top. Everything fades in over 0.6
	/// s from the spawn, so 0.3 s after spawn the alpha is 0.5.
	/// </summary>
	void DrawLockedMessage()
	{
		if (m_loadedChopper != m_chopper)
			return; // don't draw if the chopper is not yet ready.

		float fadeInTime = 0.6f;
		float fadeInAlpha = m_chopperTimer / fadeInTime;
		fadeInAlpha = Mathf.Clamp(fadeInAlpha, 0.0f, 1.0f);

		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.UpperLeft;
		labelStyle.font = m_bigText;
		float menuWidth = ScreenHandler.getScreenWidth() * 1.0f;
		// Line height is measured with the big font and used for both lines, including the
		// medium-font hint.
		float lineHeight = labelStyle.lineHeight;

		labelStyle.font = m_smallText;

		float pleaseJoinYOffset = 0.05f;

		// Draw the background black pane
		GUI.color = new Color(0, 0, 0, fadeInAlpha * 0.6f);
		GUI.DrawTexture(new Rect(0,
			ScreenHandler.getScreenHeight() * (0.50f + pleaseJoinYOffset),
			Screen.width,
			ScreenHandler.getScreenHeight() * 0.25f),
			m_blankTexture, ScaleMode.StretchToFill, true);

		// Draw the locked message, shadow first
		float x = ScreenHandler.getScreenWidth() * 0.0f;
		float y = ScreenHandler.getScreenHeight() * (0.55f + pleaseJoinYOffset);
		string descriptionString = "Chopper Locked!!";
		string descriptionAddString = string.Empty;
		// Only SuperPro, UFO and Attack have an unlock hint; any other type draws an empty second
		// line.
		switch (m_chopper)
		{
			case (int)ChopperHandler.ChopperType.SuperPro:
				descriptionAddString = "Get All Stars To Unlock";
				break;
			case (int)ChopperHandler.ChopperType.UFO:
				descriptionAddString = "Get All Easy 'Complete Stars' To Unlock";
				break;
			case (int)ChopperHandler.ChopperType.Attack:
				descriptionAddString = "Get All Easy And Normal 'Perfect Stars' To Unlock";
				break;
		}
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;

		GUI.color = new Color(0, 0, 0, fadeInAlpha);
		GUI.Label(new Rect(x, y + 2, menuWidth, lineHeight), descriptionString);
		GUI.color = new Color(1, 1, 1, fadeInAlpha);
		GUI.Label(new Rect(x, y, menuWidth, lineHeight), descriptionString);

		x = ScreenHandler.getScreenWidth() * 0.0f;
		y = ScreenHandler.getScreenHeight() * (0.62f + pleaseJoinYOffset);
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;

		GUI.color = new Color(0, 0, 0, fadeInAlpha);
		GUI.Label(new Rect(x, y + 2, menuWidth, lineHeight), descriptionAddString);
		GUI.color = new Color(1, 1, 1, fadeInAlpha);
		GUI.Label(new Rect(x, y, menuWidth, lineHeight), descriptionAddString);
	}
}
