/*
 * Serializable snapshot of a spot on a track, including its world position.
 */
using UnityEngine;

[System.Serializable]
public struct TrackPosition
{
    public float distance;

    public float trackDistance;

    public float offset;

    public int trackIx;

    public float trackAlpha;

    public Vector3 position;
}
