/*
 * Listens to the static Powerup.PickUp event from Start until OnDestroy and branches on the
 * picked-up type. Instance finds the scene object on first use.
 */
using UnityEngine;

public class PowerupManager : MonoBehaviour {


	private static PowerupManager _instance = null;
	
	public static PowerupManager Instance {
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(PowerupManager)) as PowerupManager;
			}
			if (_instance == null)
				Debug.LogError("PowerupManager instance not found");
			
			return _instance;
		}
	}

	void Start ()
	{
		Powerup.PickUp += new System.Action<PUType>(Powerup_PickUp);
	}

	void OnDestroy ()
	{
		Powerup.PickUp -= new System.Action<PUType>(Powerup_PickUp);
	}

	void Powerup_PickUp (PUType type)
	{
		switch (type) {
		case PUType.BioHazard:
		
			break;
		case PUType.Shield:
		
			break;
		}
	}
}
