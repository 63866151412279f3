using UnityEngine;

/// <summary>
/// Marks the prefab of an object that ObjectBlueprint places along a section.
/// </summary>
public class TrackObject : MonoBehaviour
{
}
