using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace JointItems
{
    /// <summary>
    /// The digger arm's steps, played in order one stepTime apart; each sends its message up to
    /// the digger.
    /// </summary>
    public class JointItemSequenceAction : MonoBehaviour
    {
        public List<string> steps = new List<string>();
        public float stepTime = 1;

        public void BeginSequenceAction()
        {
            for (int i = 0; i < steps.Count; i++)
            {
                string step = steps[i];
                DOVirtual.DelayedCall(i * stepTime, () =>
                {
                    gameObject.SendMessageUpwards(step, null, SendMessageOptions.DontRequireReceiver);
                }, false);
            }
        }
    }
}
