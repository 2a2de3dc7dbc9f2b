using UnityEngine;

/// <summary>
/// Base of the menus. Each menu registers itself with MenuManager in InitializeMenu, which
/// MenuManager reaches through SendMessage.
/// </summary>
public class Menu : MonoBehaviour
{
	public MenuStates ID;

	public bool ShowDebugGUI
	{
		get { return MenuManager.Instance.ShowDebugGUI; }
	}

	protected virtual void InitializeMenu()
	{
	}

	public virtual void ShowMenu()
	{
	}

	public virtual void HideMenu()
	{
	}

	public virtual void MenuDisplayed()
	{
	}

	public virtual void DrawDebugGUI()
	{
	}

	public virtual void UpdateCoinsOnMenu()
	{
	}

	public virtual void BackButtonPressed()
	{
	}

	public virtual void Update()
	{
	}

	void OnGUI()
	{
		DrawDebugGUI();
	}
}
