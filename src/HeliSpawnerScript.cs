using UnityEngine;

public class HeliSpawnerScript : MonoBehaviour
{
    private static GameObject m_heli;

    private SuperCore m_superCore;

    // Use this for initialization
	void Start ()
    {
        m_superCore = SuperCore.instance();

        GameObject spawnPoint = GameObject.FindGameObjectWithTag("Spawn");

        Object heliPrefab = null;

        switch (m_superCore.getChosenChopper())
        {
            case 0: heliPrefab = Resources.Load("HeliBeginnerPrefab"); break;
            case 1: heliPrefab = Resources.Load("HeliChinookBeginnerPrefab"); break;
            case 2: heliPrefab = Resources.Load("HeliProPrefab"); break;
            case 5: heliPrefab = Resources.Load("HeliSuperProPrefab"); break;
            case 3: heliPrefab = Resources.Load("HeliUfoPrefab"); break;
            case 4: heliPrefab = Resources.Load("HeliAttackPrefab"); break;
        }
        
		m_heli = (GameObject)Instantiate(heliPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);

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
