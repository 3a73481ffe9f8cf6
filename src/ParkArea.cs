using UnityEngine;

/// <summary>
/// succeed is set while the vehicle's ParkCube is inside.
/// </summary>
public class ParkArea : MonoBehaviour
{
    public bool succeed;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            succeed = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            succeed = false;
        }
    }
}
