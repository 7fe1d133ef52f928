/*
 * Plays short spark bursts from a pool of child particle systems, using them in turn. requestSpark
 * stores one pending position, and Update moves the next child there and turns its emission on.
 * Each child stops emitting once m_sparkDuration seconds have passed. Only one request is kept per
 * frame, so a later call in the same frame overwrites the position. Start sets the static instance
 * so other code can reach the script.
 */
using UnityEngine;


public class SparkerScript : MonoBehaviour {
    public struct Sparker {
        public GameObject m_gameObject;
        public ParticleSystem m_particleGenerator;
        public float m_time;
        public bool m_active;
    }

    int m_numberOfSparkers;
    int m_currentSparker;

    Sparker[] m_sparkers;

    bool m_sparkRequest;
    Vector3 m_requestPosition;

    public float m_sparkDuration;

    // Use this for initialization
    void Start() {
        instance = this;

        m_currentSparker = 0;

        // The pool size is fixed here, and every child needs a ParticleSystem component.
        m_numberOfSparkers = gameObject.transform.GetChildCount();

        m_sparkers = new Sparker[m_numberOfSparkers];

        for (int n = 0; n < m_numberOfSparkers; n++) {
            Transform child = gameObject.transform.GetChild(n);

            m_sparkers[n].m_gameObject = child.gameObject;
            m_sparkers[n].m_particleGenerator = child.gameObject.GetComponent<ParticleSystem>();

            // Each system is started once with emission off, so a spark only has to turn emission
            // back on.
            m_sparkers[n].m_particleGenerator.Play();
            m_sparkers[n].m_particleGenerator.enableEmission = false;

            m_sparkers[n].m_time = 0.0f;
            m_sparkers[n].m_active = false;
        }

        m_sparkRequest = false;
    }

    // Update is called once per frame
    void Update() {
        for (int n = 0; n < m_numberOfSparkers; n++) {
            if (m_sparkers[n].m_active) {
                m_sparkers[n].m_time += Time.deltaTime;

                // The timer counts from the spark itself: with a duration of 0.5, emission stops
                // on the first frame whose accumulated time passes 0.5.
                if (m_sparkers[n].m_time > m_sparkDuration) {
                    m_sparkers[n].m_active = false;

                    m_sparkers[n].m_particleGenerator.enableEmission = false;
                }
            }
        }

        if (m_sparkRequest) {
            m_sparkRequest = false;

            // The index is advanced before use, so with three children the sparks use 1, 2, 0, 1
            // and so on. A child is reused in turn even if it is still active, and its timer
            // restarts.
            m_currentSparker++;
            if (m_currentSparker >= m_numberOfSparkers) {
                m_currentSparker = 0;
            }

            m_sparkers[m_currentSparker].m_active = true;
            m_sparkers[m_currentSparker].m_time = 0;

            m_sparkers[m_currentSparker].m_gameObject.transform.position = m_requestPosition;
            m_sparkers[m_currentSparker].m_particleGenerator.Simulate(0.005f, false);
            m_sparkers[m_currentSparker].m_particleGenerator.Play();
            m_sparkers[m_currentSparker].m_particleGenerator.enableEmission = true;
        }
    }

    public void requestSpark(Vector3 position) {
        m_sparkRequest = true;
        m_requestPosition = position;
    }


    public static SparkerScript instance;
}
