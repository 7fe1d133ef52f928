/*
 * Tints every scene material that exposes a "_SkyColor" property with one of four fixed RGBA
 * colours chosen by the sky type passed in.
 */
using UnityEngine;

public class LevelColourScript
{
	public enum SkyType { Default, Easy, Normal, Expert };

	public static void SetMaterials(SkyType sky)
	{
		Vector4 skyDefault = new Vector4(1f, 201/255f, 84/255f, 1f);
		Vector4 skyEasy = new Vector4(84/255f, 214/255f, 1f, 1f);
		Vector4 skyNormal = new Vector4(151/255f, 88/255f, 181/255f, 1f);
		Vector4 skyExpert = new Vector4(234/255f, 183/255f, 23/255f, 1f);

		Vector4 selectedSky = skyDefault;
		switch (sky) {
		case SkyType.Easy:
			selectedSky = skyExpert;
			break;
		case SkyType.Default:
		case SkyType.Normal:
			selectedSky = skyEasy;
			break;
		case SkyType.Expert:
			selectedSky = skyNormal;
			break;
		}

		// Writes go to sharedMaterial, so every object using the same material takes the colour,
		// and it is set again once for each renderer that shares it.
		GameObject[] sceneObjects = (GameObject[])GameObject.FindSceneObjectsOfType(typeof(GameObject));
		foreach (GameObject obj in sceneObjects) {
			Renderer[] renderers = obj.GetComponents<Renderer>();
			foreach (Renderer renderer in renderers) {
				if (renderer.sharedMaterial.HasProperty("_SkyColor")) {
					renderer.sharedMaterial.SetColor ("_SkyColor", selectedSky);
				}
			}
		}
	}
}
