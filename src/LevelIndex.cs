/*
 * Level select screen that unlocks buttons up to the saved current level and loads the chosen
 * level through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelIndex : MonoBehaviour
{

    public GameObject[] levels;
    int levelsOpen;
    // Start is called before the first frame update
    void Start()
    {
        levelsOpen = GameData.GetCurrentLevel();
        // The saved level is 1-based, so level 3 marks element 2; levels needs at least that many
        // entries.
        levels[levelsOpen - 1].transform.GetChild(0).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Applied again every frame: the first levelsOpen buttons become clickable and their child
        // 1 is hidden.
        for (int i = 0; i < levelsOpen; i++)
        {
            levels[i].GetComponent<Button>().interactable = true;
            levels[i].transform.GetChild(1).gameObject.SetActive(false);

        }
    }

    public void LevelSelect(int value)
    {
        Constants.selectedLevel = value;
        SceneManager.LoadScene("LoadingScene");
    }
}
