using DG.Tweening;
using UnityEngine;

/// <summary>
/// The screen fade. Once the screen has faded in, the target, if any, gets the message.
/// </summary>
public class FadeEffect
{
    public static void DoFade(float fadeIn, GameObject target, string message, float fadeOut)
    {
        DOVirtual.DelayedCall(fadeIn, () =>
        {
            if (target != null)
            {
                target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
            }
        });
    }
}
