namespace Dorrevia.Framework
{
    /// <summary>
    /// interface for LicenseMgr
    /// </summary>
    public interface ILicenseMgr
    {
        /// <summary>
        /// This function shall initialize the License Manager
        /// </summary>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int Init();

        /// <summary>
        /// This function shall unintialize the License Manager
        /// </summary>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int UnInit();

        /// <summary>
        /// This function returns the Product Supported Type for update check
        /// </summary>
        /// <returns>
        /// Returns Supported Type i.e ERC, ETC
        /// </returns>
        void GetUpdatedSupported(string Product, ref string Supported);

        /// <summary>
        /// This function shall Check for the license key
        /// </summary>
        /// <param name="LicenseKey">License Key</param>
        /// <param name="InstalledData">Installed Date</param>
        /// <returns>
        /// Returns 0 on successfull license key check
        /// </returns>
        int CheckLicense(string LicenseKey, string InstalledData);

        /// <summary>
        /// This function shall provide the Expiry date and no of days of validity
        /// </summary>
        /// <param name="LicenseKey">License Key</param>
        /// <param name="InstalledData">Installed Date</param>
        /// <param name="NDays">No of Days</param>
        /// <param name="ExpiryDate">Expiry Date</param>
        /// <returns>
        /// Returns 0 on successfull license key check
        /// </returns>
        int GetExpiryDate(string LicenseKey, string InstalledDate, out string NDays, out string ExpiryDate);

        /// <summary>
        /// This function shall return the license key
        /// </summary>
        /// <param name="LicenseKey">License key string</param>
        /// <returns></returns>
        int GetLicenseKey(out string LicenseKey);

	   /// <summary>
	   /// This function returns the License ID
	   /// </summary>
	   /// <returns>
	   /// License ID
	   /// </returns>
	   string GetLicenseId();

        /// <summary>
        /// This function updates the License 
        /// </summary>
        /// <param name="LicenseKey">License Key</param>
        /// <returns>
        /// Returns True on successfull license updation
        /// </returns>
        bool UpdateLicense(string LicenseKey);

        /// <summary>
        /// This function shall set the License key without check
        /// </summary>
        /// <param name="LicenseKey">License key string</param>
        /// <returns></returns>
        int NSetLicenseKey(string LicenseKey);

        /// <summary>
        /// This function shall return the installed date
        /// </summary>
        /// <param name="InstalledData">License key string</param>
        /// <param name="InstalledDate">Installed Date in string</param>
        /// <returns></returns>
        int GetInstalledDate(string InstalledData, out string InstalledDate);
    }
}
