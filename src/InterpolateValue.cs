public static class InterpolateValue
{
    public enum EaseType
    {
        Linear,
        QuadIn,
        QuadOut
    }

    /// <summary>
    /// The eased value between start and end at ratio (0 to 1).
    /// </summary>
    public static float GetValue(EaseType easeType, float ratio, float end, float start)
    {
        float eased = easeType == EaseType.QuadIn ? ratio * ratio : easeType == EaseType.QuadOut ? ratio * (2f - ratio) : ratio;
        return start + (end - start) * eased;
    }
}
