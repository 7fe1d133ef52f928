using UnityEngine;
	
public class LogoHelicopterManagerScript : MonoBehaviour {
	
	public GameObject m_heli;
	
	void Start () {
		
		HeliController scripti = m_heli.GetComponent("HeliController") as HeliController;
		scripti.enabled = false;
		m_heli.rigidbody.useGravity = false;
	}
	
	void Update () {
	}
}
