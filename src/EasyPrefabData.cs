/*
 * Serializable records of a saved node tree: a flat node list with depths, a nested tree form, and
 * extra name/value strings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EasyPrefabsStringData
{
    public string Name;
    public string value;
}

/// <summary>
/// One saved node; depth says where it hangs in the rebuilt tree.
/// </summary>
[System.Serializable]
public class EasyPrefabNodeData
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public int depth;
    public List<EasyPrefabsStringData> exData;
    public bool isFirsrOfChild;
}

public class EasyPrefabNodeDataTree
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    /// <summary>
    /// Children in order; nesting takes the place of the flat record's depth.
    /// </summary>
    public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}
