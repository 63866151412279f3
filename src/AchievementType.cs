/// <summary>
/// Three kinds of achievement progress: lifetime increments, session increments, or absolute.
/// </summary>
public enum AchievementType
{
    Incremental_Lifetime,
    Incremental_Session,
    Absolute
}
