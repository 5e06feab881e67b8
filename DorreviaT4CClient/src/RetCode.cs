namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The status the controller calls return on success.
    /// </summary>
    public static class RetCode
    {
        public const int OK = 1;
    }
}
