/*
 * One step of a video feedback prompt: description text, an Amplitude event name, and left, right
 * and center button settings.
 */
namespace WOTD.Shared;

public class VideoFeedbackStep
{
    public string Description { get; set; }
    public string AmplitudeEvent { get; set; }
    public ButtonConfig LeftButton { get; set; }
    public ButtonConfig RightButton { get; set; }
    public ButtonConfig CenterButton { get; set; }
}

/// <summary>
/// A button's title, primary-theme flag and tap callback.
/// </summary>
public class ButtonConfig
{
    public string Title { get; set; }
    public bool IsPrimaryTheme { get; set; }
    public System.Action Action { get; set; }
}
