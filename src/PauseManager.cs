/// <summary>
/// Shared flag that other code sets and reads to mark the game as paused.
/// </summary>
public class PauseManager : Singleton<PauseManager>
{
    public bool IsPaused { get; set; }
}
