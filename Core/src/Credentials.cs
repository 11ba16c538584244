/*
 * Holds a username and password as two public string fields.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class Credentials
    {
        public string Username;
        public string Password;
    }
}
