using DG.Tweening;
using eeGames.Widget;
using UnityEngine;

/// <summary>
/// The in-game rule: the player's three vehicles, which one is driven, the restart point and the
/// state that the mission steps share.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public InGameUICtrl uiCtrl;
    public FollowCamera followCamera;
    public IngameMission ingameMission = new IngameMission();
    public LoaderSnowClearer loaderSnowClearer;
    public ParkNode nowParkNode;

    public RCCCarControllerV2 userCar;
    public RCCCarControllerV2 userLoader;
    public RCCCarControllerV2 userDigger;

    public bool isDiggerAnimationing;
    public bool isChangeFullTruck;
    public bool truckIsFull;
    public bool unLoadOver;

    /// <summary>
    /// Money for each finished step in free mode.
    /// </summary>
    public int freeModeReward = 100;

    /// <summary>
    /// Seconds the dump truck takes to empty.
    /// </summary>
    public float unloadTime = 2;

    private RCCCarControllerV2 nowCar;
    private Vector3 recordPosition;
    private Vector3 recordAngle;

    public int level
    {
        get { return Main.Sington().GetUserData().nowlevel; }
    }

    void Awake()
    {
        single = this;
        nowCar = userCar;
    }

    public void ChangeToTruck()
    {
        ChangeTo(userCar);
    }

    public void ChangeToLoader()
    {
        ChangeTo(userLoader);
    }

    public void ChangeToDigger()
    {
        ChangeTo(userDigger);
    }

    void ChangeTo(RCCCarControllerV2 car)
    {
        userCar.canControl = car == userCar;
        userLoader.canControl = car == userLoader;
        userDigger.canControl = car == userDigger;
        followCamera.target = car.transform;
        nowCar = car;
    }

    public void ChangeCameraBack()
    {
        // No camera has an empty name, so all named cameras hide and the follow view is back.
        followCamera.ChangeCameraByNameWithFade(string.Empty, 0.5f, 0.5f);
    }

    public void RecordPos(Transform t)
    {
        recordPosition = t.position;
        recordAngle = t.eulerAngles;
    }

    public void OnFreeModeCheckPointEnter()
    {
        RecordPos(nowCar.transform);
    }

    public void SaveMe()
    {
        nowCar.transform.position = recordPosition;
        nowCar.transform.eulerAngles = recordAngle;
    }

    public void FreeModeGetReward()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            Main.Sington().GetUserData().money += freeModeReward;
        }
    }

    /// <summary>
    /// unLoadOver is set when the truck is empty; the park step clears it.
    /// </summary>
    public void DumpTruckBeginUnloadMission(System.Action callBack)
    {
        DOVirtual.DelayedCall(unloadTime, () =>
        {
            truckIsFull = false;
            unLoadOver = true;
            if (callBack != null)
            {
                callBack();
            }
        }, false);
    }

    public void LoaderBeginUnloadMission(System.Action callBack)
    {
        userLoader.canControl = false;
    }

    public void LoaderUnloadMissionOver(System.Action callBack)
    {
        userLoader.canControl = true;
    }

    public void ShowLevelTip(int tipLevel, int index, float delay)
    {
        if (tipLevel == level)
        {
            DOVirtual.DelayedCall(delay, () =>
            {
                Instantiate(Resources.Load("LevelTip" + tipLevel + "_" + index));
            }, false);
        }
    }

    public void ShowRresult()
    {
        TimeManager.scale = 0;
        WidgetManager.Instance.Push(WidgetName.ResultPanel, true, false, false, false);
    }
}
