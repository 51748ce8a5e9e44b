/*
 * Holds health for both the player and enemies. HealthDeduct applies damage, updates the matching
 * health display, blocks further hits for a moment, and runs the death path the first time health
 * reaches zero. When the player dies, the controls are hidden and Hudscript.LevelFailed runs after
 * three seconds. When an enemy dies, a kill is counted, and Gap completes the level once kills
 * reach the level total (outside escape levels), then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class HealthController : MonoBehaviour
{
    public GameObject playerMouth;
    public float power = 15.0f;
    float total_power;
    public GameObject healthBar;
    public int reward;
    public bool isHit = true;
    public bool isPlayer;
    public bool isDead;
    public GameObject powerUpEffect;
    public GameObject bloodStain;
    Hudscript hud;
    public AudioSource deathSound;
    public AudioSource powerUpSound;
    // Start is called before the first frame update
    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        hud = FindObjectOfType<Hudscript>();
        // Start runs after LevelSpawner has written the spawn health, so bars show power as a
        // fraction of that starting value.
        total_power = power;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator BloodGap()
    {
        yield return new WaitForSeconds(0.5f);
        bloodStain.SetActive(false);
    }

    IEnumerator PlayerGap()
    {

        hud.gameplayUI.SetActive(false);
        hud.controlFreakUI.SetActive(false);
        hud.isLevelEnd = true;
        yield return new WaitForSeconds(3);
        hud.LevelFailed();
    }

    IEnumerator Gap()
    {
        // The kill is counted at once, so the counter in Hudscript.Update rises right away; the
        // completion check comes three seconds later.
        Constants.enemiesKilled++;
        yield return new WaitForSeconds(3);
        if (Constants.enemiesKilled == Constants.totalEnemies && !Constants.isEscapeLevel)
        {
            Constants.levelComplete = true;
            hud.isLevelEnd = true;
            hud.reward += hud.levelReward;
            hud.LevelComplete();
        }
        Destroy(this.gameObject);


    }

    public void HealthDeduct(float damage)
    {
        // isHit is the damage window. It is cleared on each hit that lands and set back by
        // DisableIsHit one second later, so any further contact within that second does nothing.
        if (isHit)
        {
            power -= damage;
            // Clamped at zero. For example, 15 power taking 100 damage ends at 0, and the enemy
            // bar shows 0/15.
            if (power < 0)
            {
                power = 0;
            }

            if (!isPlayer)
            {
                GetComponent<EnemyAI>().bloodsplatter();
                // An enemy bar either uses a UI Image fill or, if it has none, scales its x by the
                // remaining fraction.
                if (healthBar.GetComponent<Image>())
                {
                    healthBar.GetComponent<Image>().fillAmount = power / total_power;
                }
                else
                {
                    healthBar.transform.localScale = new Vector3(power/total_power, 1.0098f, 1.0098f);
                }

            }
            else
            {
                hud.UpdateHealthBar(power);
                Instantiate(bloodStain, playerMouth.transform.position, playerMouth.transform.rotation);

            }
            isHit = false;
            anim.SetBool("isGettingHit", true);
            Invoke("DisableIsHit", 1.0f);

            if (power <= 0)
            {
                // power stays at zero after death, so isDead keeps this block from running again.
                if (!isDead)
                {
                    isDead = true;
                    anim.SetBool("isDead", true);
                    if (GetComponent<bl_MiniMapItem>())
                    {
                        GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    }
                    if (GetComponent<EnemyAI>())
                    {
                        GameData.SetRewardCoin(GameData.GetRewardCoin() + reward);
                        hud.rewardText.text = GameData.GetRewardCoin().ToString();
                        GetComponent<EnemyAI>().enabled = false;

                    }
                    if (GetComponent<NavMeshAgent>())
                    {
                        GetComponent<NavMeshAgent>().Stop();
                    }

                    deathSound.Play();

                    // A dying player fails the level only if it is not already marked complete.
                    // The flag is set first, so a second failure cannot start.
                    if (isPlayer && !Constants.levelComplete)
                    {
                        Constants.levelComplete = true;
                        StartCoroutine(PlayerGap());
                    }
                    else
                    {
                        // Separate from the saved coin balance above, the kill reward is added to
                        // the HUD's per-level reward total.
                        hud.reward += reward;
                        healthBar.SetActive(false);
                        StartCoroutine(Gap());
                    }
                    
                }

            }




        }
    }

    /// <summary>
    /// Called by the Invoke in HealthDeduct; it ends the hit animation and reopens the damage
    /// window.
    /// </summary>
    public void DisableIsHit()
    {
        anim.SetBool("isGettingHit", false);
        isHit = true;
    }
}
