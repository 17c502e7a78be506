/// <summary>
/// Maps a ratio from 0 to 1 onto start..end, with end passed first; at 0.5 from 0 to 10, Linear
/// gives 5, QuadIn 2.5 and QuadOut 7.5.
/// </summary>
public static class InterpolateValue
{
    public enum EaseType
    {
        Linear,
        QuadIn,
        QuadOut
    }

    public static float GetValue(EaseType easeType, float ratio, float end, float start)
    {
        float eased = easeType == EaseType.QuadIn ? ratio * ratio : easeType == EaseType.QuadOut ? ratio * (2f - ratio) : ratio;
        return start + (end - start) * eased;
    }
}
