namespace MPKLibrary
{
    /// <summary>
    /// Unit codes of the programming key's parameters, the keys of GetUnitCollections.
    /// </summary>
    public enum units : short
    {
        Degreecelsius = 1,
        Kelvin = 2,
        Second = 3,
        Minute = 4,
        Hour = 5,
        Degree = 6,
        Cycles = 7,
        Volt = 8
    }
}
