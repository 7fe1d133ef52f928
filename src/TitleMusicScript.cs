/*
 * Keeps one title-music player alive across scene loads. The first instance to Awake claims the
 * static flag and persists; later copies destroy themselves. Start also removes other
 * "MusicPlayer" objects and stops playback when music is off.
 */
using UnityEngine;

public class TitleMusicScript : MonoBehaviour
{
	public static TitleMusicScript instance;

	private static bool m_thereCanBeOnlyOne;
	private bool m_thisIsTheOne;
	private float m_originalVolume = 1.0f;

	void Awake()
	{
		if (m_thereCanBeOnlyOne)
		{
			m_thisIsTheOne = false;
			Destroy(gameObject);
		}
		else
		{
			m_thisIsTheOne = true;
			m_thereCanBeOnlyOne = true;
			DontDestroyOnLoad(gameObject);

			instance = this;

			m_originalVolume = audio.volume;
		}
	}

	// Use this for initialization
	void Start ()
	{
		instance = this;

		GameObject[] musicPlayers = GameObject.FindGameObjectsWithTag("MusicPlayer");

		foreach (GameObject mp in musicPlayers)
		{
			if (mp != gameObject)
			{
				Destroy(mp);
			}
		}

		if (SuperCore.instance().isMusicOn())
		{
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
		// Scales from the volume captured in Awake: 0.8 original with 0.5 gives 0.4.
		audio.volume = m_originalVolume * volume;
	}

	void OnDestroy()
	{
		if (m_thisIsTheOne)
		{
			// Only the owning instance releases the flag, letting a later player claim it.
			m_thereCanBeOnlyOne = false;
		}
	}
}
