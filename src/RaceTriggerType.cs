/// <summary>
/// Marks a race trigger as the start line or the finish line.
/// </summary>
public enum RaceTriggerType
{
    StartLine,
    FinishLine
}
