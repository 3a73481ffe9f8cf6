/*
 * Each FillTruckLittle raises load by step; four default calls fill it.
 */
using UnityEngine;

public class FullTruckAnimation : MonoBehaviour
{
    public PitArea_Dump load;
    public float step = 0.25f;

    public void FillTruckLittle()
    {
        load.MoveStep(step);
    }
}
