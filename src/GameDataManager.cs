/*
 * Keeps four lifetime player statistics in fields backed by PlayerPrefs: best Arcade score, best
 * Challenge score, games played and highest level. Awake either loads the saved values into the
 * fields or, when clearAllData is set, wipes saved data. Every setter that changes a value calls
 * Save, which writes all four keys, so no separate save call is needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDataManager : MonoBehaviour
{
    public static GameDataManager Instance
    {
        // The first access searches the scene and caches the result; if none exists, an error is
        // logged and null is returned.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameDataManager)) as GameDataManager;
            }
            if (_instance == null)
            {
                Debug.LogError("GameDataManager instance not found");

            }
            return _instance;
        }
    }
    private static GameDataManager _instance = null;

    // Highscores and other total ingame statistics, which are good to have for the player.
    // It can be used to define achievements etc.
    private int bestScore;
    public int BestScore
    {
        get { return bestScore; }
        set
        {
            // Only a strictly higher value is kept and saved: with a best of 120, assigning 90 or
            // 120 changes and writes nothing.
            if(value > bestScore)
            {
                bestScore = value;
                Save();
            }
        }
    }

    private int bestChallengeScore;
    public int BestChallengeScore
    {
        get { return bestChallengeScore; }
        set
        {
            if (value > bestChallengeScore)
            {
                bestChallengeScore = value;
                Save();
            }
        }
    }


    private int totalGamesPlayed;
    public int TotalGamesPlayed
    {
        get { return totalGamesPlayed; }
        set
        {
            // Unlike the best values, any assignment is stored and saved, even a lower or equal
            // one.
            totalGamesPlayed = value;
            Save();
        }
    }


    private int highestLevelAchieved;
    public int HighestLevelAchieved
    {
        get { return highestLevelAchieved; }
        set
        {
            if(value > highestLevelAchieved)
            {
                highestLevelAchieved = value;
                Save();
            }
        }
    }


    public bool clearAllData = false;



    // --------------------------------------------------------------------------
    private void Load()
    {
        // Load in all our saved data.
        totalGamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayed", totalGamesPlayed);
        // Each read falls back to the field's current value, so a missing key leaves that field
        // unchanged.
        bestScore = PlayerPrefs.GetInt("BestScore", bestScore);
        bestChallengeScore = PlayerPrefs.GetInt("BestChallengeScore", bestChallengeScore);
        highestLevelAchieved = PlayerPrefs.GetInt("HighestLevel", highestLevelAchieved);
    }

    // --------------------------------------------------------------------------
    private void Save()
    {
        // Save all our data.
        PlayerPrefs.SetInt("TotalGamesPlayed", totalGamesPlayed);
        PlayerPrefs.SetInt("BestChallengeScore", bestChallengeScore);
        PlayerPrefs.SetInt("BestScore", bestScore);
        PlayerPrefs.SetInt("HighestLevel", highestLevelAchieved);
    }

    private void Awake()
    {
        if (clearAllData)
        {
            // DeleteAll removes every PlayerPrefs key of the app, not just these four, and Load is
            // skipped so the fields stay at 0.
            PlayerPrefs.DeleteAll();
        }
        else
        {
            Load();
        }
    }

}
