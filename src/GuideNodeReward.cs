/*
 * Plays a checkpoint's arrival feedback when an object named ParkCube reaches a MissionNode on
 * this object while that node is active. It spawns eatEffect and stores the entering object's root
 * as playerObj. It then sends EnterSendMassage upward with playerObj and plays eatSound through
 * MasterAudio. The work runs once per instance and is started by BusEnter, because this object's
 * own trigger callback is empty.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// 给引导点赋值
/// </summary>

public class GuideNodeReward : MonoBehaviour {

	public string eatSound="Checkpoint";
    public GameObject eatEffect;
    public string EnterSendMassage="EnterMessage";
    public GameObject playerObj;
    public bool useRotate = false;

    public bool useArrow = true;

	// Use this for initialization
	void Start () {

    }

	public void OnTriggerEnter (Collider other)
     {
        
     }

    bool doOnce = true;


    public void BusEnter(Collider other)
    {
        // Reads isActive from the MissionNode on this same GameObject; doOnce keeps a second entry
        // from repeating the effect, message and sound.
        if (other.gameObject.name == "ParkCube" && this.GetComponent<MissionNode>().isActive && doOnce)
        {
            doOnce = false;
            Instantiate(eatEffect, this.transform.position, this.transform.rotation);
            // Set before SendEnterMessage because the message carries playerObj as its argument.
            playerObj = other.transform.root.gameObject;
            SendEnterMessage();
            MasterAudio.PlaySound(eatSound);
        }
    }


    //发布消息
    public void SendEnterMessage ()
     {
         // DontRequireReceiver means no error is raised when no object up the hierarchy handles
         // the message.
         gameObject.SendMessageUpwards(EnterSendMassage, playerObj, SendMessageOptions.DontRequireReceiver);
         // OnFreeModeCheckPointEnter is called only in free mode.
         if (ModeInfo.GetSington().IsInFreeMode())
         {
             CarParkGameRule.single.OnFreeModeCheckPointEnter();
         }
      
     }


}
