/*
 * When a collider on a layer in triggerLayer enters, pushes the free mode end reward panel and
 * starts its animation, passing CarParkGameRule.single.ShowRresult.
 */
using UnityEngine;
using eeGames.Widget;

public class FreeModeSucceedTrigger : MonoBehaviour
{
    /// <summary>
    /// -1 sets every bit, so by default a collider on any layer matches.
    /// </summary>
    public LayerMask triggerLayer = -1;
    bool doOnce = true;

    void OnTriggerEnter(Collider coll)
    {
        // Matches when the mask holds the collider's layer; fires once.
        if ((triggerLayer.value & (1 << coll.gameObject.layer)) != 0&&doOnce)
        {
            // Cleared before the panel is shown, so any later entry by any collider does nothing.
            doOnce = false;
            WidgetManager.Instance.Push(WidgetName.FreeModeEndReewardPanel, true, false, false, false);
            var panel = WidgetManager.Instance.GetWidget(WidgetName.FreeModeEndReewardPanel) as FreeModeEndRewardPanelW;
            panel.PlayAnim(CarParkGameRule.single.ShowRresult);
        }
    }
}
