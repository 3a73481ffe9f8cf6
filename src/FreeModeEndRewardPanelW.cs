/*
 * A panel widget that plays its UI animation and calls back once a coroutine sees doPlay turn
 * false.
 */
using System.Collections;
using eeGames.Widget;

public class FreeModeEndRewardPanelW : Widget
{
    public UiAnimation uiAnimation;

    public void PlayAnim(System.Action callBack)
    {
        uiAnimation.StartPlay();
        StartCoroutine(WaitAnim(callBack));
    }

    IEnumerator WaitAnim(System.Action callBack)
    {
        while (uiAnimation.doPlay)
        {
            yield return null;
        }
        callBack();
    }
}
