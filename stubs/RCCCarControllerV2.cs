// Stand-in for the car physics asset's controller: whether the player drives it, and its top speed.
// There is no physics here.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float maxspeed;
}
