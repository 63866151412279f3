using UnityEngine;

/// <summary>
/// The player's vehicle body; TrackGenerator finds the player's VehicleProxy among its children.
/// </summary>
public class VehiclePhysics : MonoBehaviour
{
}
