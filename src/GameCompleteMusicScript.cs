/*
 * Keeps a single music player alive across scene loads. The first instance sets the static flag,
 * survives loads and records its starting volume; later ones destroy themselves in Awake. Start
 * also destroys other objects tagged MusicPlayer and stops playback when music is off. SetVolume
 * scales the recorded volume.
 */
using UnityEngine;

public class GameCompleteMusicScript : MonoBehaviour 
{
	public static GameCompleteMusicScript instance = null;
	
	private static bool m_thereCanBeOnlyOne = false;
	private bool m_thisIsTheOne = false;
	
	private float m_originalVolume = 1.0f;
	
	void Awake()
	{
		if (m_thereCanBeOnlyOne)
		{
			m_thisIsTheOne = false;
			//delete self
			Destroy(gameObject);
		}
		else
		{
			m_thisIsTheOne = true;
			//leave self
			m_thereCanBeOnlyOne = true;
			DontDestroyOnLoad(gameObject);
			instance = this;
			
			m_originalVolume = audio.volume;
		}
	}
	
	void Start () 
	{
		instance = this;
		
		//check for any other music players so only one is left
		GameObject[] obs = GameObject.FindGameObjectsWithTag("MusicPlayer");
		
		foreach(GameObject ob in obs)
		{
			if (ob != gameObject)
			{
				Destroy(ob);
			}
		}
		
		if (SuperCore.instance().isMusicOn())
		{
			//wait for start level music
		}
		else
		{
			audio.Stop();
		}
	}
	
	public void StartMusic()
	{
		audio.Play();
	}
	
	public void StopMusic()
	{
		audio.Stop();
	}

	public void SetVolume(float volume)
	{
		audio.volume = m_originalVolume * volume;
	}
	
	void OnDestroy()
	{
		//delete self
		if (m_thisIsTheOne)
		{
			// Clearing the flag lets the next instance take over after this one is destroyed.
			m_thereCanBeOnlyOne = false;
		}
	}
}
