/*
 * On scene start, pokes both handlers, runs SuperCore's mode processing, then stores the
 * Gem-tagged object count.
 */
using UnityEngine;

public class LevelDataScript : MonoBehaviour
{
	public string m_levelCode;
	
	void Start ()
	{
		ScreenHandler.poke();
		LevelHandler.poke();
		
		SuperCore.instance().processMode();
		
		GameObject[] gems = GameObject.FindGameObjectsWithTag("Gem");
		
		int numberOfGems = gems.Length;
		
		LevelHandler.setGemCount(numberOfGems);
	
	}
	
}
