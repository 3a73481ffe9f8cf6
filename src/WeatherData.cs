/*
 * Serializable sky, light and rain settings of one weather.
 */
using UnityEngine;

[System.Serializable]
public class WeatherData
{
    public Color skyBoxColor;
    public Color skyColor;
    public Color lightColor;
    public float lightValue;
    public bool rain;
}
