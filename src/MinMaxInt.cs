using System;

[Serializable]
public struct MinMaxInt
{
    #region Public Members
    public int min;
    public int max;
    #endregion

    #region Public Methods
    public MinMaxInt(int min, int max)
    {
        this.min = min;
        this.max = max;
    }

    /// <summary>
    /// Both min and max included.
    /// </summary>
    public int Draw(Random random)
    {
        return random.Next(min, max + 1);
    }
    #endregion
}
