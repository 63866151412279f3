/// <summary>
/// Tutorial setup steps that show, fill, hide or disable missiles and boost, spawn or despawn
/// fodder, and toggle prompts.
/// </summary>
public enum TutorialSetupAction
{
    ShowMissiles,
    FillMissiles,
    HideMissiles,
    DisableMissiles,

    ShowBoost,
    FillBoost,
    HideBoost,
    DisableBoost,

    SpawnFodder,
    DespawnFodder,

    ShowMansplainBoost,
    HideMansplainBoost,

    ShowMansplainMissiles,
    HideMansplainMissiles
}
