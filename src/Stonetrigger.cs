using UnityEngine;

/// <summary>
/// While hitted is set, the ParkCube entering clears it and sends Next up to the stone step.
/// </summary>
public class Stonetrigger : MonoBehaviour
{
    public bool hitted;

    void OnTriggerEnter(Collider other)
    {
        if (hitted && other.gameObject.name == "ParkCube")
        {
            hitted = false;
            gameObject.SendMessageUpwards("Next", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
