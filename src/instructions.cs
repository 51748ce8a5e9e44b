/*
 * Types out each instruction string, then hides the text panel, shows the game UI and enables
 * every EnemyAI and its NavMeshAgent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class instructions : MonoBehaviour
{
    public string[] mainString;
    public Text text;

    public GameObject gamescreen;

    public GameObject controlFreakUI;

    EnemyAI[] enemies;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(displayInstructions());

        // This runs after StartCoroutine, but the coroutine first waits 0.5 s, so enemies is
        // filled before it is read.
        enemies = FindObjectsOfType<EnemyAI>();
    }
    void Update()
    {
        

    }

    public IEnumerator displayInstructions()
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < mainString.Length; i++)
        {
            StartCoroutine(traverse(mainString[i]));
            // Each string gets 7 s while letters appear every 0.05 s, so a string of 140
            // characters exactly fills its slot; longer ones are still typing when the next
            // traverse starts writing the same text.
            yield return new WaitForSeconds(7);            
        }

        text.transform.parent.gameObject.SetActive(false);
        gamescreen.SetActive(true);
        controlFreakUI.SetActive(true);

        foreach (EnemyAI e in enemies)
        {
            e.enabled = true;
            e.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        }

    }

    public IEnumerator traverse(string str)
    {
        string temp = string.Empty;

        for (int i = 0; i < str.Length; i++)
        {
            temp += str[i];
            text.text = temp;
            yield return new WaitForSeconds(.05f);
        }
    }
}
