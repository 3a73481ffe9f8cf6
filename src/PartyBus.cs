/*
 * Keeps the body and wheel materials textured from the saved data of the car named CarName. Awake
 * applies the saved paint and wheel once, then registers for three notifications named after the
 * refresh methods. The two Temp methods each swap in one previewed surface, and
 * FreashPartyBusSurface restores both saved surfaces. Setting canFresh to false makes all three
 * methods do nothing.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBus : MonoBehaviour
{
    public Material body;
    public Material wheel;
    public string CarName = "car1";
    public bool canFresh = true;
    void Awake()
    {
        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Color");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Wheel");
        if (GetComponent<RCCCarControllerV2>() != null)
        {
            GDECarData currentCar;
            Main.Sington().GetGameData().TryGetCustom(CarName, out currentCar);
            // Top speed comes from saved car data, only when a car controller is attached and the
            // car has saved data.
            if (currentCar != null)
                GetComponent<RCCCarControllerV2>().maxspeed = currentCar.speed;
        }
    }

    public void FreashPartyBusSurface()
    {
        if (!canFresh)
            return;
        GDECarData currentCar;
        Main.Sington().GetGameData().TryGetCustom(CarName, out currentCar);
        if (currentCar != null)
        {
            // Textures are loaded from Resources under CarTex; a missing or non-texture asset
            // becomes null through the as cast and clears _MainTex.
            Texture Textemp = Resources.Load("CarTex/" + currentCar.nowpaint.resouce) as Texture;
            // body and wheel are shared Material references, so this change reaches every renderer
            // that uses them, not just this car.
            body.SetTexture("_MainTex", Textemp);
            Textemp = Resources.Load("CarTex/" + currentCar.nowwheel.resouce) as Texture;
            wheel.SetTexture("_MainTex", Textemp);
        }
    }
    public void FreashPartyBusSurface_Temp_Wheel()
    {
        if (!canFresh)
            return;
        GDECarData currentCar;
        Main.Sington().GetGameData().TryGetCustom(CarName, out currentCar);
        if (currentCar != null )
        {
            
            // Only the wheel is swapped here, and the body keeps whichever paint was last set.
            Texture Textemp = Resources.Load("CarTex/" + currentCar.tempwheel.resouce) as Texture;
            wheel.SetTexture("_MainTex", Textemp);
        }
    }
    public void FreashPartyBusSurface_Temp_Color()
    {
        if (!canFresh)
            return;
        GDECarData currentCar;
        Main.Sington().GetGameData().TryGetCustom(CarName, out currentCar);
        if (currentCar != null)
        {
            Texture Textemp = Resources.Load("CarTex/" + currentCar.temppaint.resouce) as Texture;
            // The temporary paint stays on the body until a FreashPartyBusSurface call restores
            // the saved paint.
            body.SetTexture("_MainTex", Textemp);
        }
    }
}
