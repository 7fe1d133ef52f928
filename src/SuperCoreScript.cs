/*
 * Startup component that sets screen scaling, creates the progress singleton and fixes landscape
 * orientation, then loads "SplashScene". On Android, the render resolution is lowered on larger
 * screens.
 */
using UnityEngine;

public class SuperCoreScript : MonoBehaviour {
	
	private int m_counter;

	private void Start()
	{
		m_counter = 0;
		
		// Set default scaling forces
		ScreenHandler.setPerformanceScale(1f);
		ScreenHandler.setUIScale(1f);
		
		if (Application.platform == RuntimePlatform.Android)
		{
			QualitySettings.antiAliasing = 0;
	
			int smallestRes = Screen.width;
			
			if(Screen.height < smallestRes)
				smallestRes = Screen.height;
		
			if(smallestRes > 480)
			{
				float perfScale = 1f;
				
				int diff = smallestRes - 480;
				// For a 640-pixel short side, diff is 160 and ratio 0.5, which gives perfScale
				// 0.875 and a UI scale near 1.14. A short side of 800 or more bottoms out at 0.75.
				float ratio = (float)diff / (float)(800-480);
				
				perfScale = Mathf.Lerp(1f, 0.75f, ratio);
				
				perfScale = Mathf.Clamp(perfScale, 0.75f, 1f);
				
				int scaledWidth = Screen.width;
				int scaledHeight = Screen.height;
				
				scaledWidth 	= 	(int)(perfScale * Screen.width);
				scaledHeight 	= 	(int)(perfScale * Screen.height);
			
				QualitySettings.antiAliasing = 0;
				ScreenHandler.setPerformanceScale(perfScale);
				ScreenHandler.setUIScale(1f/perfScale);
				Screen.SetResolution(scaledWidth, scaledHeight, true, 60);
			}
		}
		
		SuperCore.instance();
		Application.targetFrameRate = 60;
		
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown =  false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		LevelHandler.poke();
	}

	private void Update()
	{
		m_counter++;
		
		// The splash scene is requested on the eleventh Update call and on each call after it.
		if(m_counter > 10)
			Application.LoadLevel("SplashScene");
	}
	
}
