/*
 * Runs a parking mission step: MissionStart shows the park area and marks the node as a target,
 * then Update waits for parkArea.succeed and finishes according to configuration. With unloadSand
 * set, it starts the dump-truck unload once and completes when CarParkGameRule reports unLoadOver.
 * Otherwise it switches to the configured vehicle and completes at once for Loader and Truck.
 * Digger instead posts startAction and does not complete in Update;
 * completeDiggerAnimationToComplete and UnLoadOver complete the node when called. SetExData and
 * GetExData round-trip unloadSand and carType by key.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ParkNode : MissionNode
{
    [Header("卡车是否卸沙子", order = 1)]
    [Header("--------------------------------------------------------------------------", order = 0)]
    public bool unloadSand;

    public ParkArea parkArea;
    /// <summary>
    /// Counts first starts, so the setup block in MissionStart runs once even if MissionStart is
    /// called again.
    /// </summary>
    private int num;
    public GameObject truckPosition;

    /// <summary>
    /// doOnce guards the unload request and doOnce2 the vehicle switch, so each fires on one frame
    /// only while Update polls every frame after parking.
    /// </summary>
    private bool doOnce = true;

    private bool doOnce2 = true;

    [Header("车辆类型", order = 0)]
    public CarType carType = CarType.Truck;

    public Transform effect;

    [ContextMenu("货车位置")]
    public void getTruckPosition()
    {
        truckPosition.SetActive(true);
    }

    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        for (int i = 0; i < list.Count; i++)
        {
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
            else if (list[i].Name == "unloadSand")
            {
                // bool.Parse accepts only True or False, ignoring case, and throws FormatException
                // on anything else, including empty text.
                unloadSand = bool.Parse(list[i].value);
            }
        }
    }

    public override void MissionInit()
    {
        if (carType == CarType.Digger)
        {
            // Halves only the x scale of the effect for diggers; y and z keep their current
            // values.
            effect.localScale = new Vector3(0.5f, effect.localScale.y, effect.localScale.z);
        }
        parkArea.gameObject.SetActive(false);
        base.MissionInit();
    }

    public void DelayStart()
    {
    }

    public override void MissionStart()
    {
        // This is set on every start, not only the first, so CarParkGameRule points at the most
        // recently started park node.
        CarParkGameRule.single.nowParkNode = this;
        Invoke("DelayStart", 2.0f);
        if (num == 0)
        {
            base.MissionStart();

            // Non-unload nodes clear unLoadOver here; unload nodes use whatever value it already
            // holds when Update polls it.
            if (!unloadSand)
                CarParkGameRule.single.unLoadOver = false;
            parkArea.gameObject.SetActive(true);
            CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
            num++;
        }
        // The level 3 tip is spawned one second later on each call, outside the num guard.
        if (CarParkGameRule.single.level == 3)
        {
            DOVirtual.DelayedCall(1f, () =>
            {
                Instantiate(Resources.Load("LevelTip3_1"));
            }, false);
        }
    }

    public void Update()
    {
        if (isActive)
        {
            if (parkArea.succeed)
            {
                if (unloadSand)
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
                else
                {
                    if (doOnce2)
                    {
                        // A digger switch skipped because an animation was running sets the flag
                        // again, so it is tried on the next frame.
                        doOnce2 = false;
                        // Truck and any other type fall through to the last branch and complete as
                        // soon as the area is reached.
                        if (carType == CarType.Loader)
                        {
                            CarParkGameRule.single.ChangeToLoader();
                            MissionComplete();
                        }
                        else if (carType == CarType.Digger)
                        {
                            if (CarParkGameRule.single.isDiggerAnimationing == false)
                            {
                                CarParkGameRule.single.ChangeToDigger();
                                NotificationCenter.DefaultCenter.PostNotification(this, "startAction");
                            }
                            else
                            {
                                doOnce2 = true;
                            }
                        }
                        else
                        {
                            MissionComplete();
                        }
                    }
                }
            }
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(unloadSand, "unloadSand");
        this.RegisterValue<CarType>(carType, "carType");
    }

    public void completeDiggerAnimationToComplete()
    {
        MissionComplete();
    }

    public void UnLoadOver()
    {
        MissionComplete();
    }

    /// <summary>
    /// Besides granting the reward, this removes the node from mainTarget, hides the park area and
    /// restores the camera before the base completion.
    /// </summary>
    public override void MissionComplete()
    {
        CarParkGameRule.single.FreeModeGetReward();
        CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
        parkArea.gameObject.SetActive(false);
        CarParkGameRule.single.ChangeCameraBack();
        base.MissionComplete();
    }
}
