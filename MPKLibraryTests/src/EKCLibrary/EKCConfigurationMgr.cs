namespace EKCLibrary
{
    /// <summary>
    /// The MPK tests declare a field of this type and never use it. No EKC library is in the tree,
    /// so the type stands here, empty, for that field.
    /// </summary>
    internal class EKCConfigurationMgr
    {
    }
}
