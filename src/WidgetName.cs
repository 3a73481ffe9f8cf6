/// <summary>
/// The names the widgets register under.
/// </summary>
public static class WidgetName
{
    public const string SaveMePanel = "SaveMePanel";
    public const string FreeModeEndReewardPanel = "FreeModeEndReewardPanel";
    public const string ResultPanel = "ResultPanel";
}
