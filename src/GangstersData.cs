using UnityEngine;

/// <summary>
/// Level definition entry for a gangster spawn; only health and transform are read.
/// </summary>
public class GangstersData : MonoBehaviour
{
    public float health;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
