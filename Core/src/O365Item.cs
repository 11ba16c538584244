/*
 * Plain data holder for one directory or mail recipient entry, with address, name, class and
 * location fields, all public.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
  public class O365Item : object
  {
    public string Address;
    public string Displayname;
    public string Alias;
    public string[] EmailAddresses;
    public string ObjectClass;
    public string DN;
    public string CanonicalName;
    public string HomeServer;
    public string UserPrincipalName;
  }
}
