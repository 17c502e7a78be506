/// <summary>
/// Shared switch that makes buttons ignore taps while it is false.
/// </summary>
public class TouchManager : Singleton<TouchManager>
{
    public bool IsHandlingTouches { get; set; } = true;
}
