/*
 * Serializable tag for a datastore element's value type: float, int or string.
 */
using System;

[Serializable]
public enum DatastoreElementType
{
    Float,
    Int,
    String
}
