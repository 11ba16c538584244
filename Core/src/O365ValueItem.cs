/*
 * Pairs an attribute name with an untyped value; the default constructor leaves both null.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
  public class O365ValueItem : object
  {
    public string Name;
    public object Value;

    public O365ValueItem()
    {
    }

    public O365ValueItem( string AttrName, object AttrValue )
    {
      Name = AttrName;
      Value = AttrValue;
    }
  }
}
