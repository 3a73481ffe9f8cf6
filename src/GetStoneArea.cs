/*
 * Runs a stone-collection mission step. Init hides the trigger and counts the mission in
 * nowstoneMissionNumber, and start shows the trigger and marks the node's transform as a main
 * target. Next counts it in allStoneMissionNumber before completing, which grants the free-mode
 * reward and undoes what start set up.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetStoneArea : MissionNode
{
    public GameObject stoneTrigger;

    public override void MissionInit()
    {
        stoneTrigger.gameObject.SetActive(false);
        CarParkGameRule.single.ingameMission.nowstoneMissionNumber++;
        base.MissionInit();
    }

    public override void MissionStart()
    {
        stoneTrigger.gameObject.SetActive(true);
        stoneTrigger.GetComponent<Stonetrigger>().hitted = true;
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        base.MissionStart();
    }

    public void Next()
    {
        CarParkGameRule.single.ingameMission.allStoneMissionNumber++;
        MissionComplete();
    }
    public override void MissionComplete()
    {
        CarParkGameRule.single.FreeModeGetReward();
        stoneTrigger.gameObject.SetActive(false);
        CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
        base.MissionComplete();
    }
}
