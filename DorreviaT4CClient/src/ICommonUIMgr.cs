namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Marks the wizard manager shared by all product families (CommonUIMgr); callers use the
    /// class itself.
    /// </summary>
    public interface ICommonUIMgr
    {
    }
}
