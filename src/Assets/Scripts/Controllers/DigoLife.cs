/*
 * DigoLife holds the player's progress, language and sound setting in static state, loads scenes
 * by name, and hands back-key presses and store results to callbacks. Init reads the settings and
 * progress from PlayerPrefs once; the setters and SaveGame write them back. A screen calls
 * ScreenInit with its back handler and OnScreenLoaded once ready; only after that does Update call
 * the handler when Escape is pressed. Purchase results change the lives count and save before any
 * callback runs.
 */
using System;
using IxradexFramework;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Состояние игры, её настройки и переходы между экранами.
/// </summary>
public static class DigoLife
{
    #region Private Properties
    /// <summary>
    /// A repeated Init does nothing, so saved values never overwrite what changed in memory.
    /// </summary>
    private static bool _inited = false;
    /// <summary>
    /// False from ScreenInit until OnScreenLoaded, which keeps the back key off while a screen
    /// loads.
    /// </summary>
    private static bool _screenLoaded = false;
    private static Action _backPressed;

    private static Action _bought10Lives;
    private static Action<string> _failed10Lives;
    private static Action _bought3Lives;
    #endregion

    #region Public Properties
    public static UserState UserState { get; private set; } = new UserState();
    public static GameLife GameLife { get; private set; } = new GameLife();
    public static GameLanguages Language { get; private set; } = GameLanguages.Russian;
    public static bool SoundEnabled { get; private set; } = true;
    #endregion

    #region Public Methods

    // Loads the saved state, once
    public static void Init()
    {
        if (_inited) { return; }
        _inited = true;

        // With nothing saved, the language is Russian and sound is on.
        Language = (GameLanguages)PlayerPrefs.GetInt("Language", (int)GameLanguages.Russian);
        SoundEnabled = PlayerPrefs.GetInt("Sound", 1) == 1;
        // Volume 0 mutes all sound; the setting stays muted across runs through the saved key.
        AudioListener.volume = SoundEnabled ? 1f : 0f;
        UserState.Load();
    }

    // Keeps the back handler of the screen being loaded
    public static void ScreenInit(Action backPressed)
    {
        _backPressed = backPressed;
        _screenLoaded = false;
    }

    public static void OnScreenLoaded()
    {
        _screenLoaded = true;
    }

    // Back key on a loaded screen
    public static void Update()
    {
        if (_screenLoaded && _backPressed != null && Input.GetKeyDown(KeyCode.Escape))
        {
            _backPressed();
        }
    }

    public static void OnGUI()
    {
    }

    public static void SetLanguage(GameLanguages language)
    {
        Language = language;
        PlayerPrefs.SetInt("Language", (int)language);
        PlayerPrefs.Save();
    }

    public static void SetSound(bool enabled)
    {
        SoundEnabled = enabled;
        AudioListener.volume = enabled ? 1f : 0f;
        PlayerPrefs.SetInt("Sound", enabled ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void SaveGame()
    {
        UserState.Save();
        PlayerPrefs.Save();
    }

    // Progress back to a new game
    public static void ResetGame()
    {
        UserState = new UserState();
        SaveGame();
    }

    public static void SetGameAsRate()
    {
        PlayerPrefs.SetInt("GameRated", 1);
        PlayerPrefs.Save();
    }

    // Scenes -----------------------------------------

    public static void GoToMenu()
    {
        SceneManager.LoadScene("Main");
    }

    public static void GoToMap(bool withAnim)
    {
        SceneManager.LoadScene("Map");
    }

    public static void GoToLevel()
    {
        // LevelNumber counts from 0 and scene names from 1, so LevelNumber 0 loads Level1.
        SceneManager.LoadScene("Level" + (UserState.LevelNumber + 1));
    }

    public static void GoToTutorialLevel()
    {
        SceneManager.LoadScene("Tutorial");
    }

    // Finishing the level you are on opens the next one
    public static void OnLevelCompleted(int levelNumber)
    {
        // Finishing an earlier level changes nothing. Finishing the current one, e.g. 2 while
        // LevelNumber is 2, makes it 3, in memory only until a save.
        if (levelNumber == UserState.LevelNumber)
        {
            UserState.LevelNumber++;
        }
    }

    // Lives --------------------------------------------

    public static void InitPurchaseCallbacks(Action bought10Lives, Action<string> failed10Lives, Action bought3Lives)
    {
        _bought10Lives = bought10Lives;
        _failed10Lives = failed10Lives;
        _bought3Lives = bought3Lives;
    }

    public static void OnBuy3Lives()
    {
        UserState.AddLives(3);
        SaveGame();
    }

    // The store's answers for 10 lives
    public static void OnBuy10Lives()
    {
        UserState.AddLives(10);
        SaveGame();
        // The callbacks are optional; without them only the lives and the save happen.
        if (_bought10Lives != null) { _bought10Lives(); }
    }

    public static void OnBuy10LivesFailed(string reason)
    {
        if (_failed10Lives != null) { _failed10Lives(reason); }
    }
    #endregion
}
