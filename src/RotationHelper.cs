/*
 * Spins the object about its local x axis at multiplier × 10 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotationHelper : MonoBehaviour
{
    public float multiplier = 1;

    void Update()
    {
        this.transform.Rotate(Vector3.right * (multiplier * 10) * Time.deltaTime);
    }
}
