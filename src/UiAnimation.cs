using UnityEngine;

/// <summary>
/// Plays process from 0 to 1 over playTime seconds of unscaled time.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public bool doPlay;
    public float process;
    public float playTime = 5;

    public void StartPlay()
    {
        process = 0;
        doPlay = true;
    }

    public void Puase()
    {
        doPlay = false;
    }

    void Update()
    {
        if (doPlay)
        {
            process = System.Math.Min(1, process + Time.unscaledDeltaTime / playTime);
            doPlay = process < 1;
        }
    }
}
