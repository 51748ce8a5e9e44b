using UnityEngine;

/// <summary>
/// Empty component kept as a scene hook.
/// </summary>
public class MainMenuAds : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
