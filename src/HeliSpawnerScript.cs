/*
 * Spawns the player's chosen helicopter at the object tagged "Spawn" when the scene starts. It
 * keeps the helicopter in a static field so other scripts can reach it through getHeli. In preview
 * mode, the spawned helicopter is held still by disabling its controller and physics response.
 */
using UnityEngine;

public class HeliSpawnerScript : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds the helicopter from the most recent spawn.
    /// </summary>
    private static GameObject m_heli;

    private SuperCore m_superCore;

    // Use this for initialization
	void Start ()
    {
        m_superCore = SuperCore.instance();

        GameObject spawnPoint = GameObject.FindGameObjectWithTag("Spawn");

        Object heliPrefab = null;

        // Maps the chosen chopper type to a prefab name loaded from a Resources folder.
        switch (m_superCore.getChosenChopper())
        {
            case (int)ChopperHandler.ChopperType.Beginner: heliPrefab = Resources.Load("HeliBeginnerPrefab"); break;
            case (int)ChopperHandler.ChopperType.DualRotor: heliPrefab = Resources.Load("HeliChinookBeginnerPrefab"); break;
            case (int)ChopperHandler.ChopperType.Pro: heliPrefab = Resources.Load("HeliProPrefab"); break;
            case (int)ChopperHandler.ChopperType.SuperPro: heliPrefab = Resources.Load("HeliSuperProPrefab"); break;
            case (int)ChopperHandler.ChopperType.UFO: heliPrefab = Resources.Load("HeliUfoPrefab"); break;
            case (int)ChopperHandler.ChopperType.Attack: heliPrefab = Resources.Load("HeliAttackPrefab"); break;
        }
        
		m_heli = (GameObject)Instantiate(heliPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);

		// Preview shows the model without flight: no controller input, no gravity, and a kinematic
		// body that physics forces do not move.
		if(m_superCore.isPreviewMode())
		{
			if(m_heli != null)
			{
				HeliController heliController = m_heli.GetComponent("HeliController") as HeliController;
				
				heliController.enabled = false;
				
				m_heli.rigidbody.useGravity = false;
				m_heli.rigidbody.isKinematic = true;
			}
		}
    }

    public static GameObject getHeli()
    {
        return m_heli;
    }
}
