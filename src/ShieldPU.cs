/*
 * Shield pickup that, after the base effects, turns the touching bullet into a helper when it
 * carries FiredBulletScript, then removes itself.
 */
using UnityEngine;

public class ShieldPU : Powerup
{

	// Use this for initialization
	void Start()
	{
		Type = PUType.Shield;
	}

	public override void Pickup(GameObject bullet)
	{
		base.Pickup(bullet);
		if (bullet != null && bullet.GetComponent<FiredBulletScript>() != null)
		{
			bullet.GetComponent<FiredBulletScript>().IAmHelper();
		}
		Destroy(this.gameObject);
	}
}
