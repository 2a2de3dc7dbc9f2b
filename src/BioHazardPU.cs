/*
 * Powerup that, once touched, clears every enemy through the spawner, starts a fresh spawn and
 * then removes itself.
 */
using UnityEngine;

public class BioHazardPU : Powerup
{

	// Use this for initialization
	void Start()
	{
		Type = PUType.BioHazard;
	}

	public override void Pickup(GameObject bullet)
	{
		base.Pickup(bullet);
		SpawnerScript.Instance.DestroyAllEneimes();
		SpawnerScript.Instance.Spawn();
		Destroy(this.gameObject);
	}

	public override void Activate()
	{
		base.Activate();
	}

	public override void Deactivate()
	{
		base.Deactivate();
	}
}
