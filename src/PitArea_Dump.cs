using UnityEngine;

/// <summary>
/// How full a load is, from 0 (empty) to 1 (full).
/// </summary>
public class PitArea_Dump : MonoBehaviour
{
    public float value;

    public void MoveStep(float step)
    {
        FreshValue(value + step);
    }

    public void FreshValue(float v)
    {
        value = System.Math.Clamp(v, 0f, 1f);
    }
}
