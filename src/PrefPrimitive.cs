/// <summary>
/// Stored preference value types, with secured variants of float, int and bool.
/// </summary>
public enum PrefPrimitive
{
    Float,
    Int,
    Bool,
    SecuredFloat,
    SecuredInt,
    SecuredBool,
    String
}
