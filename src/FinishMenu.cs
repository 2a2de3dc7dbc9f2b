/*
 * Drives the end-of-game screen. It registers itself with MenuManager under FinishMenu and starts
 * hidden. Each time it is shown, it fills the score labels from GameManager and GameDataManager,
 * syncs the two toggles with SoundsManager's volumes, and decides whether to show the rating
 * popup. Its buttons restart in the same mode or exit through GameManager, and its toggles write
 * volumes of 0 or 1 back to SoundsManager.
 */
using UnityEngine;

public class FinishMenu : Menu 
{
	public UnityEngine.UI.Text ScoreText;
	public UnityEngine.UI.Text BestScoreText;
	public UnityEngine.UI.Toggle SoundToggle;
	public UnityEngine.UI.Toggle MusicToggle;
	public GameObject RateupPopup;
	
	protected override void InitializeMenu ()
	{
		base.InitializeMenu ();
		ID = MenuStates.FinishMenu;
		
		if (MenuManager.Instance != null)
			MenuManager.Instance.AddMenu(ID, this);
		
		// Hidden until MenuManager's FinishMenu state begins and calls ShowMenu.
		this.gameObject.SetActive (false);
	}

	public override void ShowMenu ()
	{
		base.ShowMenu ();
		
		this.gameObject.SetActive (true);

		if (ScoreText != null)
		{
			ScoreText.text = GameManager.Instance.Score.ToString ();
		}	

		if (BestScoreText != null)
		{
			// Overwritten just below: Arcade shows BestScore, other modes show
			// BestChallengeScore.
			BestScoreText.text = GameDataManager.Instance.BestScore.ToString ();
			if (GameManager.Instance.Mode == GameManager.GameMode.Arcade)
				BestScoreText.text = GameDataManager.Instance.BestScore.ToString ();
			else
				BestScoreText.text = GameDataManager.Instance.BestChallengeScore.ToString ();
		}

		// Any nonzero stored volume counts as on, so a volume of 0.5 shows the toggle as on.
		SoundToggle.isOn = SoundsManager.Instance.soundEffectsVolume == 0 ? false : true;

		MusicToggle.isOn = SoundsManager.Instance.musicVolume == 0 ? false : true;

		// The popup shows only while no Rateus key is stored and only on even game counts above 4,
		// that is 6, 8, 10 and so on. Counts of 4 or 7 keep it hidden.
		if (!PlayerPrefs.HasKey ("Rateus") && (GameDataManager.Instance.TotalGamesPlayed%2 == 0 && (GameDataManager.Instance.TotalGamesPlayed > 4)))
		{
			RateupPopup.SetActive(true);
		}else
		{
			RateupPopup.SetActive(false);
		}
	}
	
	public override void HideMenu ()
	{
		base.HideMenu ();
		this.gameObject.SetActive (false);
	}
	
	public void PlayAgainClicked ()
	{
		Debug.Log ("PlayAgainClicked");
		GameManager.Instance.StartGame(GameManager.Instance.Mode);
	}
	
	public void HomeClicked ()
	{		
		Debug.Log ("FinishMenu: HomeClicked");
		GameManager.Instance.ExitGame ();
	}


	public void ToggleMusic (bool newValue)
	{
		// Maps the toggle to full or no volume. SetMusicVolume also saves the value to
		// PlayerPrefs.
		float val = newValue == true ? 1 : 0;
		
		Debug.Log ("Music Volume: " + val);
		SoundsManager.Instance.SetMusicVolume(val);
	}

	public void ToggleSound (bool newValue)
	{
		float val = newValue == true ? 1 : 0;

		Debug.Log ("Sound Volume: " + val);
		SoundsManager.Instance.SetSFXVolume(val);
	}

	public override void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			EscapeKeyPressed();
		}
	}
	
	void EscapeKeyPressed()
	{
		
		// Goes straight to MainMenu through the state setter, which closes this menu, rather than
		// popping back to the previous menu.
		MenuManager.Instance.currentMenuState = MenuStates.MainMenu;
	}

	public void RateusYesPressed ()
	{
		// The key is stored before the store page opens, so the check in ShowMenu fails from then
		// on.
		PlayerPrefs.SetInt ("Rateus",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=example.studio.game");

		RateupPopup.SetActive (false);
	}

	public void RateusNoPressed ()
	{
		RateupPopup.SetActive (false);
	}

}
