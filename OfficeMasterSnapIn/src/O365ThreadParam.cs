/*
 * Carries the connection and search text into the background search.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
  internal class O365ThreadParam
  {
    public O365Connection    Interface;
    public string            FindText;
  }
}
