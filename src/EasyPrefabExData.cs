using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extra data of a node that EasyPrefabNode saves and hands back, as name/value strings.
/// </summary>
public class EasyPrefabExData : MonoBehaviour
{
    public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();

    public virtual void GetExData()
    {
        dataList = new List<EasyPrefabsStringData>();
    }

    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        dataList = list;
    }

    public void RegisterValue<T>(T value, string name)
    {
        dataList.Add(new EasyPrefabsStringData { Name = name, value = value.ToString() });
    }
}
