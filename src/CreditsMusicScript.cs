using UnityEngine;

public class CreditsMusicScript : MonoBehaviour 
{
	public static CreditsMusicScript instance = null;

	private static bool m_thereCanBeOnlyOne = false;	//Static variables is persist between loads
	private bool m_thisIsTheOne = false;				//Non-static is recreated on each scene load
	
	private float m_originalVolume = 1.0f;
	
	void Awake()
	{
		// The static flag outlives scene loads, so a copy made by reloading a scene destroys
		// itself here and leaves m_thisIsTheOne false.
		if (m_thereCanBeOnlyOne)
		{
			m_thisIsTheOne = false;
			GameObject.Destroy(gameObject);
		}
		else
		{
			// Tag it so that OnDestroy knows the difference between killing a dupe and killing the old one
			m_thisIsTheOne = true;

			// Set the flag to make sure only the first one exists
			m_thereCanBeOnlyOne = true;

			// Let it persist!
			GameObject.DontDestroyOnLoad(gameObject);

			// Store it statically so others can find it
			CreditsMusicScript.instance = this;
			
			// Grab the original volume so changes later are relative
			m_originalVolume = audio.volume;
		}
	}
	
	void Start() 
	{
		// Store it statically so others can find it
		CreditsMusicScript.instance = this;
		
		// Find any dupes created by returning to the level (ouch!)
		GameObject[] dupes = GameObject.FindGameObjectsWithTag("MusicPlayer");
		// This destroys every other object tagged "MusicPlayer", not only copies of this script.
		foreach (GameObject dupe in dupes)
		{
			if (dupe != gameObject)
			{
				GameObject.Destroy(dupe);
			}
		}
		
		if (SuperCore.instance().isMusicOn())
		{
		}
		else
		{
			this.audio.Stop();
		}
	}	
	
	public void StartMusic()
	{
		this.audio.Play();
	}
	
	public void StopMusic()
	{
		this.audio.Stop();
	}
	
	public void SetVolume(float volume)
	{
		// Volume is relative to the level read in Awake, so an original of 0.8 with SetVolume(0.5)
		// gives 0.4.
		this.audio.volume = m_originalVolume * volume;
	}
	
	void OnDestroy()
	{
		// Only the persistent copy clears the flag, which lets a later instance take over.
		if (m_thisIsTheOne)
		{
			m_thereCanBeOnlyOne = false;
		}
	}
	
}
