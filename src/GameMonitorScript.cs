/*
 * Keeps the score and status of one level run. Other scripts report crashes, gem pickups, landings
 * and boundary events through the notify methods, then read the results back through the getters.
 * Level time only runs after activate() is called and stops once the level is over. A landing or a
 * deadly hit ends the level, while leaving the bounds only marks end of game. Each bad collision
 * adds one second of penalty, and collecting every gem counted by LevelHandler unlocks and lights
 * the landing pad; after any end-of-game call, Update keeps a real-time clock running.
 */
using UnityEngine;

public class GameMonitorScript : MonoBehaviour
{
    private float m_levelTime;

    private int m_collisionCounter;

    private bool m_levelOver;

    private bool m_dead;

    private bool m_outOfBounds;

    private bool m_outOfBoundsWarning;

    private bool m_active;

    private int m_pickupCounter;

    private bool m_pause;

    private bool m_restart;

    private bool m_landingPadEnabled;

    private GameObject m_landingPadGO;

    private float m_penaltyTime;

    private bool m_exit;

    private bool m_endOfGame;

    /// <summary>
    /// Last Time.realtimeSinceStartup sample taken by Update; -1 means no frame has been measured
    /// yet.
    /// </summary>
    private float m_lastRealTime;

    /// <summary>
    /// Seconds of real time since end of game was signalled; stays -1 until Update first runs after
    /// notifyEndOfGame.
    /// </summary>
    private float m_endOfGameTime;

    // Use this for initialization
    void Start()
    {
        // The scene must contain an object named "landingpad", because the colour assignment below
        // and in notifyPickup dereferences it.
        m_landingPadGO = GameObject.Find("landingpad");

        m_pause = false;

        m_active = false;

        m_levelTime = 0.0f;

        m_collisionCounter = 0;

        m_levelOver = false;

        m_dead = false;

        m_outOfBounds = false;

        m_outOfBoundsWarning = false;

        m_pickupCounter = 0;

        m_restart = false;

        m_landingPadEnabled = false;

        m_exit = false;

        // The pad starts opaque black and only turns yellow in notifyPickup once every gem is
        // collected.
        m_landingPadGO.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        m_penaltyTime = 0.0f;

        m_endOfGame = false;

        m_lastRealTime = -1.0f;

        m_endOfGameTime = -1.0f;
    }

    /// <summary>
    /// Level time advances in fixed physics steps, so it follows game time rather than real time.
    /// </summary>
    void FixedUpdate()
    {
        if (m_active)
        {
            if (!m_levelOver)
            {
                m_levelTime += Time.fixedDeltaTime;
            }
        }
    }

    void Update()
    {
        // Uses real time instead of Time.deltaTime so this clock keeps counting even when game
        // time is scaled or paused.
        if (m_endOfGame)
        {
            if (m_endOfGameTime < 0.0f)
            {
                m_endOfGameTime = 0.0f;
            }
            float realTimeNow = Time.realtimeSinceStartup;
            float realTimeSinceLast = 0.0f;
            // The first measured frame has no earlier sample and adds zero; samples at 10.0 s and
            // then 10.5 s add 0 and then 0.5.
            if (m_lastRealTime > 0.0f)
            {
                realTimeSinceLast = realTimeNow - m_lastRealTime;
            }
            m_endOfGameTime += realTimeSinceLast;
            m_lastRealTime = realTimeNow;
        }
    }

    // This funtion is called when the chopper is hit by non-deadly debris
    public void notifyBadCollision()
    {
        if (m_active)
        {
            if (!m_levelOver)
            {
                m_collisionCounter++;

                // Caps the count at 99, so the penalty never exceeds 99 seconds.
                if (m_collisionCounter > 99)
                {
                    m_collisionCounter = 99;
                }

                // One second per collision: three hits give a penalty of 3.0, which
                // getTotalLevelTime adds to the flown time.
                m_penaltyTime = (float)m_collisionCounter * 1.0f;
            }
        }
    }

    // This funtion is called when the chopper is hit by deadly debris
    public void notifyDeathCollision()
    {
        if (m_active)
        {
            if (!m_levelOver)
            {
                m_levelOver = true;
                m_dead = true;
            }

            // Runs whenever the monitor is active, even if the level was already over.
            notifyEndOfGame();
        }
    }

    // This function is called when the chopper picks up a gem
    public void notifyPickup()
    {
        if (m_active)
        {
            if (!m_levelOver)
            {
                m_pickupCounter++;

                // Exact equality with the level's gem total, the same test areAllPickupsPickedUp
                // uses.
                if (m_pickupCounter == LevelHandler.getGemCount())
                {
                    m_landingPadEnabled = true;
                    m_landingPadGO.renderer.material.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
                }
            }
        }
    }

    public bool isLandingPadEnabled()
    {
        return m_landingPadEnabled;
    }

    public void activate()
    {
        m_active = true;
    }

    public void deactivate()
    {
        m_active = false;
    }

    public bool isActive()
    {
        return m_active;
    }

    // This function is called when the chopper puts down on the landing pad
    public void notifyLandingPadCollision()
    {
        // Unlike the other collision handlers, this does not check m_active, only that the level
        // has not already ended.
        if (!m_levelOver)
        {
            m_levelOver = true;

            // Recomputes the penalty from the final collision count so the score is fixed at the
            // moment of landing.
            m_penaltyTime = (float)m_collisionCounter * 1.0f;
            notifyEndOfGame();
        }
    }

    public void notifyOutOfBounds()
    {
        // Does not set m_levelOver, so level time keeps accumulating while the monitor is active.
        m_outOfBounds = true;
        notifyEndOfGame();
    }

    public void notifyOutOfBoundsWarning()
    {
        m_outOfBoundsWarning = true;
    }

    public void unnotifyOutOfBoundsWarning()
    {
        m_outOfBoundsWarning = false;
    }

    public void notifyPause()
    {
        m_pause = true;
    }

    public void notifyUnpause()
    {
        m_pause = false;
    }

    public void notifyRestart()
    {
        m_restart = true;
    }

    public void notifyExit()
    {
        m_exit = true;
    }

    public float getLevelTime()
    {
        return m_levelTime;
    }

    public float getPenaltyTime()
    {
        return m_penaltyTime;
    }

    public float getTotalLevelTime()
    {
        // Final score is flown time plus penalty, for example 42.5 + 3.0 = 45.5.
        return (m_levelTime + m_penaltyTime);
    }

    public int getCollisionCount()
    {
        return m_collisionCounter;
    }

    public int getPickupCount()
    {
        return m_pickupCounter;
    }

    public bool isDead()
    {
        return m_dead;
    }

    public bool isLevelOver()
    {
        return m_levelOver;
    }

    public bool isOutOfBounds()
    {
        return m_outOfBounds;
    }

    public bool isOutOfBoundsWarning()
    {
        return m_outOfBoundsWarning;
    }

    public bool isPaused()
    {
        return m_pause;
    }

    public bool isRestart()
    {
        return m_restart;
    }

    public bool isExit()
    {
        return m_exit;
    }

    public bool areAllPickupsPickedUp()
    {
        return (m_pickupCounter == LevelHandler.getGemCount());
    }

    public void notifyEndOfGame()
    {
        m_endOfGame = true;
    }

    public float getEndOfGameTime()
    {
        return m_endOfGameTime;
    }
 }
