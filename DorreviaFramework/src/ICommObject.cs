namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ICommObject" interface provides access to certain comm objects importantly the FT and BLE comm protocols. This also helps to establish a successful connection between the framework and the controller.
    /// </summary>

    public interface ICommObject
    {
        int UnInit();
        int Register(object Key);
        int UnRegister(object Key);
        bool IsOpen();
        void SetStatus(bool PortStatus);
        /// <summary>
        /// The count comes back through the out parameter, not through the int return value.
        /// </summary>
        int GetNumberOfRegisterdObjects(out int NoOfRegisteredObjects);
    }
}
