/*
 * Applies a weather preset to the scene. Each WeatherData entry holds a skybox tint, ambient sky
 * color, light color and intensity, and a rain flag. Shortly after Awake it reads the current
 * level's weather value from Main and applies the matching entry, or a random entry from the first
 * four when that value is zero. The Get and Set context menu items let the editor copy the current
 * scene look into slots 0 to 3 or reapply it. Separate methods switch the rain object and change
 * the skybox exposure.
 */
using UnityEngine;

public class WhetherChange : MonoBehaviour {

    public Material sky;
    public GameObject rain;
    public Material water;
    public WeatherData[] weatherList;
    public Light light;

    public bool startRain = false;

    void Awake()
    {
        // Init runs 0.3 seconds after Awake rather than immediately.
        Invoke("Init", .3f);
    }

    void Init()
    {
        FreashScene();
    }

    private void GetWeatherData(int index = 0)
    {
        // Writes into weatherList, so the array needs at least index + 1 entries.
        weatherList[index].skyBoxColor = RenderSettings.skybox.GetColor("_Tint");
        weatherList[index].skyColor = RenderSettings.ambientSkyColor;
        weatherList[index].lightColor = light.color;
        weatherList[index].lightValue = light.intensity;
    }


    private void SetWeatherData(int index = 0)
    {
        RenderSettings.skybox.SetColor("_Tint", weatherList[index].skyBoxColor);
        RenderSettings.ambientSkyColor = weatherList[index].skyColor;
        light.GetComponent<Light>().color = weatherList[index].lightColor;
        light.GetComponent<Light>().intensity = weatherList[index].lightValue;

        // The rain object's active state always follows the preset's flag.
        if (weatherList[index].rain)
        {
            rain.SetActive(true);
        }
        else
        {
            rain.SetActive(false);
        }
    }

    public void StopRain()
    {
        rain.SetActive(false);
        // startRain is always set to the opposite of the rain object's new active state.
        startRain=true;
    }

    public void StartRain()
    {
        rain.SetActive(true);
        startRain = false;
    }

    [ContextMenu("GetWeather1")]
    public void GetWeather1()
    {
        GetWeatherData(0);
    }


    [ContextMenu("GetWeather2")]
    public void GetWeather2()
    {
        GetWeatherData(1);
    }

    [ContextMenu("GetWeather3")]
    public void GetWeather3()
    {
        GetWeatherData(2);
    }

    [ContextMenu("GetWeather4")]
    public void GetWeather4()
    {
        GetWeatherData(3);
    }
    [ContextMenu("SetWeather1")]
    public void SetWeather1()
    {
        SetWeatherData(0);
    }


    [ContextMenu("SetWeather2")]
    public void SetWeather2()
    {
        SetWeatherData(1);
    }

    [ContextMenu("SetWeather3")]
    public void SetWeather3()
    {
        SetWeatherData(2);
    }

    [ContextMenu("SetWeather4")]
    public void SetWeather4()
    {
        SetWeatherData(3);
    }

    public void SetNormal()
    {
        RenderSettings.skybox.SetFloat("_Exposure", 1.73f);
    }

    public void SetSmallSnow()
    {
        RenderSettings.skybox.SetFloat("_Exposure", 1.15f);
    }

    public void SetBigSnow()
    {
        // Adjusts the sky field's material directly, while the two methods above adjust
        // RenderSettings.skybox.
        sky.SetFloat("_Exposure", .83f);

    }



    public void FreashScene()
    {
        // The level's weather value is one-based, with zero meaning random; for example, 3 applies
        // weatherList[2].
        int weatherIndex= Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).weather;
        if (weatherIndex == 0)
        {
            // Random.Range with int arguments excludes the upper bound, so this picks an index
            // from 0 to 3.
            SetWeatherData(Random.Range(0, 4));
        }
        else
        {
            SetWeatherData(weatherIndex-1);
        }
       
    }

}
