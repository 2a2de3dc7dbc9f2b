/*
 * Runs the game's lifecycle as a state machine built on StateImplementor: five State objects, each
 * with begin, update and end callbacks, are created in Awake and the machine enters
 * GamePreStarted. Other objects drive it through the public methods such as StartGame, PauseGame
 * and GameOver, each of which calls UpdateState, which also raises the static OnGameStateChanged
 * event. The callbacks coordinate the player, spawner, level and menu singletons and send final
 * scores to GameDataManager. Score changes are announced through OnScoreUpdated.
 */
using UnityEngine;
using System;

public class GameManager : StateImplementor
{

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            if (_instance == null)
            {
                Debug.LogError("GameManager instance not found");
               
            }
            return _instance;
        }
    }

    int score=0;
    public int Score
    {
        get { return score; }
        set
        {
            // Handlers get the old and new values before the field is written, so reading Score
            // inside a handler still yields the old value.
            if (OnScoreUpdated != null)
            {
                OnScoreUpdated(score, value);
            }
            score = value;
        }
    }

    public bool PlayershouldMove = false;
    
    private static GameManager _instance = null;
    public enum GameState
    {
        GamePreStarted,     //0
        GameStarted,        //1//Game Started Scores Are Reset.
        GamePlaying,        //2//Game In Progress.
        GamePaused,         //3//Game on pause.  
        GameFinished,       //4//Game over.  
    }


    State GamePreStarted;
    State GameStarted;
    State GamePlaying;
    State GamePaused;
    State GameFinished;

    public enum GameMode
    { 
        Arcade,
        Challenge
    }
    public GameMode Mode;

    protected override void UpdateState(State newState)
    {
        base.UpdateState(newState);
        // Raised after base.UpdateState on every call, with newState's id cast to GameState.
        if (OnGameStateChanged != null)
        {
            OnGameStateChanged((GameState)newState.StateId);
        }
    }

    public static event Action<GameState> OnGameStateChanged;
    public static event Action<int, int> OnScoreUpdated;


    void InitializeStates()
    {
        // Ids come from count in creation order, 0 to 4, and must equal the GameState values:
        // GamePaused gets 3, which casts to GameState.GamePaused; reordering either side sends the
        // wrong state to OnGameStateChanged listeners.
        int count = 0;
        GamePreStarted = new State("GamePreStarted", count);//0
        GamePreStarted.OnStateBegin = GamePreStarted_Begin;
        GamePreStarted.Update = GamePreStarted_Update;
        GamePreStarted.OnStateEnded = GamePreStarted_End;

       
        count++;//1
        GameStarted = new State("GameStarted", count);
        GameStarted.OnStateBegin = GameStarted_Begin;
        GameStarted.Update = GameStarted_Update;
        GameStarted.OnStateEnded = GameStarted_End;

        count++;//2
        GamePlaying = new State("GamePlaying", count);
        GamePlaying.OnStateBegin = GamePlaying_Begin;
        GamePlaying.Update = GamePlaying_Update;
        GamePlaying.OnStateEnded = GamePlaying_End;


        count++;//3
        GamePaused = new State("GamePaused", count);
        GamePaused.OnStateBegin = GamePaused_Begin;
        GamePaused.Update = GamePaused_Update;
        GamePaused.OnStateEnded = GamePaused_End;


        count++;//4
        GameFinished = new State("GameFinished", count);
        GameFinished.OnStateBegin = GameFinished_Begin;
        GameFinished.Update = GameFinished_Update;
        GameFinished.OnStateEnded = GameFinished_End;












        count++;
   

        // Entering the first state here runs GamePreStarted_Begin during Awake, so PlayerScript
        // and MenuManager instances are reached this early.
        UpdateState(GamePreStarted);
    }    //Initiliaze


    void GamePreStarted_Begin()
    {
        // A deactivated player object is switched back on and its bullet deactivated.
        if (!PlayerScript.Instance.isActiveAndEnabled)
        {
            PlayerScript.Instance.gameObject.SetActive(true);
            PlayerScript.Instance.DeactivateBullet();
        }
        if (MenuManager.Instance.currentMenuState != MenuStates.MainMenu)
        {
            MenuManager.Instance.currentMenuState = MenuStates.MainMenu;
        }
    }
    void GamePreStarted_Update()
    {

    }
    bool GamePreStarted_End(State newState)
    {
        // Returns true only when the next state is GameStarted.
        if (newState == GameStarted)
        {
            return true;
        }
        return false;
    }

    void GameStarted_Begin()
    {
        // Assigning through the property fires OnScoreUpdated with the previous score and 0.
        Score = 0;
        PlayerScript.Instance.Init();
        SpawnerScript.Instance.Init();
        // Challenge keeps the level that StartGame has just set.
        if (Mode == GameMode.Arcade)
            LevelsManager.Instance.Reset();

    }
    void GameStarted_Update()
    {
        // Started lasts a single update. Its Begin callback has already reset the score, player,
        // spawner and, in Arcade, the levels.
        UpdateState(GamePlaying);

    }
    bool GameStarted_End(State newState)
    {
        if (newState == GamePlaying)
        {
            // Counted only on the move into GamePlaying; the setter saves at once.
            GameDataManager.Instance.TotalGamesPlayed += 1;
            return true;
        }
      
        return false;
    }

    void GamePlaying_Begin()
    {
        if (MenuManager.Instance.currentMenuState != MenuStates.HUDMenu)
        {
            MenuManager.Instance.currentMenuState = MenuStates.HUDMenu;
        }
    }
    void GamePlaying_Update()
    {
    }
    bool GamePlaying_End(State newState)
    {
        // Returns false only for GameStarted; pausing, finishing and exiting all return true.
        if (newState != GameStarted)
        {
            return true;
        }
   
        return false;
    }

    void GamePaused_Begin()
    {
        // A time scale of 0 halts time-scaled updates and physics; GamePaused_End restores 1
        // whichever state follows.
        Time.timeScale = 0;
    }
    void GamePaused_Update()
    {

    }
    bool GamePaused_End(State newState)
    {
        Time.timeScale = 1;
        return true;
    }


    void GameFinished_Begin()
    {
        SpawnerScript.Instance.Reset();

        // The setters keep only a higher value, so submitting every final score is enough to track
        // each mode's best.
        if (Mode == GameMode.Arcade)
        {
            GameDataManager.Instance.BestScore = score;
        }
        else
        {
            GameDataManager.Instance.BestChallengeScore = score;
        }
      
        MenuManager.Instance.currentMenuState = MenuStates.FinishMenu;
        // Levels are reset in both modes, after the score has been submitted.
        LevelsManager.Instance.Reset();

    }
    void GameFinished_Update()
    {

    }
    bool GameFinished_End(State newState)
    {
        // Only a restart or a return to the idle state returns true.
        if (newState == GameStarted || newState == GamePreStarted)
        {
            
            return true;
        }
        return false;
    }






    protected override void Awake()
    {
        base.Awake();
        // Removed again in OnDestroy so the static event does not keep calling a destroyed object.
        LevelsManager.OnLevelUpdated += HandleOnLevelUpdated;
        InitializeStates();
       
      
        

    }

    void OnDestroy()
    {
        LevelsManager.OnLevelUpdated -= HandleOnLevelUpdated;
    }

    void HandleOnLevelUpdated (int newLevel)
    {
        // Movement starts at level 4: level 3 gives false, level 4 gives true.
        PlayershouldMove = newLevel > 3;
    }

    public ParticleSystem HitEnemyParticles;

    public ParticleSystem HitWallParticles;


    /////////////////////////////////// PUBLIC METHODS TO BE USED BY DIFFERENT OBJECTS ////////////////////////



    public void StartGame(GameMode newMode)
    {
        // Mode is set before the transition because GameStarted_Begin and GameFinished_Begin
        // branch on it; Arcade allows a combo of 5, Challenge 1 and starts the challenge level
        // here.
        Mode = newMode;
        if(Mode == GameMode.Arcade)
        {
            PlayerScript.Instance.MaxCombo = 5;
        }
        else
        {
            PlayerScript.Instance.MaxCombo = 1;
            LevelsManager.Instance.StartChallengingLevel();
        }
        UpdateState(GameStarted);
    }

    public void GameOver()
    {
        UpdateState(GameFinished);
    }

    public void ExitGame()
    {
        UpdateState(GamePreStarted);
    }

     
    public void PauseGame()
    {
        UpdateState(GamePaused);
    }

    public void ResumeGame()
    {
        // Leaving the paused state runs GamePaused_End, which restores Time.timeScale.
        UpdateState(GamePlaying);
    }


    public void ContinuePlaying()
    {  
    }

    
}
