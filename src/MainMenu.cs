/*
 * Title screen that routes the play and help buttons by setting the manager's menu state and maps
 * the sound and music toggles onto volumes. It also opens the platform leaderboard and achievement
 * views and asks for confirmation before quitting on escape.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class MainMenu : Menu
{
	public Toggle SoundToggle;
	public Toggle MusicToggle;
	/// <summary>
	/// Registers under MainMenu when a manager exists and starts hidden.
	/// </summary>
	protected override void InitializeMenu()
	{
		base.InitializeMenu();
		ID = MenuStates.MainMenu;
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		gameObject.SetActive(false);
	}

	public override void ShowMenu()
	{
		base.ShowMenu();
		gameObject.SetActive(true);
		// A toggle shows on whenever its volume is nonzero, so a volume of 0.4 shows on.
		SoundToggle.isOn = SoundsManager.Instance.soundEffectsVolume == 0 ? false : true;
		MusicToggle.isOn = SoundsManager.Instance.musicVolume == 0 ? false : true;
	}

	public override void DrawDebugGUI()
	{
		base.DrawDebugGUI();
	}

	public override void HideMenu()
	{
		base.HideMenu();
		gameObject.SetActive(false);
	}

	public void PlayButtonClicked()
	{
		MenuManager.Instance.currentMenuState = MenuStates.ModeSelectionMenu;
	}

	public void HelpButtonClicked()
	{
		MenuManager.Instance.currentMenuState = MenuStates.HelpMenu;
	}

	public void ToggleMusic(bool newValue)
	{
		// The toggles give only full volume (1) or mute (0).
		float val = newValue ? 1 : 0;
		SoundsManager.Instance.SetMusicVolume(val);
	}

	public void ToggleSound(bool newValue)
	{
		float val = newValue ? 1 : 0;
		SoundsManager.Instance.SetSFXVolume(val);
	}

	public void LeaderboardButtonClicked()
	{
		// Authentication is requested when missing, but the leaderboard view opens right after it
		// either way.
		if (!GameServicesManager.Instance.IsAuthenticated)
		{
			GameServicesManager.Instance.Authenticate();
		}
		Social.ShowLeaderboardUI();
	}

	public void AchievementsButtonClicked()
	{
		if (!GameServicesManager.Instance.IsAuthenticated)
		{
			GameServicesManager.Instance.Authenticate();
		}
		Social.ShowAchievementsUI();
	}

	public override void Update()
	{
		if (Time.timeScale != 0 && Input.GetKeyUp(KeyCode.Escape))
		{
			EscapeKeyPressed();
		}
	}

	void EscapeKeyPressed()
	{
		// A timeScale of 0 skips the escape check in Update, so no second dialog opens while this one is up.
		Time.timeScale = 0;
		MobileNativeDialog dialog = new MobileNativeDialog("Exit Game", "Do you really want to Quit?");
		dialog.OnComplete += OnExitGameDialogClose;
	}

	void OnExitGameDialogClose(MNDialogResult result)
	{

		switch (result)
		{
			case MNDialogResult.YES:
				// Application.Quit is ignored inside the Unity editor.
				Application.Quit();
				break;
			case MNDialogResult.NO:
				break;
		}
		// Runs for every result, so declining resumes the paused game.
		Time.timeScale = 1;
	}
}
