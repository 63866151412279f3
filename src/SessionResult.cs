/// <summary>
/// Whether a session ended cancelled or completed.
/// </summary>
public enum SessionResult
{
    Cancelled,
    Completed
}
