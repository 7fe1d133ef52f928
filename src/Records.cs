/*
 * Holds per-level and per-world best results: a time of -1 marks that no time is recorded yet, and
 * star masks start at zero.
 */
using UnityEngine;

public class LevelRecord {
    public float m_fastestTime;
    public int m_starMask;

    public LevelRecord() {
        m_fastestTime = -1.0f;
        m_starMask = 0;
    }
}

public class WorldRecord {
    public float m_totalTime;
    public int m_starMask;

    public WorldRecord() {
        m_totalTime = -1.0f;
        m_starMask = 0;
    }
}
