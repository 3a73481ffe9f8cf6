// Stand-in for DOTween (DG.Tweening): delayed calls only, run on the engine stand-in's clock.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOVirtual
    {
        public static void DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Core.DelayedCalls.Add(delay, callback, ignoreTimeScale);
        }
    }
}

namespace DG.Tweening.Core
{
    static class DelayedCalls
    {
        internal static void Add(float delay, TweenCallback callback, bool ignoreTimeScale)
        {
            Host.After(delay, ignoreTimeScale, () => callback(), null);
        }
    }
}
