/*
 * Carries a user's mail address, name and display name as public fields.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserQuickInfo
    {
        public string MailAddress;
        public string Name;
        public string DisplayName;
    }
}
