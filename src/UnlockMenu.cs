/*
 * Presents one unlocked chopper per scene load. Enter picks the first unlock not yet shown and
 * asks the spawner to show it. Update marks that unlock as shown once the player proceeds, then
 * reloads UnlockScene or returns to the title screen. Draw renders the header and the unlock
 * texts, which fade in along a curve. Initialise must run before Enter, and
 * UnlockMenuSystem.Instance must already be set, because its textures and curves are read from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockMenu : BaseMenu
{
	/// <summary>
	/// Only the first three values name an unlock. None is the starting value, and it leaves Draw's
	/// texts empty and sends no notification.
	/// </summary>
	private enum Unlock
	{
		UFO,
		Attack,
		SuperPro,
		NumberOfUnlocks,
		None
	}
	
	private Unlock m_unlock = Unlock.None;
	
	private Texture m_unpressedBackTexture = null;
	private Texture m_dropShadow512x128 = null;
	private Texture m_blankTexture = null;
	
	private dalberenButton m_backButton = null;
	private List<dalberenButton> m_buttons = null;
	
	private bool m_active = false;
	
	/// <summary>
	/// Starts at 1 and is replaced in Initialise with the back texture's height times the screen
	/// scale.
	/// </summary>
	private int m_scaledButtonHeight = 1;
	
	/// <summary>
	/// Enter sets this to null and nothing sets it after that, so when the exit finishes Update
	/// returns null and the menu system leaves this menu.
	/// </summary>
	private BaseMenu m_returnMenu = null;
	
	private Font m_bigText = null;
	private Font m_mediumText = null;
	
	private UnlockHeliSpawnerScript m_unlockScript = null;
	
	public override void Initialise ()
	{
		ScreenHandler.poke ();
		
		if (ScreenHandler.getScreenType () == ScreenHandler.ScreenType.ScreenTypeSmall) {
			m_bigText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
			m_mediumText = (Font)Resources.Load ("Fonts/Asap30/Asap30");
		} else if (ScreenHandler.getScreenType () == ScreenHandler.ScreenType.ScreenTypeLarge) {
			m_bigText = (Font)Resources.Load ("Fonts/Asap80/Asap80");
			m_mediumText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
		} else {
			m_bigText = (Font)Resources.Load ("Fonts/Asap60/Asap60");
			m_mediumText = (Font)Resources.Load ("Fonts/Asap40/Asap40");
		} 
		
		m_unpressedBackTexture = UnlockMenuSystem.Instance.g_unpressedBackTexture;
		m_dropShadow512x128 = UnlockMenuSystem.Instance.g_dropShadow512x128;
		m_blankTexture = UnlockMenuSystem.Instance.g_blankTexture;
		
		// find the spawn point object
		GameObject spawn = GameObject.FindGameObjectWithTag ("Spawn");
		if (spawn != null) {
			m_unlockScript = spawn.GetComponent<UnlockHeliSpawnerScript> ();
		}
		
		m_buttons = new List<dalberenButton> ();
		
		float scale = ScreenHandler.getScale ();
		int padding = (int)(64.0f * scale);
		int dropShadowDistance = (int)(16.0f * scale);
		int pressedOffset = (int)(8.0f * scale);
		float dropShadowAlpha = 0.3f;
		
		// Reads the texture's height, so g_unpressedBackTexture must be assigned on the menu
		// system.
		m_scaledButtonHeight = (int)(m_unpressedBackTexture.height * scale);

		// Centred at three-quarters of the screen width and lifted by half a button plus padding.
		// With scale 1 and a 128-pixel texture, that puts the centre at screen height minus 64
		// minus 64.
		m_backButton = new dalberenButton (m_unpressedBackTexture, m_dropShadow512x128, ScreenHandler.getScreenWidth () * 3 / 4, (ScreenHandler.getScreenHeight () - (m_scaledButtonHeight / 2 + padding)), dropShadowDistance, dropShadowAlpha, pressedOffset);
		m_buttons.Add (m_backButton);
		
		m_backButton.m_scale = scale;
		// The hit area is 10% wider and 50% taller than the drawn button, which gives a larger
		// touch target.
		m_backButton.m_hitScaleX = 1.1f;
		m_backButton.m_hitScaleY = 1.5f;
		
		// The button waits half a second before it appears.
		m_backButton.SetSpawnDelay (0.5f);
	}
	
	public override void Enter ()
	{
		base.Enter ();
		
		foreach (dalberenButton button in m_buttons) {
			if (button != null) {
				button.Start ();
			}
		}
		
		m_returnMenu = null;
		m_active = true;

		// Work out which chopper, if any, is being unlocked/shown
		ChopperHandler.ChopperType type = ChopperHandler.ChopperType.Invalid;
		// Checks UFO, then Attack, then SuperPro. Only the first pending unlock is shown, and the
		// rest wait for later loads of UnlockScene. When none is pending, m_unlock keeps its
		// earlier value and type stays Invalid.
		if (SuperCore.instance().isChopperUnlocked (ChopperHandler.ChopperType.UFO) && !SuperCore.instance().hasChopperUnlockBeenShown (ChopperHandler.ChopperType.UFO)) {
			m_unlock = Unlock.UFO;
			type = ChopperHandler.ChopperType.UFO;
		} else if (SuperCore.instance().isChopperUnlocked (ChopperHandler.ChopperType.Attack) && !SuperCore.instance().hasChopperUnlockBeenShown (ChopperHandler.ChopperType.Attack)) {
			m_unlock = Unlock.Attack;
			type = ChopperHandler.ChopperType.Attack;
		} else if (SuperCore.instance().isChopperUnlocked (ChopperHandler.ChopperType.SuperPro) && !SuperCore.instance().hasChopperUnlockBeenShown (ChopperHandler.ChopperType.SuperPro)) {
			m_unlock = Unlock.SuperPro;
			type = ChopperHandler.ChopperType.SuperPro;
		} 
		
		if (m_unlockScript != null) {
			m_unlockScript.loadChopper (type);
		}
		
		TitleMusicScript.instance.SetVolume (0.0f);
		RotorRotate.powered = false;
	}
	
	public override BaseMenu Update (float timeDelta)
	{
		base.Update (timeDelta);
		BaseMenu nextMenu = this;
		
		// The base-class timer is fed through the curve to slow or speed up game time during the
		// presentation. UnlockMenuSystem measures real time, so the menu's own timing is not
		// affected.
		Time.timeScale = UnlockMenuSystem.Instance.g_timeBendCurve.Evaluate (m_baseTimer);
		
		if (m_active) {
			bool exitReleased = false;
			bool exitPressed = false;
			
			bool leftKeyDown = Input.GetKeyDown (KeyCode.LeftArrow);
			bool proceedKey = Input.GetKeyDown (KeyCode.RightArrow);
			proceedKey |= Input.GetKeyDown (KeyCode.A);
			proceedKey |= Input.GetKeyDown (KeyCode.Z);
			proceedKey |= Input.GetKeyDown (KeyCode.X);
			proceedKey |= Input.GetKeyDown (KeyCode.C);
			proceedKey |= Input.GetKeyDown (KeyCode.V);
			proceedKey |= Input.GetKeyDown (KeyCode.B);
			proceedKey |= Input.GetKeyDown (KeyCode.N);
			proceedKey |= Input.GetKeyDown (KeyCode.M);
			proceedKey |= Input.GetKeyDown (KeyCode.Space);
			proceedKey |= Input.GetKeyDown (KeyCode.Return);
			proceedKey |= Input.GetKeyDown (KeyCode.D);
			proceedKey |= Input.GetButtonDown ("Proceed");
			
			// Left arrow and the proceed keys all do the same thing as the back button.
			if (leftKeyDown || proceedKey) {
				exitReleased = true;
				
				switch (m_unlock) {
				case Unlock.UFO:
					SuperCore.instance().NotifyUnlockChopperPresentation (ChopperHandler.ChopperType.UFO);
					break;
				case Unlock.Attack:
					SuperCore.instance().NotifyUnlockChopperPresentation (ChopperHandler.ChopperType.Attack);
					break;
				case Unlock.SuperPro:
					SuperCore.instance().NotifyUnlockChopperPresentation (ChopperHandler.ChopperType.SuperPro);
					break;
				}
				
				// Once no unlock is left unshown, the return notifications are sent, music is
				// restored and the title screen loads. Otherwise UnlockScene reloads to show the
				// next unlock.
				if (SuperCore.instance().getUnshownUnlockCount () == 0) {
					SuperCore.instance().notifyReturnToOptionsMenu();
					SuperCore.instance().notifyReturnToMainMenu();
					SuperCore.instance().notifyRequireMainMenu();
					TitleMusicScript.instance.SetVolume (1.0f);
					Application.LoadLevel ("TitleScreen");
				} else {
					Application.LoadLevel ("UnlockScene");
				}
				
				exitPressed = true;
			}
			
			// Skipping the buttons after a key exit keeps the notification and scene load from
			// running twice in the same frame.
			if (!exitPressed) {
				foreach (dalberenButton button in m_buttons) {
					if (button != null && button.Update (timeDelta)) {
						if (button == m_backButton) {
							exitReleased = true;
							
							switch (m_unlock) {
							case Unlock.UFO:
								SuperCore.instance().NotifyUnlockChopperPresentation (ChopperHandler.ChopperType.UFO);
								break;
							case Unlock.Attack:
								SuperCore.instance().NotifyUnlockChopperPresentation (ChopperHandler.ChopperType.Attack);
								break;
							case Unlock.SuperPro:
								SuperCore.instance().NotifyUnlockChopperPresentation (ChopperHandler.ChopperType.SuperPro);
								break;
							}
							
							if (SuperCore.instance().getUnshownUnlockCount () == 0) {
								SuperCore.instance().notifyReturnToOptionsMenu();
								SuperCore.instance().notifyReturnToMainMenu();
								SuperCore.instance().notifyRequireMainMenu();
								TitleMusicScript.instance.SetVolume (1.0f);
								Application.LoadLevel ("TitleScreen");
							} else {
								Application.LoadLevel ("UnlockScene");
							}
						}
						
						// Only the first button that reports an update result is handled in a
						// frame.
						break;
					}
				}
			}
			
			// Each button is asked to run its exit, and the menu stops taking input. From the next
			// frame on, the inactive branch below drives the buttons.
			if (exitReleased) {
				foreach (dalberenButton button in m_buttons) {
					if (button != null) {
						button.RequestExit ();
					}
				}
				
				m_active = false;
			}
		} else {
			foreach (dalberenButton button in m_buttons) {
				if (button != null) {
					button.Update (timeDelta);
				}
			}

			// Index 0 is the back button, the first one added in Initialise. Its becoming inactive
			// marks the end of the exit.
			if (m_buttons [0].isInactive ()) {
				nextMenu = m_returnMenu;
			}
		}
		
		return nextMenu;
	}
	
	public override void Draw ()
	{
		GUIStyle labelStyle = GUI.skin.GetStyle ("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.font = m_bigText;
		
		float titleHeight = ScreenHandler.getScreenHeight () * 0.12f;
		
		// The header strip is drawn at 30% of the menu's base alpha.
		GUI.color = new Color (1, 1, 1, m_baseAlpha * 0.3f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, titleHeight), m_blankTexture, ScaleMode.StretchToFill, true, 0.0f);
		GUI.color = new Color (1, 1, 1, m_baseAlpha);
		
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleLeft;
		GUI.Label (new Rect (titleHeight * 0.25f, 0, ScreenHandler.getScreenWidth (), titleHeight), "UNLOCK");
		
		string nameText = string.Empty;
		string titleText = string.Empty;
		string messageText = string.Empty;
		switch (m_unlock) {
		case Unlock.UFO:
			nameText = "UFO Unlocked!";
			titleText = "You Rule!!";
			messageText = "Well.. that's unusual!";
			break;
		case Unlock.Attack:
			nameText = "The Wolf Unlocked!";
			titleText = "You're A Talented Pilot!!";
			messageText = "LOCK ON To Those Target Times!";
			break;
		case Unlock.SuperPro:
			nameText = "Super Stunt Unlocked!";
			titleText = "You BEAT Those Target Times??! AMAZING!!";
			messageText = "Try Beating Your Best Times With This!";
			break;
		}
		
		float alpha = UnlockMenuSystem.Instance.g_appearAlphaCurve.Evaluate (m_baseTimer);
		// The curve's value may leave the 0 to 1 range, so it is clamped before it is used as a
		// colour alpha.
		alpha = Mathf.Clamp (alpha, 0.0f, 1.0f);
		
		GUI.color = new Color (1, 1, 1, alpha);
		labelStyle.font = m_bigText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label (new Rect (0, ScreenHandler.getScreenHeight () * 0.1f, ScreenHandler.getScreenWidth (), ScreenHandler.getScreenHeight () * 0.2f), nameText);
		
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label (new Rect (0, ScreenHandler.getScreenHeight () * 0.66f, ScreenHandler.getScreenWidth (), ScreenHandler.getScreenHeight () * 0.2f), messageText);
		
		labelStyle.font = m_mediumText;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label (new Rect (0, ScreenHandler.getScreenHeight () * 0.18f, ScreenHandler.getScreenWidth (), ScreenHandler.getScreenHeight () * 0.2f), titleText);

		foreach (dalberenButton button in m_buttons) {
			if (button != null) {
				button.OnGUI ();
			}
		}
	}
}
