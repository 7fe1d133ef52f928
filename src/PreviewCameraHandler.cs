/*
 * Switches between the preview view and the play view when it starts. In preview mode it orbits
 * the preview camera around a series of tagged locations, sorted by their order value, spending
 * each location's duration there before moving on and wrapping back to the first. In play mode it
 * enables the main camera and game sky, hides the preview camera and sky, and disables itself so
 * Update stops.
 */
using UnityEngine;

using System.Collections.Generic;

public class PreviewCameraHandler : MonoBehaviour
{
    //top level sky
    private GameObject m_gameSky;
    private GameObject m_previewSky;

    //data private
    private GameObject m_previewCameraGO;
    private Camera m_previewCamera;
        
    private List<PreviewCameraLocationData> m_previewCameraLocationData;
    
    private float m_timer;
    private int m_locationIndex;

    // Use this for initialization
    void Start()
	{
        m_timer = 0.0f;
        
        m_previewCameraGO = GameObject.FindGameObjectWithTag("PreviewCamera");
        m_previewCamera = m_previewCameraGO.camera;
        
        m_gameSky = GameObject.FindGameObjectWithTag("GameSky");
        m_previewSky = GameObject.FindGameObjectWithTag("PreviewSky");
        
        //generate list of locations
        m_previewCameraLocationData = new List<PreviewCameraLocationData>();
        
        GameObject[] previewLocationsGO = GameObject.FindGameObjectsWithTag("PreviewCameraLocation");
        for (int i1 = 0; i1 < previewLocationsGO.Length; i1++)
        {
            m_previewCameraLocationData.Add(previewLocationsGO[i1].GetComponent<PreviewCameraLocationData>());
        }
        
        // Sorts by m_order ascending; List.Sort is not stable, so locations with equal order
        // values have no guaranteed sequence.
        m_previewCameraLocationData.Sort(delegate(PreviewCameraLocationData i1, PreviewCameraLocationData i2)
		{
            return i1.m_order.CompareTo(i2.m_order);
        } );
        
        //hack
        if (SuperCore.instance().isPlayMode() == true)
        {
            m_previewCameraGO.SetActive(false);
            Camera.main.gameObject.SetActive(true);
            
            if (m_gameSky != null)
            {
                m_gameSky.SetActive(true);
            }
            
            if (m_previewSky != null)
            {
                m_previewSky.SetActive(false);
            }

            // Turning this object off stops its Update, so the orbit never runs in play mode.
            gameObject.SetActive(false);
        }
        else
        {
            Camera.main.gameObject.SetActive(false);
            m_previewCameraGO.SetActive(true);
            
            if (m_gameSky != null)
            {
                m_gameSky.SetActive(false);
            }
            
            if (m_previewSky != null)
            {
                m_previewSky.SetActive(true);
            }
        }
    }
    
    // Update is called once per frame
    void Update()
	{
        //grab current position based on data
        PreviewCameraLocationData data = m_previewCameraLocationData[m_locationIndex];

        //calculate position
        float angleOffset = data.m_initialOffset + 140.0f - ((m_timer / data.m_timeForOneRevolution) * 360.0f);

        Quaternion rotation = Quaternion.AngleAxis(angleOffset, Vector3.up);

        // Rotates a forward unit vector about Y, scales it to the radius, lifts it by the height
        // and moves it to the target, which puts the camera on a circle above the target.
        Vector3 pos = rotation * new Vector3(0.0f, 0.0f, 1.0f);

        pos *= data.m_radius;

        pos += new Vector3(0.0f, data.m_height, 0.0f);

        pos += data.m_target;
        
        //set camera
        m_previewCamera.transform.position = pos;
        m_previewCamera.transform.LookAt(data.m_target);


        //track time
        m_timer += Time.deltaTime;
        // After the location's duration the index advances and wraps to 0. With only one location
        // the index does not change, so the timer keeps running and the orbit continues.
        if (m_timer > data.m_duration)
        {
            int existingLocationIndex = m_locationIndex;
            m_locationIndex += 1;
            if (m_locationIndex >= m_previewCameraLocationData.Count)
            {
                m_locationIndex = 0;
            }
            
            //reset if needs be
            if (m_locationIndex != existingLocationIndex)
            {
                m_timer = 0.0f;
            }
        }
    }
}
