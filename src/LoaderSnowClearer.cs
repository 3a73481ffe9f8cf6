using UnityEngine;

/// <summary>
/// The loader's shovel.
/// </summary>
public class LoaderSnowClearer : MonoBehaviour
{
    public bool shovelFull;
}
