// Stand-in for the traffic asset's car: it drives nowhere here; the game reads only what replaces a wrecked car.
using UnityEngine;

public class NavMeshMovementTraffic : MonoBehaviour
{
    public GameObject DestructionPrefab;
}
