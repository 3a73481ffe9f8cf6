/*
 * A mission node for a guide point. At init it hides its view, tinting the map marker and material
 * red when isOther is set. On its first start it shows the view and adds itself to the main target
 * list. It completes when ParkCube enters while the node is active, which grants the free mode
 * reward, hides the view and hands off to the base MissionNode. An attached GuideNodeReward gets
 * the entry first.
 */
using UnityEngine;
// 引导点
public class GuidePointNode : MissionNode {
    public GameObject view;
    public bool isOther = false;
    public int num = 0;
    bool doOnce = true;


    public override void GetExData()
    {
        base.GetExData();
        // Stores isOther under that key along with the base node's data.
        RegisterValue<bool>(isOther, "isOther");
    }
    public override void MissionInit()
  {
      base.MissionInit();
      view.SetActive(false);
      if (isOther)
      {
          view.GetComponent<MiniMapPoint>().uiColor = Color.red;
          view.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
      }
  }
  public override void MissionStart()
  {
      
      // num makes only the first MissionStart call take effect, so this transform is added to
      // mainTarget once.
      if (num == 0)
      {
          base.MissionStart();
          view.SetActive(true);
          CarParkGameRule.single.ingameMission.mainTarget.Add(this.transform);
          num++;
      }
  }
  public override void MissionComplete()
  {

      CarParkGameRule.single.FreeModeGetReward();
      view.SetActive(false);
      base.MissionComplete();
  }

  void OnTriggerEnter(Collider other)
  {
      if (isActive&&doOnce&&other.gameObject.name=="ParkCube")
      {
          // GuideNodeReward is optional; when present it plays the effect and sends the enter
          // message before the node completes.
          if (GetComponent<GuideNodeReward>() != null)
          {
              GetComponent<GuideNodeReward>().BusEnter(other);
          }
          doOnce = false;
          MissionComplete();
          // Taken out of the main targets only after completion, once the point has been reached.
          CarParkGameRule.single.ingameMission.mainTarget.Remove(this.transform);
          
      }
  }

}
