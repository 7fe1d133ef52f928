// The part Unity's physics engine plays: contacts between the chopper and an object of the scene, typed as commands.
// There is no collision detection; a contact happens only when a command names it, and, as in Unity, none while
// Time.timeScale is 0.
using System.IO;
using UnityEngine;

static class Contacts
{
	// "touch NAME": the chopper meets NAME; "leave NAME": it leaves NAME's trigger volume.
	internal static bool Send(string verb, string name, TextWriter output)
	{
		GameObject target = name == null ? null : GameObject.Find(name);
		GameObject heli = HeliSpawnerScript.getHeli();
		if (target == null)
		{
			output.WriteLine("error: the scene has no object named '" + name + "'");
			return false;
		}
		if (heli == null)
		{
			output.WriteLine("error: there is no chopper in this scene");
			return false;
		}
		if (Time.timeScale == 0f)
		{
			output.WriteLine("error: time is stopped: no contacts while the game is paused");
			return false;
		}
		Collider heliCollider = heli.GetComponent<Collider>();
		Collider targetCollider = target.GetComponent<Collider>();
		if (Scenes.IsTrigger(target))
		{
			foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
				Engine.Send(script, verb == "touch" ? "OnTriggerEnter" : "OnTriggerExit", heliCollider);
			return true;
		}
		if (verb == "leave")
		{
			output.WriteLine("error: '" + name + "' is solid: only a trigger volume can be left");
			return false;
		}
		foreach (MonoBehaviour script in heli.GetComponents<MonoBehaviour>())
			Engine.Send(script, "OnCollisionEnter", Hit(targetCollider, heli.transform.position));
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			Engine.Send(script, "OnCollisionEnter", Hit(heliCollider, heli.transform.position));
		return true;
	}

	static Collision Hit(Collider other, Vector3 point)
	{
		Collision collision = new Collision();
		collision.m_contacts = new[] { new ContactPoint { m_otherCollider = other, m_point = point } };
		return collision;
	}
}
