using System;
namespace RPCCommunication
{
    /// <summary>
    /// Contains the fields to request for a READPARAMETERVALUES service.
    /// </summary>
    [Serializable]
    public class ReadParameterValueRequestItem
    {
        /// <summary>
        /// Gets/sets the parameter id.
        /// </summary>
        public uint id;
    }
}
