/*
 * In-game heads-up display showing score, combo multiplier and wave banners, with an escape-key
 * dialog to end the run. ShowMenu first writes the current values into the labels and then
 * subscribes to the score, combo and level events. HideMenu removes those same handlers, so each
 * show must be paired with a hide or every update would arrive twice. Escape pauses time and
 * background sound until the dialog answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDMenu : Menu
{
	public Text scoreText;
	public Text comboText;
	public Text levelText;
	public GameObject ComboPanel;
	public Color newColorValue;

	protected override void InitializeMenu()
	{
		base.InitializeMenu();
		ID = MenuStates.HUDMenu;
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
		SetScoreValue(0, GameManager.Instance.Score);
		// The first game ever played shows the aiming instructions before the wave banner, while
		// later games show the wave-1 banner only at level 0.
		if (GameDataManager.Instance.TotalGamesPlayed == 1)
		{
			StartCoroutine(ShowFirstTimeInstruction());
		}
		else if (LevelsManager.Instance.CurrentLevel.LevelID == 0)
		{
			ShowLevelText(0);
		}
		else
		{
			HideLevelText();
		}
		SetComboValue(PlayerScript.Instance.ScoreCombo);
		GameManager.OnScoreUpdated += SetScoreValue;
		PlayerScript.OnScoreComboUpdated += SetComboValue;
		LevelsManager.OnLevelUpdated += OnLevelUpdated;
	}

	void OnLevelUpdated(int levelID)
	{
		ShowLevelText(levelID);
	}

	void ShowLevelText(int levelID)
	{
		// Challenge mode shows no wave text at all.
		if (GameManager.Instance.Mode == GameManager.GameMode.Challenge)
		{
			levelText.text = string.Empty;
			return;
		}
		levelText.text = "wave " + (levelID + 1); // levelID 0 (wave 1) // levelID 1 (wave 2)
		// Fades in over one second, ignoring time scale, and Invoke schedules the fade-out two
		// seconds later.
		levelText.CrossFadeAlpha(1, 1, true);
		Invoke("HideLevelText", 2);
	}

	IEnumerator ShowFirstTimeInstruction()
	{
		levelText.text = "Tap and Hold Anywhere to Aim \nand \n Release to Fire";
		// The instructions fade out over ten seconds while the coroutine waits the same ten, and
		// then the wave-1 banner replaces them.
		levelText.CrossFadeAlpha(0, 10, true);
		yield return new WaitForSeconds(10);
		ShowLevelText(0);
	}

	void HideLevelText()
	{
		levelText.CrossFadeAlpha(0, 1, true);
	}

	void SetComboValue(int scoreCombo)
	{
		// A combo under 2 hides the panel, and a combo of 3 shows "x3".
		if (scoreCombo < 2)
		{
			ComboPanel.SetActive(false);
			return;
		}
		ComboPanel.SetActive(true);
		comboText.text = "x" + scoreCombo;
	}

	/// <summary>
	/// Matches the score event's two-argument shape, and only the new score is shown.
	/// </summary>
	void SetScoreValue(int prevScore, int newScore)
	{
		if (scoreText != null)
		{
			scoreText.text = newScore.ToString();
		}
	}

	public override void DrawDebugGUI()
	{
		base.DrawDebugGUI();
		if (ShowDebugGUI)
		{
			if (GUI.Button(new Rect(10, 10, 100, 50), "Bot"))
			{
				PlayerScript.Instance.HelperBullet();
			}
			if (GUI.Button(new Rect(Screen.width - 110, 10, 100, 50), "Big Bang"))
			{
				SpawnerScript.Instance.DestroyAllEneimes();
			}
		}
	}

	public override void HideMenu()
	{
		GameManager.OnScoreUpdated -= SetScoreValue;
		PlayerScript.OnScoreComboUpdated -= SetComboValue;
		LevelsManager.OnLevelUpdated -= OnLevelUpdated;
		base.HideMenu();
		gameObject.SetActive(false);
	}

	public override void Update()
	{
		base.Update();
		if (Time.timeScale != 0 && Input.GetKeyUp(KeyCode.Escape))
		{
			EscapeKeyPressed();
		}
	}

	void EscapeKeyPressed()
	{
		// A zero time scale both freezes gameplay and stops Update from opening another dialog.
		Time.timeScale = 0;
		SoundsManager.Instance.PauseCurrentBGSound();
		MobileNativeDialog dialog = new MobileNativeDialog("End Current Game", "Confirm Game End?");
		dialog.OnComplete += OnEndGameDialogClose;
	}

	void OnEndGameDialogClose(MNDialogResult result)
	{

		switch (result)
		{
			// Time and music are restored before GameOver, so the game-over flow starts unpaused.
			case MNDialogResult.YES:
				Time.timeScale = 1;
				SoundsManager.Instance.ResumeCurrentBGSound();
				GameManager.Instance.GameOver();
				break;
			case MNDialogResult.NO:
				Time.timeScale = 1;
				SoundsManager.Instance.ResumeCurrentBGSound();
				break;
		}

	}
}
