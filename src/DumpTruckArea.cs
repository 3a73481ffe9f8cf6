using System;
using UnityEngine;

/// <summary>
/// The box over the truck's bed where the loader pours; transfer is where the guide points.
/// </summary>
public class DumpTruckArea : MonoBehaviour
{
    public Transform transfer;
    public PitArea_Dump pitArea;
    public Vector3 size = Vector3.one;

    public bool isLoaderShovelInRange(LoaderArea shovel)
    {
        return shovel.checkPoints.Exists(p => InBox(p.position));
    }

    public bool isLoaderShovelAllNoInRange(LoaderArea shovel)
    {
        return !isLoaderShovelInRange(shovel);
    }

    bool InBox(Vector3 point)
    {
        Vector3 d = point - transform.position;
        return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
    }
}
