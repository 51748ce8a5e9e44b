/*
 * Keeps track of which LiftCar-tagged car is inside this trigger, and shows the HUD lift button
 * while that car is in reach and no car is lifted. Hudscript uses carToBeLifted, carTransform and
 * liftCarParent to carry and throw the car.
 */
using UnityEngine;

public class CarLift : MonoBehaviour
{
    Hudscript hud;
    [HideInInspector]
    public GameObject carToBeLifted;
    // Start is called before the first frame update
    void Start()
    {
        hud = FindObjectOfType<Hudscript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        // This runs on Stay rather than Enter, so the button comes back once a throw clears
        // carIsLifted while a car is still inside.
        if (other.CompareTag("LiftCar") && !hud.carIsLifted)
        {
            Debug.LogError("Car can be lifted");
            carToBeLifted = other.gameObject;
            hud.LiftBtn.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("LiftCar"))
        {
            Debug.LogError("no car in reach");
            carToBeLifted = null;
            hud.LiftBtn.SetActive(false);
        }
    }


    public void AfterBent()
    {


    }

    public Transform carTransform;
    public GameObject liftCarParent;


}
