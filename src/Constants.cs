/*
 * Static fields that live across scenes and hold the chosen level, mission and character, plus the
 * running enemy kill count.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public static int selectedLevel=1;
    public static int selectedMission=1;

    public static int selectedCharacter;

    public static int totalEnemies;
    public static int enemiesKilled;

    public static bool levelComplete=true;

    public static bool isEscapeLevel;

    public static int numbOfAds;

}
