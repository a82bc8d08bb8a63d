using UnityEngine;

/// <summary>
/// Player records kept in PlayerPrefs.
/// </summary>
public class Profile : SingletonTemplate<Profile>
{
    const string mKeyBestScore = "BestScore";

    public int GetBestScore()
    {
        return PlayerPrefs.GetInt(mKeyBestScore);
    }

    public void SaveBestScore(int score)
    {
        PlayerPrefs.SetInt(mKeyBestScore, score);
    }
}
