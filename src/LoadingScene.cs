using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public Image loadingBar;
    public Text percentage;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(wait());
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Fills half the bar per second; the loaded scene replaces this after three seconds,
        // before it reaches full.
        if (loadingBar.fillAmount <= 1)
        {
            loadingBar.fillAmount += Time.deltaTime * 0.5f;
        }
        percentage.text = (int)(loadingBar.fillAmount * 100) + "%";
    }

    IEnumerator wait()
    {

        yield return new WaitForSeconds(3);
        SceneManager.LoadSceneAsync("GamePlay");
    }
}
