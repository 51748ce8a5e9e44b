using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public GameObject Player;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Player.transform.position);
        // A new coroutine starts every frame, so after three seconds FOV drops by about one per
        // frame down to 2.
        StartCoroutine(zoom());
    }

    IEnumerator zoom()
    {
        yield return new WaitForSeconds(3);
        if (GetComponent<Camera>().fieldOfView > 2)
        {
            GetComponent<Camera>().fieldOfView -= 1;
        }
    }
}
