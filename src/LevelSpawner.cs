/*
 * Builds the level from the Resources asset at "LevelDetails/lvl" plus the selected level number.
 * It places the chosen character, spawns enemies and gangsters with their health, passes the timer
 * and reward to the HUD, and places the finish point when the level defines one. Doing this in
 * Awake puts these values in place before Hudscript.Start and HealthController.Start read them.
 */
using UnityEngine;

public class LevelSpawner : MonoBehaviour
{
    public GameObject[] Player;
    public GameObject Enemy;
    public GameObject Gangster;
    public GameObject finish;
    LevelDetails levelDef;
    Hudscript hud;
    public int selectedLevel;
    public instructions ins;
    public GameObject Liftables;
    // Start is called before the first frame update
    void Awake()
    {
        hud = FindObjectOfType<Hudscript>();
        // Static fields keep their values across scene loads, so each level start resets them
        // before Spawning sets the new totals.
        Constants.levelComplete = false;
        Constants.isEscapeLevel = false;
        finish.SetActive(false);
        Constants.enemiesKilled = 0;
        Constants.totalEnemies = 0;
        Spawning();
    }

    void Spawning()
    {
        levelDef = Resources.Load("LevelDetails/lvl" + Constants.selectedLevel, typeof(LevelDetails)) as LevelDetails;
        Player[Constants.selectedCharacter].SetActive(true);
        Player[Constants.selectedCharacter].transform.position = levelDef.player.position;
        Player[Constants.selectedCharacter].transform.rotation = levelDef.player.rotation;
        // Both kinds count toward the kill target that Gap checks; for example, 3 enemies and 2
        // gangsters make 5.
        Constants.totalEnemies = levelDef.enemies.Length + levelDef.gangsters.Length;
        hud.levelReward = levelDef.reward;
        hud.totalTime = levelDef.timer;
        Constants.isEscapeLevel = levelDef.isEscapelevel;
        foreach (EnemyData enemyDef in levelDef.enemies)
        {
            GameObject enemy = Instantiate(Enemy);
            enemy.transform.position = enemyDef.transform.position;
            enemy.transform.rotation = enemyDef.transform.rotation;
            // Set after Instantiate but before the new object's Start, so HealthController.Start
            // records this value as total_power.
            enemy.GetComponent<HealthController>().power = enemyDef.health;
        }
        foreach (GangstersData gangsterDef in levelDef.gangsters)
        {
            GameObject gangster = Instantiate(Gangster);
            gangster.transform.position = gangsterDef.transform.position;
            gangster.transform.rotation = gangsterDef.transform.rotation;
            gangster.GetComponent<HealthController>().power = gangsterDef.health;
        }
        // A level with no finish point leaves the finish object hidden, as Awake set it.
        if (levelDef.finish != null)
        {
            finish.transform.position = levelDef.finish.transform.position;
            finish.SetActive(true);
        }

        ins.mainString = levelDef.mainString;
    }
}
