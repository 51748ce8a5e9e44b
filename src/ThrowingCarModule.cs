/*
 * Once other code sets thisCarIsThrown, Update runs a single time to enable enemyKiller's
 * BoxCollider and start a 1.5 s timer that shows Fire and plays the explosion. While the car is
 * thrown, each Enemy entering its trigger loses 100 health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowingCarModule : MonoBehaviour
{
    public GameObject Fire;
    public GameObject enemyKiller;

    private CarLift carLift;

    public bool thisCarIsThrown;

    public AudioSource explosion;

    bool PlayOnce = false;
    // Start is called before the first frame update
    void Start()
    {
        carLift = FindObjectOfType<CarLift>();
    }

    // Update is called once per frame
    void Update()
    {
        if(thisCarIsThrown && !PlayOnce)
        {
            StartCoroutine(wait());
            enemyKiller.GetComponent<BoxCollider>().enabled = true;
            // Keeps the collider and timer from being set up again on later frames.
            PlayOnce = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Enemy") && thisCarIsThrown)
        {
            other.GetComponent<HealthController>().HealthDeduct(100);
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);

        Fire.SetActive(true);
        explosion.Play();
    }
}
