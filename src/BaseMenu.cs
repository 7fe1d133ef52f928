using UnityEngine;

public class BaseMenu {
	public BaseMenu() {

	}

	public virtual void Initialise () {
	}
	
	/// <summary>
	/// Resetting here makes every entry fade in again from zero.
	/// </summary>
	public virtual void Enter () {
		m_baseAlpha = 0f;
		m_baseTimer = 0f;
	}
	
	public virtual void Exit () {
		
	}
	
	public virtual BaseMenu Update (float timeDelta) {
		
		m_baseTimer += timeDelta;
		
		//NOTE: this base alpha should probably also be an on-screen thing as well so all menus aren't forced
		// to asynchronously animate.
		
		m_baseAlpha += timeDelta * 3.3333333f; //HACK: magic fade in speed 
		// At 3.333 per second, the fade reaches full opacity about 0.3 seconds after Enter.
		if(m_baseAlpha > 1.0f) {
			m_baseAlpha = 1.0f;
		}
		
		return null;
	}
	
	public virtual void Draw () {
		
	}
	
	protected float m_baseAlpha;
	protected float m_baseTimer;
}
