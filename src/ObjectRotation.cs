using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    public float speed;
    public bool x, y, z;
    public bool canMove = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // canMove pauses rotation without disabling the component.
        if(canMove)
        {
            // Each enabled axis makes its own Rotate call, so the flags combine. Speed is in
            // degrees per second.
            if(x)
            {
                transform.Rotate(speed * Time.deltaTime, 0f, 0f);
            }
            if (y)
            {
                transform.Rotate(0f, speed * Time.deltaTime, 0f);
            }
            if (z)
            {
                transform.Rotate(0f, 0f, speed * Time.deltaTime);
            }
        }
    }
}
