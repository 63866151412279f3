/// <summary>
/// Value type of a transient entry: string, float, int or bool.
/// </summary>
public enum TransientType
{
    String,
    Float,
    Int,
    Bool
}
