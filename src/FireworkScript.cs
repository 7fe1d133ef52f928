/*
 * Launches a firework again and again: after a random wait it moves near the object tagged Spawn,
 * restarts all child particle systems and rises. After m_duration seconds it stops them and draws
 * a new wait. One timer serves both phases and is reset at each switch.
 */
using UnityEngine;

public class FireworkScript : MonoBehaviour {
	
	/// <summary>
	/// A shared seed that goes up by one per instance, so each firework gets a different random
	/// sequence that repeats from run to run.
	/// </summary>
	static int seed = 76;
	
	float m_delay;
	public float m_minimumDelay 		= 0.0f;
	public float m_maximumDelay 		= 5.0f;
	public bool m_firstDelayZero        = false;
	System.Random m_rand;
	ParticleSystem[] m_particleSystems;

	public float m_duration 			= 10.0f;
	float m_time                        = 0.0f;
	bool m_on                           = false;
	
	Vector3 m_spawnPoint				= Vector3.zero;
	public float m_spawnRadius          = 5.0f;
	public float m_spawnHeightRand      = 1.0f;
	
	float m_workSpeed                   = 0.0f;
	public float m_initialSpeed 		= 5.0f;
	public float m_acceleration 		= 5.0f;
	
	// Use this for initialization
	void Awake() 
	{
		m_rand = new System.Random(seed++);
		m_particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		
		GameObject spawn = GameObject.FindGameObjectWithTag("Spawn");
		m_spawnPoint = new Vector3(
			spawn.transform.position.x,
			spawn.transform.position.y,
			spawn.transform.position.z);
	}
	
	void Start() 
	{
		m_time = 0.0f;
		
		if(m_firstDelayZero)
		{
			m_delay = 0.0f;
		}
		else
		{
			// The wait is uniform between the minimum and maximum delay; m_firstDelayZero makes
			// only the first launch immediate.
			m_delay = m_minimumDelay + ((float)m_rand.NextDouble() * (m_maximumDelay - m_minimumDelay));
		}
		
		m_on = false;
	}
	
	// Update is called once per frame
	void Update() 
	{
		m_time += Time.deltaTime;
		
		if(m_on)
		{
			//Accelerate somewhat at start
			if(m_time<2.0f)
			{
				// Speed grows by m_acceleration per second for the first two seconds, then loses
				// 3% each frame, so the slowdown depends on frame rate.
				m_workSpeed += (m_acceleration * Time.deltaTime);
			}
			else
			{
				//Decelerate somewhat at end
				m_workSpeed *= 0.97f;
			}
			
			transform.position += new Vector3(0,m_workSpeed,0) * Time.deltaTime;
			
			//Check if the particles are done
			if(m_time > m_duration)
			{
				m_delay = m_minimumDelay + ((float)m_rand.NextDouble() * (m_maximumDelay - m_minimumDelay));
				m_on = false;
				m_time = 0;
				
				StopParticles();
			}
		}
		else
		{
			//Check the time for starting the particles
			if(m_time - m_delay > 0.0f)
			{
				// Launches once the off-phase timer passes the drawn delay; the timer is reset so
				// m_duration counts from the launch.
				m_on = true;
				m_time = 0;
				
				StartParticles();
			}
		}
	}
	
	void StartParticles()
	{
		// x falls within ±m_spawnRadius and z within ±20% of it.
		float randPos = ((float)m_rand.NextDouble() * 2.0f) - 1.0f;
		randPos *= m_spawnRadius;
		
		float x = randPos;
		
		randPos = ((float)m_rand.NextDouble() * 2.0f) - 1.0f;
		randPos *= m_spawnRadius * 0.2f;
		
		float z = randPos;
		
		// NextDouble minus 1 lies in [-1, 0), so the launch height is never above the spawn point.
		randPos = ((float)m_rand.NextDouble() * 1.0f) - 1.0f;
		randPos *= m_spawnHeightRand;
		
		float y = randPos;
		
		transform.position = m_spawnPoint + new Vector3(x,y,z);
		
		foreach(ParticleSystem ps in m_particleSystems)
		{
			// Clearing before Play removes particles left over from the previous burst.
			ps.Clear();
			ps.Play();
		}
		
		m_workSpeed = m_initialSpeed;
	}
	
	void StopParticles()
	{
		foreach(ParticleSystem ps in m_particleSystems)
		{
			ps.Clear();
			ps.Stop();
		}
		
	}
}
