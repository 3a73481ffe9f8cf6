using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a level's road in the editor from its road prefabs, as its children.
/// </summary>
public class RoadMapCreator : MonoBehaviour
{
    public List<GameObject> roadPrefabs = new List<GameObject>();

    public void ClearAllChild()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    public void LoadLevel()
    {
        ClearAllChild();
        for (int i = 0; i < roadPrefabs.Count; i++)
        {
            Instantiate(roadPrefabs[i]).transform.parent = transform;
        }
    }
}
