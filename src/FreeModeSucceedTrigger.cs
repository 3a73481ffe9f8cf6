using UnityEngine;
using eeGames.Widget;

public class FreeModeSucceedTrigger : MonoBehaviour
{
    public LayerMask triggerLayer = (LayerMask)(-1);
    bool doOnce = true;

    void OnTriggerEnter(Collider coll)
    {
        // Matches only when the mask equals exactly the collider's single layer, not merely
        // contains it; fires once.
        if (triggerLayer.value == LayerMask.GetMask(LayerMask.LayerToName(coll.gameObject.layer))&&doOnce)
        {
            doOnce = false;
            WidgetManager.Instance.Push(WidgetName.FreeModeEndReewardPanel, true, false, false, false);
            var panel = WidgetManager.Instance.GetWidget(WidgetName.FreeModeEndReewardPanel) as FreeModeEndRewardPanelW;
            panel.PlayAnim(CarParkGameRule.single.ShowRresult);
        }
    }
}
