/*
 * Loads the level list from an XML text asset and tracks the current level, raising the static
 * OnLevelUpdated event on each change; SoundsManager uses that event to switch music. Outside
 * Challenge mode it listens to GameManager score updates and promotes to a level whose
 * RequiredScore the score has just crossed. Challenge play instead jumps to the level with ID 99.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelsManager : MonoBehaviour {
	LevelsContainor levelsContainor;
	public TextAsset LevelsXML;
	public List<Level> Levels;

	[SerializeField]Level currentLevel;
	public Level CurrentLevel {
		get{ return currentLevel; }
		set{ 
			// Every assignment raises the event, even when the same level is assigned again, as
			// Reset can do.
			currentLevel = value; 
			if(OnLevelUpdated != null)
				OnLevelUpdated(value.LevelID);
		}
	}

	private static LevelsManager _instance = null;

	public static LevelsManager Instance
	{
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelsManager)) as LevelsManager;
			}
			if (_instance == null)
				Debug.LogError("LevelsManager instance not found");
			
			return _instance;
		}
	}

	public static event System.Action<int> OnLevelUpdated; 


	void Awake()
	{
		levelsContainor = LevelsContainor.LoadFromTextAsset(LevelsXML);
		Levels = levelsContainor.Levels;

		// Expects at least one level in the XML, because the first entry is the starting level.
		CurrentLevel = Levels[0];
	}

	void OnDisable ()
	{
		GameManager.OnScoreUpdated -= new System.Action<int,int>(SetCurrentLevelOnScoreUpdate);
	}

	// Use this for initialization
	void OnEnable()
	{
		GameManager.OnScoreUpdated += new System.Action<int,int>(SetCurrentLevelOnScoreUpdate);
	}

	void SetCurrentLevelOnScoreUpdate (int prevScore, int newScore)
	{
		if (GameManager.Instance.Mode == GameManager.GameMode.Challenge)
			return;
		
		// Finds the first level whose threshold lies in (prevScore, newScore]. With thresholds 10
		// and 25, a score going from 8 to 12 picks the 10 level, and 12 to 20 crosses nothing. A
		// jump from 8 to 30 takes whichever of the two is listed first.
		Level tempLevel = Levels.Find((Level lvl) => { 
			return lvl.LevelSettings.RequiredScore > prevScore && lvl.LevelSettings.RequiredScore <= newScore;
		});

		if (tempLevel != null)
		{
			if(currentLevel.LevelID != tempLevel.LevelID)
			{
				Debug.Log("Level Upgraded: " + tempLevel.LevelID);
				CurrentLevel = tempLevel;
				GameDataManager.Instance.HighestLevelAchieved = tempLevel.LevelID;
			}
		}
	}

	public void Reset ()
	{
		CurrentLevel = Levels[0];
	}

	public void StartChallengingLevel ()
	{
		Level tempLevel = Levels.Find((Level lvl) => { 
			// The challenge level is found by the fixed ID 99. If the XML has none, the current
			// level stays.
			return lvl.LevelID == 99;
		});

		if (tempLevel != null)
		{
			if(currentLevel.LevelID != tempLevel.LevelID)
			{
				Debug.Log("Level Upgraded: " + tempLevel.LevelID);
				CurrentLevel = tempLevel;
			}
		}
	}
}
