/*
 * Flies a Unity rigidbody helicopter from the lift and steering values read each physics step from
 * a SuperHeliControllerScript. FixedUpdate applies lift, steering forces along camera-based axes,
 * a yaw torque toward the steering heading, and self-righting and damping torques. It also blends
 * the motor sound's volume and pitch and turns the cockpit figure. While active, collisions are
 * sorted into landing-pad touches, ignored switch contacts, deaths and warnings, which report to
 * GameMonitorScript. Start must run before Update, OnGUI or a warning collision, because it builds
 * the ring of penalty markers they use.
 */
using UnityEngine;

public class HeliController : MonoBehaviour {

	public float enginepower;
	public float steerpowerFactor;
	private GameObject m_FollowCam;
	public float directiondamping;
	public float directiondampingController;
	private Vector3 touchDirection;
	public float selfrightTorque;
	public float selfrightendamping = 3;
	private GameMonitorScript m_gameMonitorScript;
	private GameObject m_landingPadGO;
	private bool m_active;
	
	private PlayAudio m_collisionAudioScript;
	private PlayAudio m_deathAudioScript;
	private AudioSource m_motorHighAudioSource;
	private float m_motorBlend;
	private float m_volumeWobble = 1;
	public float m_baseVolume = 0.06f;
	public float m_maxVolume = 0.8f;
	public float m_turnDrag = 0.6f;
	public float m_turnForceMagnitude = 3.0f;
	
	public float m_basePitch = 0.9f;
	public float m_topPitch = 1.2f;
	
	private SuperHeliControllerScript m_superHeliController;
	
	public float m_hoverHeight = 3;
	public float m_gravityReduction;
	
	private GameObject m_MikeGO;
	private float m_mikeTurn;
	private Quaternion m_mikeOriginalRotation;
	
	private float m_timer;
	private bool m_suppressCollisionAudio;

	private void Start() {
		m_active = false;
		m_timer = 0;
		m_suppressCollisionAudio = false;
		m_FollowCam = GameObject.FindGameObjectWithTag("MainCamera");
		m_gameMonitorScript = GameObject.Find("GameMonitor").GetComponent("GameMonitorScript") as GameMonitorScript;
		m_landingPadGO = GameObject.Find("landingpad");
		m_collisionAudioScript = GameObject.Find("CollisionSFXer").GetComponent("PlayAudio") as PlayAudio;
		m_deathAudioScript = GameObject.Find("DeathSFXer").GetComponent("PlayAudio") as PlayAudio;
		m_motorHighAudioSource = GameObject.Find ("MotorHighSFXer").GetComponent<AudioSource>();
		m_superHeliController = GameObject.Find("SuperHeliController").GetComponent("SuperHeliControllerScript") as SuperHeliControllerScript;
		m_MikeGO = GameObject.Find("MikeCockpit");
		m_mikeOriginalRotation = m_MikeGO.transform.localRotation;
		m_motorBlend = 0;
		m_volumeWobble = 1;
		m_mikeTurn = 0;
		m_tilt = Vector2.zero;
		if (m_motorHighAudioSource)
		{
			m_motorHighAudioSource.volume = 0;
		}
		// The array length comes from m_numberOfPenaltyMarkers (10 from its initializer), and
		// Update, OnGUI and the warning ring all loop to that count, so the two must stay in step.
		m_penaltyMarkers = new PenaltyMarkerScript[m_numberOfPenaltyMarkers];
		for (int i = 0; i < m_numberOfPenaltyMarkers; i++)
		{
			m_penaltyMarkers[i] = new PenaltyMarkerScript();
			m_penaltyMarkers[i].Initialise();
		}
		m_nextPenaltyMarker = 0;
	}
	
	private Vector2 m_tilt;
	private bool m_tiltApplied;
	/// <summary>
	/// Rolls and pitches the transform by the stored tilt about the camera-based axes, scaled by
	/// 0.3; the flag turns repeat calls into no-ops until RemoveTilt runs.
	/// </summary>
	private void ApplyTilt()
	{
		if (!m_tiltApplied)
		{
			gameObject.transform.RotateAroundLocal(m_cameraAxisForward, m_tilt.x*0.3f);
			gameObject.transform.RotateAroundLocal(m_cameraAxisRight, -m_tilt.y*0.3f);
			m_tiltApplied = true;
		}
	}
	/// <summary>
	/// Undoes ApplyTilt by applying the negated rotations in reverse order, right axis first,
	/// because rotations do not commute; FixedUpdate copies new input into m_tilt only while no
	/// tilt is applied, so the inverse stays exact.
	/// </summary>
	private void RemoveTilt()
	{
		if (m_tiltApplied)
		{
			gameObject.transform.RotateAroundLocal(m_cameraAxisRight, m_tilt.y*0.3f);
			gameObject.transform.RotateAroundLocal(m_cameraAxisForward, -m_tilt.x*0.3f);
			m_tiltApplied = false;
		}
	}
	
	/// <summary>
	/// Set from the main camera on each active physics step; until the first one they are zero
	/// vectors, so the self-righting torques are zero before then.
	/// </summary>
	private Vector3 m_cameraAxisRight;
	private Vector3 m_cameraAxisForward;
	private int m_numberOfPenaltyMarkers = 10;
	private void Update() {
		for (int i = 0; i < m_numberOfPenaltyMarkers; i++)
		{
			m_penaltyMarkers[i].Update();
		}

	}
	
	private float m_currentGroundHeight;
	private float m_currentAltitude;
	
	
    private void OnPostRender()
    {
	}
	
	public bool m_autoHover = false;
	private void FixedUpdate()
	{
		RaycastHit hit;
		// Mask 1 keeps only layer 0 and the ray looks straight down for up to 100 units; on a
		// miss, ground height and altitude keep their previous values.
		int layerMask = 1;
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100, layerMask))
		{
			m_currentGroundHeight = hit.point.y;
			m_currentAltitude = hit.distance;
		}
		
		// Physics time since Start; OnCollisionEnter ignores warning hits in the first 0.2
		// seconds.
		m_timer += Time.deltaTime;
		
		float power = 0;
		Vector2 direction = new Vector2(0,0);
		
		power = m_superHeliController.getPower();
		
		direction.x = m_superHeliController.getX();
		direction.y = m_superHeliController.getY();
		
		// Auto-hover replaces the input power. Example: with ground at 0 and hover height 3, a
		// heli at y=2.5 gets power 0.5, and one at y=1 gets 2, clamped to 1; at or above the
		// target it gets a fixed 0.6.
		if (m_autoHover)
		{
			float targetHeight = m_currentGroundHeight + m_hoverHeight;
			Vector3 pos = transform.position;
			if (pos.y < targetHeight)
			{
				float rate = 1.0f;
				power = (targetHeight - transform.position.y) / rate;
				power = Mathf.Clamp(power, 0, 1);
			}
			else
			{
				power = 0.6f;
			}
		}
		
		if (!m_tiltApplied)
		{
			m_tilt = direction;
		}
		
		{
			//Controls 
			if (m_active)
			{
				Vector3 camRight = m_FollowCam.transform.right;
				// The cross product with world up gives a level axis perpendicular to camera
				// right, whatever the camera's pitch.
				Vector3 camForward = Vector3.Cross(Vector3.up, camRight);
				m_cameraAxisRight = camRight;
				m_cameraAxisForward = camForward;
				float speedFactor = 1;
				float liftForce = enginepower * power;
				Vector3 velocity = new Vector3(direction.x, 0, direction.y);
				// Input longer than 1 is scaled back to length 1, so tilt stays in [0,1] and
				// diagonal input cannot exceed full push.
				if (velocity.magnitude > 1)
				{
					velocity.Normalize();
				}
				float tilt = velocity.magnitude;
				float forwardForce = enginepower * tilt;
				float maxPowerRadius = 1 - tilt;
				maxPowerRadius = Mathf.Clamp(maxPowerRadius, 0, 1);
				
				// Lift is enginepower times power, plus the constant m_gravityReduction, on every
				// active step.
				rigidbody.AddForce(Vector3.up * (liftForce + m_gravityReduction));
				// Normalizing after forwardForce has taken the input length means the length
				// scales the push once and direction supplies only the heading. Example: input
				// (0.5,0) gives forwardForce 0.5·enginepower and direction (1,0).
				direction.Normalize();
				rigidbody.AddForce(camRight * forwardForce * steerpowerFactor * direction.x * speedFactor);
				rigidbody.AddForce(camForward * forwardForce * steerpowerFactor * direction.y * speedFactor);
				// touchDirection is the level unit heading that the yaw code turns toward; it
				// keeps its last value while inactive.
				touchDirection = camRight*direction.x + camForward*direction.y;
				touchDirection.y = 0;
				touchDirection.Normalize();
			}
		}
		
		if (power > 0 && m_active)
		{
			RotorRotate.powered = true;
			m_motorBlend += Time.deltaTime * 4;
			
			// The blend rises at 4 per second up to a cap set by vertical speed: falling at 2
			// units/s or faster gives a cap of 1, hovering gives 0.8, and climbing at 2 gives 0.6.
			float thresholdFactor = 0.8f;
			float threshold = thresholdFactor;
			float fullVelocity = 2;
			float velocity = -rigidbody.velocity.y / fullVelocity;
			velocity = Mathf.Clamp(velocity, -1, 1);
			
			threshold = thresholdFactor + (1-thresholdFactor) * velocity;
			
			m_motorBlend = Mathf.Clamp(m_motorBlend, 0, threshold);
		}
		else
		{
			RotorRotate.powered = false;
			// Without power the blend decays at 2 per second toward 0.
			m_motorBlend -= Time.deltaTime * 2;
			m_motorBlend = Mathf.Clamp(m_motorBlend, 0, 1);
		}
		
		float volumeDelta = m_maxVolume - m_baseVolume;
		float pitchMinimum = m_basePitch;
		float pitchMaximum = m_topPitch;
		float pitchDelta = pitchMaximum - pitchMinimum;
		float volume = m_baseVolume + volumeDelta * m_motorBlend;
		float pitch = pitchMinimum + pitchDelta * m_motorBlend;
		

		float wobbleChange = 0.3f;
		// The wobble random-walks by up to ±0.3 per step within [0,1], and the volume is
		// multiplied by wobble + (1−wobble)·0.8, which lies between 0.8 and 1; for example, a
		// wobble of 0.5 gives 0.9.
		m_volumeWobble += (Random.value * 2 - 1) * wobbleChange;
		m_volumeWobble = Mathf.Clamp(m_volumeWobble, 0, 1);
		float wobbleMinVolume = 0.8f;
		float wobbleMinVolumeFactor = 1;
		float wobbleFactor = 1 - m_volumeWobble;
		volume *= m_volumeWobble * wobbleMinVolumeFactor + wobbleFactor * wobbleMinVolume;

		
		m_motorHighAudioSource.volume = volume;
		m_motorHighAudioSource.pitch = pitch;
		
		
		float heliTargetTurn = 0;
		// Yaw steering does not check m_active; it runs under auto-hover, or when the controller
		// reports a set direction and touchDirection is non-zero.
		if (m_autoHover || (m_superHeliController.isDirectionSet() && touchDirection.magnitude > 0.01f))
		{
			float turnMag = new Vector2(m_superHeliController.getX(), m_superHeliController.getY()).magnitude;
			turnMag = Mathf.Clamp(turnMag, 0, 1);
			Vector3 directionAim = touchDirection;
			if (m_autoHover)
			{
				directionAim = new Vector3(0,0,1);
				turnMag = 1;
			}
			// Both dot products are cosines against the aim. The turn strength, 1 − forwardness,
			// is zero when aligned and reaches full strength at 90° or more, then is scaled by the
			// square of the input length. Example: aim at 90° to the right gives 3·turnMag² with
			// default settings.
			float heliForwardness = Vector3.Dot(rigidbody.transform.forward, directionAim);
			float heliRightness = Vector3.Dot(rigidbody.transform.right, directionAim);
			float torqueDir = 0;
			float magnitude = 1 - heliForwardness;
			magnitude = Mathf.Clamp(magnitude, 0, 1);
			magnitude *= m_turnForceMagnitude * turnMag*turnMag;
			// Both branches take their sign from rightness alone, so the torque is +1 when the aim
			// lies to the right and −1 otherwise, including directly behind.
			if (heliForwardness > 0)
			{
				// turn towards shortest side
				if (heliRightness > 0)
				{
					torqueDir = 1;
				}
				else
				{
					torqueDir = -1;
				}
			}
			else
			{
				if (heliRightness > 0)
				{
					torqueDir = 1;
				}
				else
				{
					torqueDir = -1;
				}
			}
			float turn = torqueDir*magnitude;
			rigidbody.AddTorque(Vector3.up * turn);
			// The cockpit figure's target angle in degrees reaches 60 when the aim is fully
			// sideways.
			heliTargetTurn = torqueDir * 60*Mathf.Abs(heliRightness) * turnMag * turnMag;
		}
		else
		{
			heliTargetTurn = 0;
		}
		
		
		{
			// Adjust mike turn
			m_mikeTurn = Mathf.SmoothStep(m_mikeTurn, heliTargetTurn, 0.3f);
			m_MikeGO.transform.localRotation = m_mikeOriginalRotation * Quaternion.AngleAxis(m_mikeTurn, Vector3.up);
		}
		
		{
			// Yaw damping is applied here with m_turnDrag and again below with 0.6, so the total
			// coefficient is their sum, 1.2 with defaults.
			float damping = -rigidbody.angularVelocity.y * m_turnDrag;
			rigidbody.AddTorque(Vector3.up * damping);
			
			{
				float camForce = 0.5f;
				float cockpitAlpha = 0.04f;
				// The dot products measure lean against the camera axes, and tilt input offsets
				// them by 0.5 per unit, so steering holds a lean instead of being righted away.
				float upRightTorque = Vector3.Dot(transform.up, m_cameraAxisForward) + -m_tilt.y*camForce;
				float upForwardTorque = Vector3.Dot(transform.up, m_cameraAxisRight) + -m_tilt.x*camForce;
				rigidbody.AddTorque(m_cameraAxisForward * -upForwardTorque * selfrightTorque * cockpitAlpha );
				rigidbody.AddTorque( m_cameraAxisRight * upRightTorque * selfrightTorque * cockpitAlpha );
			}
			
			{
				float rzdamping = 0.6f;
				// angularVelocity is in world space, so this and the z block damp spin about the
				// world axes.
				float rolldamping = -rigidbody.angularVelocity.x * rzdamping;
				rigidbody.AddTorque(Vector3.right * rolldamping);
			}
			
			{
				float dampingFactor = 0.6f;
				damping = -rigidbody.angularVelocity.y * dampingFactor;
				rigidbody.AddTorque(Vector3.up * damping); 
			}
			
			{
				float damping2Factor = 0.6f;
				float damping2 = -rigidbody.angularVelocity.z * damping2Factor;
				rigidbody.AddTorque(Vector3.forward * damping2);
			}
		}
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		// Inactive helis ignore collisions. Once a landing-pad touch sets
		// m_suppressCollisionAudio, nothing in this class clears it, so later death and warning
		// handling is skipped.
		if (m_active)
		{
			bool gameOver = false;
			bool gameWarning = false;
			bool gameDeath = false;
			Vector3 impactPoint = Vector3.zero;
			
			foreach(ContactPoint contact in collision.contacts)
			{
				if (m_landingPadGO == contact.otherCollider.gameObject)
				{
					if (m_gameMonitorScript.isLandingPadEnabled())
					{
						m_gameMonitorScript.notifyLandingPadCollision();
						m_suppressCollisionAudio = true;
					}
				}
			}
			
			foreach(ContactPoint contact in collision.contacts)
			{
				// Any contact with SwitchPhysicsMaterial ends handling, after the landing-pad
				// notice has already been sent.
				if (contact.otherCollider != null && contact.otherCollider.sharedMaterial != null && contact.otherCollider.sharedMaterial.name != null && contact.otherCollider.sharedMaterial.name == "SwitchPhysicsMaterial")
				{
					return;
				}
			}
			
			if (!m_suppressCollisionAudio)
			{
				foreach(ContactPoint contact in collision.contacts)
				{
					if (contact.otherCollider != null && contact.otherCollider.sharedMaterial != null && contact.otherCollider.sharedMaterial.name != null && contact.otherCollider.sharedMaterial.name == "DefaultBadPhysicsMaterial")
					{
						if (!gameOver)
						{
							gameOver = true;
							gameDeath = true;
							impactPoint = contact.point;
						}
					}
				}
				// Deaths take precedence; otherwise the first contact that is not the enabled
				// landing pad becomes a warning, once 0.2 seconds have passed.
				if (!gameDeath)
				{
					foreach(ContactPoint contact in collision.contacts)
					{
						if (m_landingPadGO == contact.otherCollider.gameObject && m_gameMonitorScript.isLandingPadEnabled())
						{
							continue;
						}
						if (!gameOver && m_timer  > 0.2f)
						{
							gameOver = true;
							gameWarning = true;
							impactPoint = contact.point;
						}
					}
				}
				if (gameDeath)
				{
					m_deathAudioScript.TriggerSound();
					m_gameMonitorScript.notifyBadCollision();
					m_gameMonitorScript.notifyDeathCollision();
					SparkerScript.instance.requestSpark(impactPoint);
				}
				else if (gameWarning)
				{
					m_collisionAudioScript.TriggerSound();
					m_gameMonitorScript.notifyBadCollision();
					// Markers are reused in a ring: the index wraps from 9 to 0, so the 11th
					// warning respawns the first marker.
					m_penaltyMarkers[m_nextPenaltyMarker].Spawn(gameObject, 0.75f);
					m_nextPenaltyMarker++;
					if (m_nextPenaltyMarker >= m_numberOfPenaltyMarkers)
					{
						m_nextPenaltyMarker = 0;
					}
					SparkerScript.instance.requestSpark(impactPoint);
				}
			}
		}
	}
	
	/// <summary>
	/// FixedUpdate rewrites the volume every step, so the motor falls back to the decaying base
	/// volume from the next step on.
	/// </summary>
	public void deactivate()
	{
		m_active = false;
		if (m_motorHighAudioSource)
		{
			m_motorHighAudioSource.volume = 0;
		}
	}
	
	public void activate()
	{
		m_active = true;
	}
	
	public float GetAltitude()
	{
		// Distance from the last downward ray hit; it keeps its old value when the ray misses.
		return m_currentAltitude;
	}
	
	PenaltyMarkerScript[] m_penaltyMarkers;
	int m_nextPenaltyMarker;
	void OnGUI() {
		// Drawing only on Repaint draws each marker once per frame instead of once per GUI event.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			for (int i = 0; i < m_numberOfPenaltyMarkers; i++)
			{
				m_penaltyMarkers[i].Draw();
			}
		}
	}
}
