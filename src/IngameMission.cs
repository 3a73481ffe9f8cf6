using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's counters and the targets the guide shows.
/// </summary>
[System.Serializable]
public class IngameMission
{
    public int allMissionNumber;
    public int nowmMissionNumber;
    public int allStoneMissionNumber;
    public int nowstoneMissionNumber;
    public List<Transform> mainTarget = new List<Transform>();
}
