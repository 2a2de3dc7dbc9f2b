/// <summary>
/// Keys that each menu registers under and that currentMenuState is set to.
/// </summary>
public enum MenuStates
{
	MainMenu,HelpMenu,HUDMenu,ModeSelectionMenu,FinishMenu
}
