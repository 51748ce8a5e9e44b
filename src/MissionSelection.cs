/*
 * Awake reads how many missions are open, and every frame the first that many levelsContent
 * entries get interactable buttons and their first child hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelection : MonoBehaviour
{
    int MissionOpen;
    public GameObject[] levelsContent;

    void Awake()
    {
        MissionOpen = GameData.GetCurrentMission();
    }

    // Update is called once per frame
    void Update()
    {
        for(int i=0;i<MissionOpen;i++)
        {
            // levelsContent needs at least MissionOpen entries, or this indexing throws.
            levelsContent[i].transform.GetComponent<Button>().interactable = true;

            levelsContent[i].transform.GetChild(0).gameObject.SetActive(false);
        }

    }
}
