/// <summary>
/// The vehicle a step puts the player in: truck, loader or digger.
/// </summary>
public enum CarType
{
    Truck,
    Loader,
    Digger
}
