using UnityEngine;

/// <summary>
/// Marks the player's object; its VehiclePhysics carries the player's VehicleProxy as a child.
/// </summary>
public class Player : MonoBehaviour
{
}
