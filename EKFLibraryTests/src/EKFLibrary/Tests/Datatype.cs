namespace EKFLibrary.Tests
{
    /// <summary>
    /// Data type names of the parameter databases (tblParameters.Datatype) that the tests set on a
    /// parameter.
    /// </summary>
    public enum Datatype
    {
        BIT
    }
}
