/*
 * Runs the digger's loading routine, which starts when the "startAction" notification arrives and
 * triggers the joint sequence. animationStart and animationComplete wrap that routine: the first
 * locks car control, hides the controls and fades the camera, and the second undoes this and tells
 * the current park node. The particle methods empty the pit area and start filling the player's
 * truck.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class DiggerControl : MonoBehaviour 
{
    public JointItems.JointItemSequenceAction sequenceAction;
    public PitArea_Dump groundArea;
    public GameObject particle;
 
    private void Start()
    {
        // The name given here matches the startAction method below.
        NotificationCenter.DefaultCenter.AddObserver(this, "startAction");
         
    }
    public void startAction()
    {
        sequenceAction.BeginSequenceAction();
    }
    public void animationStart()
    {
        transform.GetComponent<RCCCarControllerV2>().canControl = false;
        CarParkGameRule.single.uiCtrl.controlRoots.SetActive(false);
        CarParkGameRule.single.followCamera.ChangeCameraByNameWithFade("UnLoadObject", 0.5f, 0.5f);
	
        // Game code can read this flag to see that the digger routine is running.
        CarParkGameRule.single.isDiggerAnimationing = true;
    }
    public void animationComplete()
    {
        CarParkGameRule.single.isDiggerAnimationing = false;
        transform.GetComponent<RCCCarControllerV2>().canControl = true;
        CarParkGameRule.single.uiCtrl.controlRoots.SetActive(true);
        CarParkGameRule.single.nowParkNode.completeDiggerAnimationToComplete(); 
    }
    public void setDumpTruckFullArea()
    {
         
    }
    public void setFullArea()
    {
        // Invoke finds DelaySetFull by its name, so renaming that method breaks the refill.
        Invoke("DelaySetFull",3);
    }

    public void DelaySetFull()
    {
        groundArea.FreshValue(1);
    }
    public void setEmptArea()
    {
        groundArea.FreshValue(0);
    }
    public void startParti()
    {
        // The pit area is emptied as soon as dumping begins.
        setEmptArea();
        particle.SetActive(true);
	    CarParkGameRule.single.userCar.GetComponent<FullTruckAnimation>().enabled = true;
        CarParkGameRule.single.userCar.GetComponent<FullTruckAnimation>().FillTruckLittle();
	
    }
    public void endParti()
    {
        particle.SetActive(false);
        if (CarParkGameRule.single.isChangeFullTruck)
        {
            setDumpTruckFullArea();
        }
    }

} 
