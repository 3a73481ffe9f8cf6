/*
 * Runs a dump-truck unload step. On its first active frame, Update asks CarParkGameRule to begin
 * the unload, then polls unLoadOver each frame; once it is true, Update switches back to the truck
 * and completes. The other overrides only forward to the base.
 */
using DG.Tweening;
using UnityEngine;

public class UnLoadSand : MissionNode
{
    private bool doOnce = true;

    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
    }

    public void Update()
    {
        if (isActive)
        {
            if (doOnce)
            {
                CarParkGameRule.single.DumpTruckBeginUnloadMission(null);
                doOnce = false;
            }
            if (CarParkGameRule.single.unLoadOver)
            {
                CarParkGameRule.single.ChangeToTruck();
                MissionComplete();
            }
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
