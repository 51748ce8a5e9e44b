/*
 * Drives an enemy that becomes alert for good once the player comes within followThreshold, then
 * chases over the NavMesh. Inside attackThreshold it picks one of three attacks, at most once per
 * second. The collider toggles and bloodsplatter are public and take no arguments, so animation
 * events or other scripts can call them. HealthController calls bloodsplatter on each hit the
 * enemy takes.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public GameObject L_Arm, R_Arm, Leg;
    public float fwdSpeed = 5.0f;
    private Transform Player;
    Animator anim;
    NavMeshAgent navComponent;
    public float followThreshold;
    public float attackThreshold;
    public bool isAttacking = true;
    public bool isAlert;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        navComponent = GetComponent<NavMeshAgent>();
        Player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 toPlayerVector = Player.transform.position - transform.position;
        float angle = Vector3.Angle(toPlayerVector, transform.forward);

        // Nothing here clears isAlert, so once set, the enemy keeps chasing even after the player
        // leaves followThreshold.
        if (Vector3.Distance(Player.transform.position, transform.position) < followThreshold || isAlert)
        {
            isAlert = true;
            // The magnitude check below uses this flattened vector, so a height difference does
            // not count toward attackThreshold. For example, a player 3 up and 4 across reads as
            // 4.
            toPlayerVector.y = 0.0f;
            // A slerp factor of 0.01 per frame turns the body only a little each frame, so the
            // NavMeshAgent and LookAt below do most of the facing.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toPlayerVector), 0.01f);
            navComponent.SetDestination(Player.transform.position);

            anim.SetBool("isIdle", false);

            if (toPlayerVector.magnitude > attackThreshold)
            {
                anim.SetBool("isRunning", true);
                anim.SetBool("isIdle", false);
                anim.SetBool("isAttacking", false);
            }
            else if(Player.GetComponent<HealthController>().power > 0 && isAttacking)
            {
                
                // isAttacking works as a cooldown gate. It is cleared here and set back by
                // DisableisAttack one second later, so Attack runs at most once per second while
                // the player still has power.
                isAttacking = false;
                Invoke("DisableisAttack", 1f);
                gameObject.transform.LookAt(Player.transform.position);
                Attack();
                anim.SetBool("isRunning", false);
               
            }
            else
            {
                anim.SetBool("isAttacking", false);
                anim.SetBool("isIdle", true);

            }
        }

    }

    public GameObject bloodSplashEffect;
    public Transform mouth;
    public void bloodsplatter()
    {
        Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);
    }


    void DisableisAttack()
    {
        isAttacking = true;
    }

    void Attack()
    {
        // Random.Range with int bounds leaves out the maximum, so randNum is 0, 1 or 2, and each
        // value picks one attack.
        int randNum = Random.Range(0, 3);
                if(randNum == 0)
        {
            // Case 0 sets a bool that stays on until the running or idle branch in Update clears
            // it, unlike the one-shot punch triggers.
            anim.SetBool("isAttacking", true);
            
        }
        else if (randNum == 1)
        {
            anim.SetTrigger("leftPunch");
        }
        else if (randNum == 2)
        {
            anim.SetTrigger("rightPunch");
        }
    }

    public void L_Arm_collider_enable()
    {
        L_Arm.GetComponent<Collider>().enabled = true;
    }

    public void L_Arm_collider_disable()
    {
        L_Arm.GetComponent<Collider>().enabled = false;
    }

    public void R_Arm_collider_enable()
    {
        R_Arm.GetComponent<Collider>().enabled = true;
    }

    public void R_Arm_collider_disable()
    {
        R_Arm.GetComponent<Collider>().enabled = false;
    }

    public void Leg_collider_enable()
    {
        Leg.GetComponent<Collider>().enabled = true;
    }

    public void Leg_collider_disable()
    {
        Leg.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Turns off all three hit volumes together, so no strike is left live.
    /// </summary>
    public void All_colliders_disable()
    {
        L_Arm.GetComponent<Collider>().enabled = false;
        R_Arm.GetComponent<Collider>().enabled = false;
        Leg.GetComponent<Collider>().enabled = false;
    }

}
