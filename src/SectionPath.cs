using System;
using UnityEngine;

/// <summary>
/// One path of a section, in section-local 2D coordinates, a point per node of its track path.
/// </summary>
[Serializable]
public class SectionPath
{
    #region Private Members
    [SerializeField] private ListOfVector2 _points = new ListOfVector2();
    #endregion

    #region Properties
    public ListOfVector2 Points { get { return _points; } }
    #endregion
}
