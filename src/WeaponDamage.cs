/*
 * On trigger entry, objects tagged OtherTag lose damage health, and Car objects are replaced by
 * their DestructionPrefab at the same pose, with a sound. If OtherTag is "Car", both branches run.
 */
using UnityEngine;

public class WeaponDamage : MonoBehaviour
{
    public string OtherTag;
    public float damage;

    public AudioSource CarExplosion;

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(OtherTag))
        {
            Debug.LogError(gameObject.tag + " has hit " + OtherTag);
            other.gameObject.GetComponent<HealthController>().HealthDeduct(damage);
        }
        if(other.CompareTag("Car"))
        {
            Debug.LogError("Car hit");
            Instantiate(other.GetComponent<NavMeshMovementTraffic>().DestructionPrefab, other.transform.position, other.transform.rotation);

            CarExplosion.Play();

            Destroy(other.gameObject);
        }
    }


}
