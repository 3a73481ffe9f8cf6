/*
 * Fills itself with count active copies of the level icon as children and returns them in order; a
 * count of zero gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelListMaker : MonoBehaviour
{
    public GameObject levelIcon;

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(levelIcon);
            icon.transform.SetParent(transform);
            icon.SetActive(true);
            list.Add(icon);
        }
        return list;
    }
}
