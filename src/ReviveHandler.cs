/*
 * When the player dies, the game pauses and a native yes/no dialog asks whether to continue. Yes
 * reinitialises the spawner and the player and resumes the game. No resumes the game and then
 * calls PlayerScript.Die.
 */
using UnityEngine;

public class ReviveHandler : MonoBehaviour {

	private static ReviveHandler _instance = null;
	
	public static ReviveHandler Instance {
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(ReviveHandler)) as ReviveHandler;
			}
			if (_instance == null)
				Debug.LogError("ReviveHandler instance not found");
			
			return _instance;
		}
	}


	// Use this for initialization
	void Awake () {
		// Subscribed in Awake and removed in OnDestroy, so the handler stays active while the
		// object is disabled.
		DeathScript.OnDeath+=new System.Action(DeathScript_OnDeath);
	}

	void OnDestroy ()
	{
		DeathScript.OnDeath-=new System.Action(DeathScript_OnDeath);
	}
	
	void DeathScript_OnDeath ()
	{
		// The game stands still while the player chooses.
		GameManager.Instance.PauseGame();
		MobileNativeDialog dialog = new MobileNativeDialog("Revive", "Continue this game?");
		dialog.OnComplete += OnReviveDialogClose;
	}

	void OnReviveDialogClose (MNDialogResult result)
	{
		switch (result)
		{
			case MNDialogResult.YES:
				Revive();
				break;
			case MNDialogResult.NO:
				ReviveCanceled();
				break;
		}
	}

	internal void Revive ()
	{
		VideoCompleted();
	}

	private void VideoCompleted ()
	{
		SpawnerScript.Instance.Init();
		PlayerScript.Instance.Init ();
		GameManager.Instance.ResumeGame();
	}

	internal void ReviveCanceled ()
	{
		GameManager.Instance.ResumeGame ();
		PlayerScript.Instance.Die ();
	}
}
