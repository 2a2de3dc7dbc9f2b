/*
 * Mode picker whose buttons start a game in Arcade or Challenge mode, while its back button sets
 * the menu state to the main menu.
 */
using UnityEngine;

public class ModeSelectionMenu : Menu
{
	protected override void InitializeMenu()
	{
		base.InitializeMenu();
		// Registers under its ID when a manager exists, then stays inactive until ShowMenu.
		ID = MenuStates.ModeSelectionMenu;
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
	}

	public override void HideMenu()
	{
		base.HideMenu();
		gameObject.SetActive(false);
	}

	public void ArcadeButtonPressed()
	{
		GameManager.Instance.StartGame(GameManager.GameMode.Arcade);
	}

	public void ChallengeButtonPressed()
	{
		GameManager.Instance.StartGame(GameManager.GameMode.Challenge);
	}

	public override void BackButtonPressed()
	{
		base.BackButtonPressed();
		MenuManager.Instance.currentMenuState = MenuStates.MainMenu;
	}

}
