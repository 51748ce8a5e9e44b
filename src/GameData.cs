/*
 * Static wrappers that keep campaign progress and the coin balance in PlayerPrefs. An unset key
 * reads as mission 1, level 1 or 100 coins.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public const string currentLevel = "currentLevel";

    public const string currentMission = "currentMission";

    public const string TotalReward = "TotalReward";

    public static int GetCurrentMission()
    {
        return PlayerPrefs.GetInt(currentMission, 1);

    }


    public static void SetCurrentMission(int value)
    {
        // Writes above the cap are ignored (4 here, 20 for levels), so SetCurrentMission(5) leaves
        // the stored value as it was.
        if(value <= 4)
        {
            PlayerPrefs.SetInt(currentMission, value);
        }
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(currentLevel, 1);

    }

    public static void SetCurrentLevel(int value)
    {
        if(value <= 20)
        {
            PlayerPrefs.SetInt(currentLevel, value);
        }
    }


    public static int GetRewardCoin()
    {
        return PlayerPrefs.GetInt(TotalReward,100);
    }

    public static void SetRewardCoin(int value)
    {
        PlayerPrefs.SetInt(TotalReward, value);
    }
}
