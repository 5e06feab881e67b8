namespace Dorrevia.Framework
{
    /// <summary>
    /// Defines the name of the enum VCP polling state
    /// </summary>
    public enum VCPPollingState
    {
        /// <summary>
        /// No polling step is taken.
        /// </summary>
        DO_NOTHING = 0,
        /// <summary>
        /// Polls for a newly added port.
        /// </summary>
        CHECK_FOR_ADDED_PORT = 1,
        /// <summary>
        /// Polls for a port that has been removed.
        /// </summary>
        CHECK_FOR_REMOVED_PORT = 2
    }

    /// <summary>
    /// This interface defines the user manager functinalities.
    /// </summary>
    public interface IUserMgr
    {
        /// <summary>
        /// Authenticates the user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Password">The password.</param>
        /// <returns></returns>
        bool AuthenticateUser(string User, string Password);

        /// <summary>
        /// Update the user password.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Password">The password.</param>
        /// <returns></returns>
        bool UpdatePassword(string User, string Password);

        /// <summary>
        /// Gets the permission for user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <returns></returns>
        string[] GetFeatureListFor(string User);

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <returns></returns>
        string GetUser();

        /// <summary>
        /// Sets the user.
        /// </summary>
        /// <param name="User">The user.</param>
        void SetUser(string User);

        /// <summary>
        /// Gets the password for user.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <returns></returns>
        string GetPasswordFor(string User);

    }
}
