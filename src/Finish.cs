using UnityEngine;

/// <summary>
/// On the finish marker: the player reaching it completes an escape level that has not ended.
/// </summary>
public class Finish : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && Constants.isEscapeLevel && !Constants.levelComplete)
        {
            Hudscript hud = FindObjectOfType<Hudscript>();
            Constants.levelComplete = true;
            hud.isLevelEnd = true;
            hud.reward += hud.levelReward;
            hud.LevelComplete();
        }
    }
}
