/*
 * Finds its own component in the scene on first use and caches it. It then hands both sign-in and
 * the signed-in check to Social.localUser, and logs whatever result the sign-in callback reports.
 */
using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game services, through Social.localUser.
/// </summary>
public class GameServicesManager : MonoBehaviour {

	private static GameServicesManager _instance = null;

	public static GameServicesManager Instance {
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GameServicesManager)) as GameServicesManager;
			}
			if (_instance == null)
				Debug.LogError("GameServicesManager instance not found");

			return _instance;
		}
	}

	public bool IsAuthenticated {
		get { return Social.localUser.authenticated; }
	}

	public void Authenticate ()
	{
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("GameServicesManager: signed in " + success);
		});
	}
}
