/// <summary>
/// Implementers receive OnScriptReload when scripts are reloaded.
/// </summary>
public interface IScriptReloadListener
{
    void OnScriptReload();
}
