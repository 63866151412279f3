/// <summary>
/// Lifecycle contract with Reset, Start, Stop and Update, plus a Flush that returns a bool.
/// </summary>
public interface IThingProcessor
{
    void Reset();
    void Update();
    bool Flush();
    void Start();
    void Stop();
}
