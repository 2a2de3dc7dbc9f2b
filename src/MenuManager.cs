/*
 * Runs the UI as a state machine over MenuStates. Each state gets a State object whose begin
 * callback shows its Menu and pushes the state on menuStack, and whose end callback hides it. In
 * Awake, Initialize sends InitializeMenu to every Menu in the scene so each one registers through
 * AddMenu; only then is MainMenu entered. Setting currentMenuState records the state being left,
 * raises OnMenuStateChanged and passes the new State to the base class's UpdateState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MenuManager :  StateImplementor {
	private static MenuManager	instance = null;

	private Menu currentMenu;
	public Menu CurrentMenu {
		get{ return currentMenu; }
	}

	public bool ShowDebugGUI;
	private Dictionary<MenuStates, Menu> menuDict;
	public Stack menuStack;
	private State[] menuStatesObjects;
	private MenuStates _currentMenuState;

	private MenuStates _previousMenuState;
	public MenuStates currentMenuState
	{
		get{ return _currentMenuState;}
		set { 
			// The old value is saved first so previousMenuState holds the state being left.
			_previousMenuState = _currentMenuState;
			_currentMenuState = value; 
			UpdateMenuState(_currentMenuState);

			Debug.Log (" @--------- Current Menu State : " + currentState.Name);
		}
	}

	public MenuStates previousMenuState{ get{ return _previousMenuState;}}

	public MenuStates lastMenuPopID;

	public static event System.Action<MenuStates> OnMenuStateChanged;

	public static MenuManager Instance {
		get{
			if (instance == null) {
				if ((FindObjectOfType (typeof(MenuManager)) as MenuManager) != null) {
					instance = FindObjectOfType (typeof(MenuManager)) as MenuManager;
				}
			}

			return instance;
		}
	}

	protected override void Awake() {
		base.Awake();
		Initialize();

		// Initialize must come first, because UpdateMenuState needs menuDict and the MainMenu
		// begin callback needs its menu registered.
		currentMenuState = MenuStates.MainMenu;
	}
	
	public void Initialize()
	{
		// Because of the menuDict null check, repeated calls do nothing after the first.
		if ( menuDict == null ) {
			menuStack = new Stack();
			menuDict = new Dictionary<MenuStates, Menu>();
			IntializeStates();
			Menu[] arrMenu = FindObjectsOfType(typeof(Menu)) as Menu[];
			foreach ( var item in arrMenu) {
				// SendMessage reaches the protected InitializeMenu override, and
				// DontRequireReceiver skips objects that lack one. Each menu then calls AddMenu,
				// which relies on menuDict being created above.
				item.gameObject.SendMessage("InitializeMenu", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void AddMenu(MenuStates ID,Menu aMenu)
	{
		if ( aMenu != null ) {
			// On a duplicate ID the error is logged and the first registered menu is kept.
			if ( menuDict.ContainsKey(ID) ) { 
				Debug.LogError ("Menu ID "+ ID.ToString () +" already exists in MenuManager Dictionary");
			}
			else
			{
				menuDict.Add(ID, aMenu);
			}
		}
		else
		{
			Debug.LogError("Trying to add an invalid menu to MenuManager, either menuobj or ID was NULL");
		}
	}

	private void OpenMenu(MenuStates menuID)
	{
		if (menuDict.ContainsKey(menuID)) {
			menuDict[menuID].ShowMenu();
			currentMenu = menuDict[menuID];
			menuDict[menuID].MenuDisplayed();
		}
		else
		{
			// An unregistered ID leaves currentMenu unchanged.
			Debug.LogError ("Menu ID "+menuID+ " does NOT exist in MenuManager Dictionary");
		}
	}

	private void CloseMenu(MenuStates menuID)
	{

		if (menuDict.ContainsKey(menuID)) {
			menuDict[menuID].HideMenu();
		}
		else
		{
			Debug.LogError ("Menu ID "+menuID.ToString ()+ " does NOT exist in MenuManager Dictionary");
		}
	}

	private void IntializeStates ()
	{		
		// The array is indexed by the enum's integer value, so the (int) casts here and in
		// UpdateMenuState match only while MenuStates counts up from 0 in declaration order.
		menuStatesObjects = new State[System.Enum.GetNames(typeof(MenuStates)).Length];
		
		for (int i = 0; i < menuStatesObjects.Length; i++) {
			menuStatesObjects [i] = new State (System.Enum.GetNames(typeof(MenuStates)) [i]);
		}
		
		//Main Menu
		menuStatesObjects [(int)MenuStates.MainMenu].OnStateBegin = MainMenu_OnSelect;
		menuStatesObjects [(int)MenuStates.MainMenu].OnStateEnded = MainMenu_OnEnd;
		
		//GameMenu
		menuStatesObjects [(int)MenuStates.HUDMenu].OnStateBegin = HUDMenu_OnSelect;
		menuStatesObjects [(int)MenuStates.HUDMenu].OnStateEnded = HUDMenu_OnEnd;

		//FinishMenu
		menuStatesObjects [(int)MenuStates.FinishMenu].OnStateBegin = FinishMenu_OnSelect;
		menuStatesObjects [(int)MenuStates.FinishMenu].OnStateEnded = FinishMenu_OnEnd;
		
		//Mode Selection Menu
		menuStatesObjects [(int)MenuStates.ModeSelectionMenu].OnStateBegin = ModeSelectionMenu_OnSelect;
		menuStatesObjects [(int)MenuStates.ModeSelectionMenu].OnStateEnded = ModeSelectionMenu_OnEnd;
		
		//Help Menu
		menuStatesObjects [(int)MenuStates.HelpMenu].OnStateBegin = HelpMenu_OnSelect;
		menuStatesObjects [(int)MenuStates.HelpMenu].OnStateEnded = HelpMenu_OnEnd;	
	}

	private void MainMenu_OnSelect ()
	{
		OpenMenu(MenuStates.MainMenu);
		// Every begin callback pushes its own state, so the top of menuStack is the menu just
		// opened.
		menuStack.Push (MenuStates.MainMenu);
	}
	
	private bool MainMenu_OnEnd (State newState)
	{
		CloseMenu(MenuStates.MainMenu);
		return true;
	}

	private void HUDMenu_OnSelect ()
	{
		OpenMenu(MenuStates.HUDMenu);
		menuStack.Push (MenuStates.HUDMenu);
	}

	
	private bool HUDMenu_OnEnd (State newState)
	{
		CloseMenu(MenuStates.HUDMenu);
		return true;
	}

	private void FinishMenu_OnSelect ()
	{
		OpenMenu(MenuStates.FinishMenu);		
		menuStack.Push (MenuStates.FinishMenu);
	}

	private bool FinishMenu_OnEnd (State newState)
	{
		CloseMenu(MenuStates.FinishMenu);
		return true;
	}

	private void ModeSelectionMenu_OnSelect ()
	{
		OpenMenu(MenuStates.ModeSelectionMenu);
		menuStack.Push (MenuStates.ModeSelectionMenu);
	}
	
	private bool ModeSelectionMenu_OnEnd (State newstate)
	{
		CloseMenu(MenuStates.ModeSelectionMenu);
		return true;
	}

	private void HelpMenu_OnSelect ()
	{
		OpenMenu(MenuStates.HelpMenu);
		menuStack.Push (MenuStates.HelpMenu);
	}
	
	private bool HelpMenu_OnEnd (State newstate)
	{
		CloseMenu(MenuStates.HelpMenu);
		return true;
	}
	

	private void UpdateMenuState(MenuStates newState)
	{		
		if(menuDict != null)
		{
			if(OnMenuStateChanged != null)
				OnMenuStateChanged(newState);
			
			// Listeners are notified before UpdateState runs the State callbacks.
			UpdateState (menuStatesObjects[(int)newState]);
		}else
		{
			Debug.LogError ("MenuDictionary is null");
		}
	}
	public void ShowPreviousMenu()
	{
		if(menuDict != null)
		{
			// Pops twice: first the current menu, then the one beneath it, which the setter
			// re-enters and pushes again. A stack of Main, ModeSelection, Help returns to
			// ModeSelection and leaves Main, ModeSelection. The stack needs at least two entries,
			// or Stack.Pop throws.
			lastMenuPopID = (MenuStates)menuStack.Pop();

			currentMenuState = (MenuStates)menuStack.Pop();
		} 
	}

	public void openMainMenu ()
	{
		if(menuDict != null)
		{
			lastMenuPopID =  MenuStates.MainMenu;

			// Clearing first leaves only the MainMenu entry that the setter pushes.
			menuStack.Clear();

			currentMenuState = MenuStates.MainMenu;
		} 
	}
}
