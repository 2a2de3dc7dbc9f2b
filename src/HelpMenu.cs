/*
 * Help screen that hides the banner ad while open and shows it again on hide, and its back button
 * returns to whichever menu came before it.
 */
using UnityEngine;

public class HelpMenu : Menu
{
	/// <summary>
	/// Registers under HelpMenu when a manager exists, then stays inactive until shown.
	/// </summary>
	protected override void InitializeMenu()
	{
		base.InitializeMenu();
		ID = MenuStates.HelpMenu;
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		gameObject.SetActive(false);
	}

	public override void ShowMenu()
	{
		base.ShowMenu();
		AdsManager.Instance.HideAdMobBannerAd();
		gameObject.SetActive(true);
	}

	public override void DrawDebugGUI()
	{
		base.DrawDebugGUI();
	}

	public override void HideMenu()
	{
		base.HideMenu();
		AdsManager.Instance.ShowAdMobBannerAd();
		gameObject.SetActive(false);
	}

	public override void UpdateCoinsOnMenu()
	{
		base.UpdateCoinsOnMenu();
	}

	public override void BackButtonPressed()
	{
		base.BackButtonPressed();
		MenuManager.Instance.ShowPreviousMenu();
	}

}
