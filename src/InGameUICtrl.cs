/*
 * Shows and hides the in-game controls: hiding turns off both the crank and the loader slider, and
 * currentSliderControlState keeps the slider's last state.
 */
using UnityEngine;

public class InGameUICtrl : MonoBehaviour
{
    public GameObject controlRoots;
    public GameObject crankControl;
    public GameObject sliderControl;
    public bool currentSliderControlState;

    public void ChangeToHide()
    {
        crankControl.SetActive(false);
        ToggleLoaderSliderControl(false);
    }

    public void ChangeToCrank()
    {
        crankControl.SetActive(true);
    }

    public void ToggleLoaderSliderControl(bool on)
    {
        currentSliderControlState = on;
        sliderControl.SetActive(on);
    }
}
