/*
 * Shows a paid revival prompt: it freezes game time, counts down using a UiAnimation's progress,
 * and then either charges coins and revives through CarParkGameRule or closes itself and runs the
 * stored callback. SetWaitSaveMe must be called first, since it sets the price, callback and
 * remaining time before starting the waitSaveMe coroutine by its string name. Pause and WaitOver
 * stop the coroutine by that same name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class SaveMePanel : MonoBehaviour
    {
        public Text coinPriceText;
        public Text timeText;
        public float remainTime;

        public int coinPrice;
        public UiAnimation uiAnimation;

        public System.Action waitOverEvent;

        public float waitTime = 5;

        private bool pause;

        void Start()
        {

        }

        public void SetWaitSaveMe(int _coinPrice, System.Action _callBack = null)
        {
            // Game time stays frozen until SucceedSaveMe sets the scale back to 1; WaitOver does
            // not restore it.
            TimeManager.scale = 0;
            coinPrice = _coinPrice;
            coinPriceText.text = _coinPrice.ToString();
            waitOverEvent = _callBack;
            remainTime = waitTime;
            //start countdown
            StartCoroutine("waitSaveMe");
        }

        public void OnCashBuy()
        {
            // With too little money nothing is charged, the panel stays open and the countdown
            // keeps running.
            if (Main.Sington().GetUserData().money >= coinPrice)
            {
                Main.Sington().GetUserData().money -= coinPrice;
                SucceedSaveMe();
            }

            else
            {
                Debug.Log("Don't have enough money!!");
            }
        }

        public void SucceedSaveMe()
        {
            TimeManager.scale = 1;
            eeGames.Widget.WidgetManager.Instance.Pop(WidgetName.SaveMePanel, true);
            CarParkGameRule.single.SaveMe();
        }

        public void Pause()
        {
            // Stops the coroutine before its loop ends, so the WaitOver call after the loop is
            // never reached.
            StopCoroutine("waitSaveMe");
            uiAnimation.Puase();
            pause = true;
        }

        public IEnumerator waitSaveMe()
        {
            if (!uiAnimation.doPlay)
            {
                uiAnimation.StartPlay();
            }
            while (uiAnimation.doPlay)
            {
                // Example: process 0.4 with waitTime 5 gives 3 seconds left; the int cast below
                // truncates, so 4.9 shows as 4.
                remainTime = (1 - uiAnimation.process) * waitTime;
                if (timeText)
                {
                    timeText.text = ((int)(remainTime)).ToString();
                }
                yield return null;
            }
            if (!pause)
            {
                WaitOver();
            }
            yield return null;
        }

        public void WaitOver()
        {
            // Stops the countdown when WaitOver is called directly, so it is not run a second time
            // when the animation ends.
            StopCoroutine("waitSaveMe");
            Debug.Log("Start Save Me Wait Over" + Time.unscaledTime);

            eeGames.Widget.WidgetManager.Instance.Pop(WidgetName.SaveMePanel, true);
            if (waitOverEvent != null)
            {
                waitOverEvent();
            }


        }


    }

}
