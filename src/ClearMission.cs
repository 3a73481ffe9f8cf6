using UnityEngine;

/// <summary>
/// The sand pile. The loader's shovel entering it fills the shovel and clears the pile.
/// </summary>
public class ClearMission : MonoBehaviour
{
    public bool clearOver;

    void OnTriggerEnter(Collider other)
    {
        LoaderSnowClearer shovel = other.GetComponent<LoaderSnowClearer>();
        if (shovel != null && !clearOver)
        {
            shovel.shovelFull = true;
            other.GetComponent<LoaderArea>().pitArea.FreshValue(1);
            clearOver = true;
        }
    }
}
