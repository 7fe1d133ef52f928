/*
 * Spawns the chopper that an unlock shows at the "Spawn"-tagged object and holds it still for
 * display. It stores the new chopper in a static field, so getHeli can return it without an
 * instance. It plays the unlock sting whether or not a chopper was spawned.
 */
using UnityEngine;

public class UnlockHeliSpawnerScript : MonoBehaviour
{
	static GameObject m_heli = null;
	public GameObject g_unlockStingGO = null;
	
	public void loadChopper (ChopperHandler.ChopperType type)
	{
		GameObject spawn = GameObject.FindGameObjectWithTag ("Spawn");
		ChopperUnlockMovementScript unlockscript = spawn.GetComponent<ChopperUnlockMovementScript> ();

		Object prefabToLoad = null;
		switch (type) {
		case ChopperHandler.ChopperType.Beginner:
			prefabToLoad = Resources.Load ("HeliBeginnerPrefab");
			break;
		case ChopperHandler.ChopperType.DualRotor:
			prefabToLoad = Resources.Load ("HeliChinookBeginnerPrefab");
			break;
		case ChopperHandler.ChopperType.Pro:
			prefabToLoad = Resources.Load ("HeliProPrefab");
			break;
		case ChopperHandler.ChopperType.SuperPro:
			prefabToLoad = Resources.Load ("HeliSuperProPrefab");
			break;
		case ChopperHandler.ChopperType.UFO:
			prefabToLoad = Resources.Load ("HeliUfoPrefab");
			break;
		case ChopperHandler.ChopperType.Attack:
			prefabToLoad = Resources.Load ("HeliAttackPrefab");
			break;
		}
		
		if (prefabToLoad != null) {
			// Starts 20 units below the spawn point. The spawn position itself is passed to the
			// movement script as the target.
			m_heli = (GameObject)Instantiate (prefabToLoad, (spawn.transform.position - new Vector3 (0, 20, 0)), spawn.transform.rotation);
			
			LevelColourScript.SetMaterials (LevelColourScript.SkyType.Default);
			
			if (m_heli != null) {
				unlockscript.setChopper (m_heli, spawn.transform.position);
				// Kinematic physics and a disabled controller keep gravity and player input from
				// moving the display chopper.
				m_heli.rigidbody.isKinematic = true;
				HeliController heliController = m_heli.GetComponentInChildren<HeliController> ();
				if (heliController != null) {
					heliController.enabled = false;
				}
			}
		}

		// This runs even for a type with no prefab, such as the Invalid type UnlockMenu sends when
		// nothing is pending.
		if (g_unlockStingGO != null) {
			g_unlockStingGO.audio.Play ();
		}
	}

	public static GameObject getHeli ()
	{
		return m_heli;
	}
}
