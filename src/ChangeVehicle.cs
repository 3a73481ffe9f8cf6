/*
 * Switches the player's vehicle as a mission step. The target type comes from the inspector or
 * from SetExData, and MissionStart schedules DoChange one second later. DoChange fades the screen,
 * calls the matching CarParkGameRule change method and completes the mission. MissionComplete then
 * releases the Jump virtual button shortly after. GetExData writes carType back under the same key
 * that SetExData reads.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ChangeVehicle : MissionNode
{
    [Header("--------------------------------------------------------------------------", order = 0)]
    [Header("车辆类型", order = 1)]
    public CarType carType;

    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        // Invoke looks the method up by name, so renaming DoChange without updating this string
        // silently stops the switch.
        Invoke("DoChange", 1.0f);
    }


    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        for (int i = 0; i < list.Count; i++)
        {
            // Only the carType key is read; a value matching none of the three enum names leaves
            // carType unchanged, and a later duplicate key overrides an earlier one.
            if (list[i].Name == "carType")
            {
                if (list[i].value == CarType.Digger.ToString())
                {
                    carType = CarType.Digger;
                }
                else if (list[i].value == CarType.Loader.ToString())
                {
                    carType = CarType.Loader;
                }
                else if (list[i].value == CarType.Truck.ToString())
                {
                    carType = CarType.Truck;
                }
            }
        }
    }

    public void DoChange()
    {
        // Truck and Digger also hide the control UI while Loader leaves it as it is; a carType
        // outside these three runs no branch, so the mission does not complete here.
        if (carType == CarType.Truck)
        {
            FadeEffect.DoFade(0.3f, null, "TargetChangeOver", 0.3f);
            CarParkGameRule.single.ChangeToTruck();
            CarParkGameRule.single.uiCtrl.ChangeToHide();
            MissionComplete();
        }
        else if (carType == CarType.Loader)
        {
            FadeEffect.DoFade(0.3f, null, "TargetChangeOver", 0.3f);
            CarParkGameRule.single.ChangeToLoader();
            MissionComplete();
        }
        else if (carType == CarType.Digger)
        {
            FadeEffect.DoFade(0.3f, null, "TargetChangeOver", 0.3f);
            CarParkGameRule.single.ChangeToDigger();
            CarParkGameRule.single.uiCtrl.ChangeToHide();
            MissionComplete();
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<CarType>(carType, "carType");
    }

    public override void MissionComplete()
    {
        // The release is delayed 0.2 s on scaled time, so the base completion below runs before
        // the button goes up.
        DOVirtual.DelayedCall(0.2f, () =>
        {
            CrossPlatformInputManager.SetButtonUp("Jump");
        }, false);
        base.MissionComplete();
    }
}
