/*
 * Level marker whose pose and health LevelSpawner copies to each spawned enemy.
 */
using UnityEngine;

public class EnemyData : MonoBehaviour
{

    public float health;

    public int reward;
}
