using UnityEngine;

/// <summary>
/// The player's best score, kept in PlayerPrefs.
/// </summary>
public class Data {
    public static Data s_oData = new Data();

    public int getHighscore() {
        return PlayerPrefs.GetInt(SavedPram.HIGHSCORE, 0);
    }

    public void setHighscore(int iScore) {
        PlayerPrefs.SetInt(SavedPram.HIGHSCORE, iScore);
    }
}
