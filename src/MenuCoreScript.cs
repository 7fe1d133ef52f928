/*
 * Sets up each menu scene on start: refreshes screen values, puts time back to normal speed and
 * applies the default sky materials. Each frame it runs the shared cursor logic, which hides the
 * cursor after one idle second.
 */
using UnityEngine;

//--------------------------------------------------------------------------------------------------

public class MenuCoreScript : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------

    private void Start()
    {
        ScreenHandler.poke();

        Time.timeScale = 1.0f;
        LevelColourScript.SetMaterials(LevelColourScript.SkyType.Default);
    }

    //----------------------------------------------------------------------------------------------

    private void Update()
    {
        MouseCursorScript.Update(); 
    }
}

//--------------------------------------------------------------------------------------------------
