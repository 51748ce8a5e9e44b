using UnityEngine;

public class EnvLoader : MonoBehaviour
{

    /// <summary>
    /// Awake instantiates the environment before any Start, so scripts searching the scene in Start
    /// can find it.
    /// </summary>
    public GameObject Environment;
    // Start is called before the first frame update
    void Awake()
    {
        Instantiate(Environment, transform.position, transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
