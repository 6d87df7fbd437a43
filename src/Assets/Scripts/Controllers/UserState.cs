/*
 * UserState is the player's progress: level, tutorial flag and lives, read by Load and written by
 * Save. Save only sets PlayerPrefs keys; DigoLife writes them out.
 */
using UnityEngine;

/// <summary>
/// Прогресс игрока.
/// </summary>
public class UserState
{
    private const int _levelsTotal = 16;
    private int _lives = 5;

    // 0-based
    public int LevelNumber = 0;
    public bool IsTutorialCompleted = false;

    // Friends are rescued by finishing levels 3, 6, 9, 12 and 15
    public bool Friend1 { get { return LevelNumber >= 3; } }
    public bool Friend2 { get { return LevelNumber >= 6; } }
    public bool Friend3 { get { return LevelNumber >= 9; } }
    public bool Friend4 { get { return LevelNumber >= 12; } }
    public bool Friend5 { get { return LevelNumber >= 15; } }

    public int LivesLeft()
    {
        return _lives;
    }

    public void LiveDied()
    {
        // Lives never go below 0; AddLives has no upper limit.
        if (_lives > 0) { _lives--; }
    }

    public void AddLives(int amount)
    {
        _lives += amount;
    }

    public bool IsGameCompleted()
    {
        // LevelNumber becomes 16 once Level16, the last, is finished.
        return LevelNumber >= _levelsTotal;
    }

    public void Load()
    {
        // A missing key keeps the current value: level 0, 5 lives.
        LevelNumber = PlayerPrefs.GetInt("LevelNumber", LevelNumber);
        IsTutorialCompleted = PlayerPrefs.GetInt("TutorialCompleted", 0) == 1;
        _lives = PlayerPrefs.GetInt("Lives", _lives);
    }

    public void Save()
    {
        PlayerPrefs.SetInt("LevelNumber", LevelNumber);
        PlayerPrefs.SetInt("TutorialCompleted", IsTutorialCompleted ? 1 : 0);
        PlayerPrefs.SetInt("Lives", _lives);
    }
}
