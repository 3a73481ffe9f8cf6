/*
 * A mission node that places one of the player's vehicles at its own spot. On start it moves the
 * loader, truck or digger held by CarParkGameRule to this transform's position and rotation, then
 * completes at once. For a truck node it also copies truckValueIsFull into the game rule's
 * truckIsFull. GetExData and SetExData save and restore carType and truckValueIsFull as name and
 * value string pairs, so a loaded node keeps its vehicle choice and load state. The view is hidden
 * at init and again on completion.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 设置车辆出生位置
/// </summary>
public class SetCarPositionNode : MissionNode {
    public GameObject view;
    [Header("--------------------------------------------------------------------------", order = 0)]
    [Header("卡车开始是否是满的", order = 1)]
    /// <summary>
    /// 卡车开始的时候是有大东西还是没有
    /// </summary>
    public bool truckValueIsFull = false;
    [Header("车辆种类", order = 0)]
    /// <summary>
    /// 车辆种类
    /// </summary>
    public CarType carType;
    void Start () {
    
    }

    public override void MissionInit()
    {
        base.MissionInit();
        view.SetActive(false);
    }
    public override void MissionStart()
    {
        base.MissionStart();
        SetCarPosition();
        // truckIsFull is written only by truck nodes; for loader or digger nodes it keeps whatever
        // value it had before.
        if (carType == CarType.Truck)
        {
            // Both branches leave truckIsFull equal to truckValueIsFull.
            if (truckValueIsFull)
            {
                CarParkGameRule.single.truckIsFull = true;
            }
            else
            {
                CarParkGameRule.single.truckIsFull = false;
            }
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        // The key strings here must match the names SetExData checks.
        RegisterValue<CarType>(carType, "carType");
        RegisterValue<bool>(truckValueIsFull, "truckValueIsFull");
    }

    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        for (int i = 0; i < list.Count; i++)
        {
            // Values are matched against enum names, so the string "Truck" sets CarType.Truck; a
            // string naming none of the three leaves carType as it was.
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
            else if (list[i].Name == "truckValueIsFull")
            {
                // bool.Parse accepts "True" or "False" in any letter case and throws on any other
                // text.
                truckValueIsFull = bool.Parse(list[i].value);
            }
        }
    }

    /// <summary>
    /// 设置车辆位置
    /// </summary>
    void SetCarPosition()
    {
        // A carType outside these three moves no vehicle, and the node does not complete here.
        if (carType == CarType.Loader)
        {
            Transform t = CarParkGameRule.single.userLoader.transform;
            t.position = this.transform.position;
            t.eulerAngles = this.transform.eulerAngles;
            // Completion happens inside SetCarPosition, so MissionStart's truck check runs after
            // the node has already completed.
            MissionComplete();
        }
        else if (carType == CarType.Truck)
        {
            Transform t = CarParkGameRule.single.userCar.transform;
            t.position = this.transform.position;
            t.eulerAngles = this.transform.eulerAngles;
            MissionComplete();
        }
        else if (carType == CarType.Digger)
        {
            Transform t = CarParkGameRule.single.userDigger.transform;
            t.position = this.transform.position;
            t.eulerAngles = this.transform.eulerAngles;
            MissionComplete();
        }
    }

    public override void MissionComplete()
    {
        // The view is hidden before the base completion logic runs.
        view.SetActive(false);
        base.MissionComplete();
    }

}
