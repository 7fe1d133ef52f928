using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    //grabs the audio component and plays it on command - thats it...

    // Use this for initialization
    void Start()
	{
	}
    
    // Update is called once per frame
    void Update()
	{
    }
    
    /// <summary>
    /// Plays the AudioSource on this object through the legacy audio shortcut.
    /// </summary>
    public void TriggerSound()
	{
        audio.Play();
    }
}
