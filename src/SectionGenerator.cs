/*
 * Draws the section's exit rotation from the blueprint's range with the instance's own Random, so
 * it follows the seed. It then fills the track path with points every distanceBetweenNodes along a
 * circular arc, plus one exactly at its end, and finally updates the bounds and marks the nodes
 * complete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out a section's nodes: an arc of the blueprint's distance from the origin, heading +y,
/// that turns by the exit rotation (positive to the right, as a yaw).
/// </summary>
[Serializable]
public class SectionGenerator : ThingProcessor<SectionBlueprintInstance, Section>
{
    #region Public Members
    public float distanceBetweenNodes = 20f;
    #endregion

    #region Protected Methods
    protected override void Process(SectionBlueprintInstance blueprintInstance, Section section)
    {
        SectionBlueprint blueprint = blueprintInstance.Blueprint;
        section.BlueprintInstance = blueprintInstance;
        section.ExitRotation = new MinMaxFloat(blueprint.minExitRotation, blueprint.maxExitRotation).Draw(blueprintInstance.Random);

        List<Vector2> nodes = section.TrackPath;
        nodes.Clear();
        // The strict < keeps the end point from being added twice: with a distance of 50 and a
        // spacing of 20 the nodes sit at 0, 20, 40 and 50, and with a distance of 40 they sit at
        // 0, 20 and 40.
        for (int i = 0; i * distanceBetweenNodes < blueprint.distance; ++i)
        {
            nodes.Add(PointOnArc(i * distanceBetweenNodes, blueprint.distance, section.ExitRotation));
        }
        nodes.Add(PointOnArc(blueprint.distance, blueprint.distance, section.ExitRotation));

        section.UpdateBounds();
        section.State = Section.BuildState.NodesComplete;
    }
    #endregion

    #region Private Methods
    private static Vector2 PointOnArc(float distance, float length, float turnDegrees)
    {
        float turn = turnDegrees * Mathf.Deg2Rad;
        // A turn near zero would make the radius huge or infinite, so the path runs straight up +y
        // instead.
        if (Mathf.Abs(turn) < 1e-4f)
        {
            return new Vector2(0f, distance);
        }
        // The radius makes an arc of the given length turn by the given angle. For a length of 100
        // and a turn of 90°, the radius is about 63.7 and the end point is about (63.7, 63.7), to
        // the right.
        float radius = length / turn;
        float angle = distance / radius;
        return new Vector2(radius * (1f - Mathf.Cos(angle)), radius * Mathf.Sin(angle));
    }
    #endregion
}
