/*
 * Turns the assigned helicopter into a still prop by disabling its HeliController and switching
 * off its rigidbody's gravity.
 */
using UnityEngine;
	
public class LogoHelicopterManagerScript : MonoBehaviour {
	
	public GameObject m_heli;
	
	void Start () {
		
		HeliController heliController = m_heli.GetComponent("HeliController") as HeliController;
		heliController.enabled = false;
		m_heli.rigidbody.useGravity = false;
	}
	
	void Update () {
	}
}
