/*
 * Base falling pickup that moves down each physics step. When touched by something on the player's
 * layer, it spawns the wall-hit particles, raises the static PickUp event with its type and lets
 * subclasses add their own effects.
 */
using System;
using UnityEngine;

public enum PUType
{
	BioHazard,
	Shield
}

public class Powerup : MonoBehaviour
{
	public static event Action<PUType> PickUp;

	public float horizontalTimeDelta;
	public float movingSpeed;
	internal PUType Type;
	float currentTime;
	int rightMovement = 1;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == PlayerScript.Instance.gameObject.layer)
		{
			Pickup(other.gameObject);
		}
	}

	public virtual void Pickup(GameObject other)
	{
		GameObject gameObj = Instantiate(GameManager.Instance.HitWallParticles.gameObject, transform.position, transform.rotation) as GameObject;
		// The particle copy is destroyed once the effect's duration elapses.
		Destroy(gameObj, GameManager.Instance.HitWallParticles.duration);
		if (PickUp != null)
		{
			PickUp(Type);
		}
	}

	public virtual void Activate()
	{

	}

	public virtual void Deactivate()
	{

	}

	public override string ToString()
	{
		return "Powerup Type: " + Type.ToString();
	}

	void FixedUpdate()
	{
		// The speed is in units per second, and inside FixedUpdate deltaTime returns the fixed
		// step.
		transform.Translate(Vector3.down * movingSpeed * Time.deltaTime);
	}
}
