using UnityEngine;

public class RenderOrderForCapLogoScript : MonoBehaviour
{
    // Use this for initialization
    void Start () {

        // Geometry is queue 2000, so the logo draws just after opaque geometry, on its own
        // material instance.
        renderer.material.renderQueue = 2001; // +1 == "Geometry+1"
      
    }

}
