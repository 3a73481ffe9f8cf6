using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loader's shovel load. While it is over the truck, the tilted shovel pours currentDownSpeed
/// a frame.
/// </summary>
public class LoaderArea : MonoBehaviour
{
    public bool inDumpArea;
    public PitArea_Dump pitArea;
    public float currentDownSpeed;

    /// <summary>
    /// The shovel's points that the truck's dump area tests.
    /// </summary>
    public List<Transform> checkPoints = new List<Transform>();

    void Update()
    {
        if (inDumpArea)
        {
            pitArea.MoveStep(-currentDownSpeed);
        }
    }
}
