using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class startLoading : MonoBehaviour
{
    public Image loadingBar;
    public Text loadingText;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Wait());
    }

    // Update is called once per frame
    void Update()
    {
        if (loadingBar.fillAmount <= 1)
        {
            loadingBar.fillAmount += Time.deltaTime * 0.5f;
        }

        loadingText.text = (int)(loadingBar.fillAmount * 100) + "%";
    }

    /// <summary>
    /// The scene switches after three seconds. At 0.5 per second the bar is full at two seconds and
    /// shows 100% for the last second.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("MenuScene");
    }
}
