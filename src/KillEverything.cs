/*
 * Trigger volume that deals 100 damage to Enemy-tagged colliders and replaces Car-tagged ones with
 * their destruction prefab plus an explosion sound.
 */
using UnityEngine;

public class KillEverything : MonoBehaviour
{
    public AudioSource CarExplosion;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Debug.LogError("Enemy detected");
            // 100 damage kills only if health is at most 100, and HealthDeduct ignores the hit
            // during an enemy's one-second damage window.
            other.GetComponent<HealthController>().HealthDeduct(100);
        }
        if (other.CompareTag("Car"))
        {
            Debug.LogError("Car detected");
            Instantiate(other.GetComponent<NavMeshMovementTraffic>().DestructionPrefab, other.transform.position, other.transform.rotation);
            CarExplosion.Play();
            Destroy(other.gameObject);
        }
    }
}
