using System;

[Serializable]
public struct MinMaxFloat
{
    #region Public Members
    public float min;
    public float max;
    #endregion

    #region Public Methods
    public MinMaxFloat(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    public float Draw(Random random)
    {
        return min + (float)random.NextDouble() * (max - min);
    }
    #endregion
}
