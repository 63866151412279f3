/// <summary>
/// Who a vehicle belongs to: the player, a racer, or an NPC.
/// </summary>
public enum VehicleType
{
    Player,
    Racer,
    NPC
}
