/*
 * Keeps one music player across scene loads: the first to wake survives as instance, later ones
 * are destroyed, and volume scales from its starting level.
 */
using UnityEngine;

public class LevelMusicManagerScript : MonoBehaviour {

	public static LevelMusicManagerScript instance; 
	private float m_originalVolume = 1;
	
	private bool m_thisIsTheOne;
	
	private static bool m_thereCanBeOnlyOne = false;   // static variables are shared across all instances of this class



	void Awake() {
		
		if (m_thereCanBeOnlyOne) {
			m_thisIsTheOne = false;
			Destroy(gameObject);  // not the first one instantiated.
		} 
		else {
			m_thisIsTheOne = true;
			m_thereCanBeOnlyOne = true;
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}


	// Use this for initialization
	void Start () {
		
		GameObject[] arrayOfMusicManagers = GameObject.FindGameObjectsWithTag("MusicPlayer"); 
		
		
		foreach (GameObject g in arrayOfMusicManagers)
			if (g != this.gameObject) {
			Destroy(g);
		} 
		
		m_originalVolume = audio.volume;
		
		if (!SuperCore.instance().isMusicOn()) {
			audio.Stop();
		}
	}
	
	/// <summary>
	/// Only the survivor clears the static flag, so a later instance can take over once it is gone.
	/// </summary>
	void OnDestroy( ) {
		if (m_thisIsTheOne) {
			m_thereCanBeOnlyOne = false;
		}
	}
	
	/// <summary>
	/// Scales from the volume read in Start, so 0.5 gives half of it.
	/// </summary>
	public void SetVolume (float volume) {
		audio.volume = m_originalVolume * volume;
	}
}
