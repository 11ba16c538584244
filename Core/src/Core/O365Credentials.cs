namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
    /// <summary>
    /// Administrative credentials for Office 365 and On-premises instances of AD.
    /// </summary>
    public class O365Credentials
    {
        /// <summary>
        /// Public mutable fields with no validation; null is possible until a caller assigns them.
        /// </summary>
        public string O365Username;

        public string O365Password;

        public string ADSUsername;

        /// <summary>
        /// Held as plain strings in memory, like the Office 365 password.
        /// </summary>
        public string ADSPassword;

        public string O365ServerUri;
    }
}
