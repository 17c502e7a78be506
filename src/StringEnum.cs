/// <summary>
/// Base for typed string ids: equality, hashing and ToString all use the wrapped string, so two
/// separately built instances with the same text compare equal, and two null references are equal
/// to each other.
/// </summary>
public abstract class StringEnum<T> where T : StringEnum<T>
{
    private readonly string m_Value;

    protected StringEnum(string value)
    {
        m_Value = value;
    }

    public static explicit operator string(StringEnum<T> value) => value?.m_Value;
    public static bool operator ==(StringEnum<T> a, StringEnum<T> b) => (string)a == (string)b;
    public static bool operator !=(StringEnum<T> a, StringEnum<T> b) => !(a == b);

    public override bool Equals(object obj) => obj is StringEnum<T> other && other.m_Value == m_Value;
    public override int GetHashCode() => m_Value.GetHashCode();
    public override string ToString() => m_Value;
}
