/*
 * Plays short particle bursts at pickup points from a fixed pool of child particle systems. A
 * caller passes a position to requestSpark on the static instance. On the next Update, the next
 * sparker in turn is moved there and starts emitting, and each active sparker stops emitting after
 * m_sparkDuration seconds. Only one request is served per frame, so a later request in the same
 * frame replaces the earlier position.
 */
using UnityEngine;

public class GemPickupScript : MonoBehaviour
{
    private int m_numberOfSparkers;

    private int m_currentSparker;

    private Sparker[] m_sparkers;

    private bool m_sparkRequest;

    private Vector3 m_requestPosition;

    /// <summary>
    /// Holds null until Start runs on the pooled object.
    /// </summary>
    public static GemPickupScript instance = null;

    public float m_sparkDuration;

    public struct Sparker
    {
        public GameObject m_gameObject;
        public ParticleSystem m_particleGenerator;
        public float m_time;
        public bool m_active;
    }

    // Use this for initialization
    void Start()
    {
        instance = this;

        m_currentSparker = 0;

        // One sparker per child transform; the pool size is fixed here.
        m_numberOfSparkers = transform.GetChildCount();
    
        m_sparkers = new Sparker[m_numberOfSparkers];

        for(int i = 0; i < m_numberOfSparkers; i++)
        {
            Transform t = transform.GetChild(i);

            m_sparkers[i].m_gameObject = t.gameObject;
            m_sparkers[i].m_particleGenerator = t.gameObject.GetComponent<ParticleSystem>();
            // Systems keep playing with emission off, so a spark only needs emission switched back
            // on.
            m_sparkers[i].m_particleGenerator.Play();
            m_sparkers[i].m_particleGenerator.enableEmission = false;
            m_sparkers[i].m_time = 0.0f;
            m_sparkers[i].m_active = false;
        }

        m_sparkRequest = false;
    }

    void Update()
    {
        for (int i = 0; i < m_numberOfSparkers; i++)
        {
            if (m_sparkers[i].m_active)
            {
                // Fields are changed through the array index because Sparker is a struct, and a
                // local copy would not write back.
                m_sparkers[i].m_time += Time.deltaTime;

                if (m_sparkers[i].m_time > m_sparkDuration)
                {
                    m_sparkers[i].m_active = false;
                    m_sparkers[i].m_particleGenerator.enableEmission = false;
                }   
            }
        }

        if (m_sparkRequest)
        {
            m_sparkRequest = false;

            // Advances before use, so with three children the order is 1, 2, 0, 1 and the sparker
            // idle longest is reused.
            m_currentSparker++;

            if (m_currentSparker >= m_numberOfSparkers)
            {
                m_currentSparker = 0;
            }

            m_sparkers[m_currentSparker].m_active = true;
            m_sparkers[m_currentSparker].m_time = 0.0f;

            m_sparkers[m_currentSparker].m_gameObject.transform.position = m_requestPosition;
            // Steps the system forward by 0.005 s at its new position before playing.
            m_sparkers[m_currentSparker].m_particleGenerator.Simulate(0.005f, false);
            m_sparkers[m_currentSparker].m_particleGenerator.Play();
            m_sparkers[m_currentSparker].m_particleGenerator.enableEmission = true;
        }
    }

    public void requestSpark(Vector3 position)
    {
        m_sparkRequest = true;
        m_requestPosition = position;
    }
 }
