namespace Dorrevia.Framework
{
    /// <summary>
    /// Interface for MAPMgr
    /// </summary>
    public interface IMAPMgr
    {
        /// <summary>
        /// This function returns the column name.
        /// </summary>
        /// <param name="FileName">MAP File path name</param>
        /// <param name="FieldName">Field Name</param>
        /// <param name="ColumnName">Column Name</param>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int GetColumnName(string FileName, string FieldName, out string ColumnName);
    }
}
