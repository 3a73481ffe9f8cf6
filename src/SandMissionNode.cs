/*
 * Runs a loader sand mission in two phases polled in Update. First the player clears the area
 * tracked by clearMission, after which the main target moves to the user dump truck's transfer
 * point. Then UnLoad tracks whether a full loader shovel is over the truck bed and drains the
 * shovel's pit into the truck's pit, completing once the shovel is empty. MissionStart resolves
 * both areas from the user's loader and car, so UnLoad depends on it having run.
 */
using System.Collections.Generic;
using UnityEngine;

public class SandMissionNode : MissionNode
{
    public ClearMission clearMission;
    public LoaderArea loaderShovelArea;
    public DumpTruckArea userDumpArea;

    private bool doStartOnce = true;
    private bool doOnce = true;

    public override void MissionInit()
    {
        clearMission.gameObject.SetActive(false);
        CarParkGameRule.single.ingameMission.allMissionNumber++;
        base.MissionInit();
    }

    public override void MissionStart()
    {
        // doStartOnce keeps repeated starts from adding the target again or switching the UI a
        // second time.
        if (doStartOnce)
        {
            clearMission.gameObject.SetActive(true);
            loaderShovelArea = CarParkGameRule.single.userLoader.GetComponentInChildren<LoaderArea>();
            userDumpArea = CarParkGameRule.single.userCar.GetComponentInChildren<DumpTruckArea>();
            CarParkGameRule.single.ingameMission.mainTarget.Add(clearMission.transform);
            base.MissionStart();
            doStartOnce = false;
            CarParkGameRule.single.uiCtrl.ChangeToCrank();
        }
    }

    public void Update()
    {
        if (isActive)
        {
            if (clearMission.clearOver && doOnce)
            {
                doOnce = false;
                NotificationCenter.DefaultCenter.PostNotification(this, "LoaderClearMissionOver");
                clearMission.gameObject.SetActive(false);
                CarParkGameRule.single.ingameMission.nowmMissionNumber++;
                CarParkGameRule.single.ingameMission.mainTarget.Remove(clearMission.transform);
                CarParkGameRule.single.ingameMission.mainTarget.Add(userDumpArea.transfer);
            }
            // UnLoad runs every active frame, including before the clear phase has finished.
            UnLoad();
        }
    }

    public void UnLoad()
    {
        if (CarParkGameRule.single.loaderSnowClearer.shovelFull)
        {
            // Entering needs isLoaderShovelInRange, but leaving needs every shovel point out of
            // range, so the state does not flip back and forth at the edge.
            if (loaderShovelArea.inDumpArea)//如果在翻斗区域
            {
                //检测是否全部铲铲不在翻斗区域
                loaderShovelArea.inDumpArea = !userDumpArea.isLoaderShovelAllNoInRange(loaderShovelArea);
            }
            else
            {
                loaderShovelArea.inDumpArea = userDumpArea.isLoaderShovelInRange(loaderShovelArea);
            }
            // The UI slider and the unload start react only when the state differs from the UI's
            // current slider state, not on every frame.
            if (loaderShovelArea.inDumpArea != CarParkGameRule.single.uiCtrl.currentSliderControlState)
            {
                CarParkGameRule.single.uiCtrl.ToggleLoaderSliderControl(loaderShovelArea.inDumpArea);
                if (loaderShovelArea.inDumpArea)//当进入翻斗区域
                {
                    CarParkGameRule.single.LoaderBeginUnloadMission(null);
                    CarParkGameRule.single.ShowLevelTip(1, 6, 1.0f);
                }
                else
                {
                    // Leaving with sand still in the shovel (value above zero) gives control back
                    // to the loader if it was taken away.
                    if (loaderShovelArea.pitArea.value > 0 && !CarParkGameRule.single.userLoader.canControl)
                    {
                        CarParkGameRule.single.userLoader.canControl = true;
                    }
                }
            }
            if (loaderShovelArea.inDumpArea)
            {
                // Each frame in the area moves the truck pit by the shovel's currentDownSpeed;
                // completion waits for the shovel pit value to reach exactly 0.
                userDumpArea.pitArea.MoveStep(loaderShovelArea.currentDownSpeed);
                if (loaderShovelArea.pitArea.value == 0)
                {
                    MissionComplete();
                }
            }
        }
        else
        {
            loaderShovelArea.inDumpArea = false;
        }
    }

    public override void GetExData()
    {
        base.GetExData();

    }

    public override void MissionComplete()
    {
        CarParkGameRule.single.FreeModeGetReward();
        CarParkGameRule.single.uiCtrl.ChangeToHide();
        CarParkGameRule.single.ingameMission.mainTarget.Remove(userDumpArea.transfer);
        CarParkGameRule.single.LoaderUnloadMissionOver(null);
        clearMission.gameObject.SetActive(false);
        base.MissionComplete();
    }
}
