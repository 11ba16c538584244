/*
 * Presents a search result as a ListView row: the display name as text, a localized type and the
 * organization as subitems, and an icon picked from the object class. The row keeps the full
 * O365ItemInfo for the browser's OnOK to return. The info record is filled by the browser's
 * worker, and the comparer orders records by display-name length, then by name.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole.OfficeMaster
{
  public class Office365Item : ListViewItem
  {
    private O365ItemInfo          m_obj_info;

    public Office365Item(O365ItemInfo ObjectInfo)
    {
      // Cache member variables
      m_obj_info = ObjectInfo;

      // Set item properties
      ImageIndex = GetImageIndex(ObjectInfo.ObjectClass);
      Text       = ObjectInfo.DisplayName;

      // Add subitems
      SubItems.Add(GetDescription(ObjectInfo.ObjectClass));
      SubItems.Add(ObjectInfo.OrganizationName);
    }

    /// <summary>
    /// Matches case-insensitively against the browser's image list order: publicFolder lowers to
    /// publicfolder and gets 2; any unknown class falls back to the user icon 0.
    /// </summary>
    public int GetImageIndex(string ObjectClass)
    {
      switch (ObjectClass.ToLower())
      {
        case "user":
          return 0;
        case "group":
          return 1;
        case "publicfolder":
          return 2;
        default:
          return 0;
      }
    }

    /// <summary>
    /// The default label shares the user branch, so any unrecognized class is shown as a user.
    /// </summary>
    private string GetDescription(string ObjectClass)
    {
      string Result = "";

      switch (ObjectClass.ToLower())
      {
        case "user":
        default:
          Result = GetResourceString("ids_user");
        break;
        case "group":
          Result = GetResourceString("ids_s_group");
        break;
        case "publicfolder":
          Result = GetResourceString("ids_publicfolder");
        break;
      }
      return Result;
    }

    public string GetResourceString(string str)
    {
      // Same fallback order as the browser's lookup: core resources are tried only if the first
      // lookup throws, and <?> only if both throw.
      System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(@"Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
      System.Resources.ResourceManager coreResourceManager = Properties.Resources.ResourceManager;

      try
      {
        // Return Migration-specific resources string
        return resourceManager.GetString(str);
      }
      catch
      {
        try
        {
          // Return Core resources string
          return coreResourceManager.GetString(str);
        }
        catch
        {
          return "<?>";
        }
      }
    }

    public O365ItemInfo ObjectInfo
    {
      get { return m_obj_info; }
    }
  }

  public class O365ItemInfo
  {
    public String     MailAddress;
    public String     Name;
    public String     DisplayName;
    public String     Description;
    public String     ObjectClass;
    public String     DN;
    public String[]   EmailAddresses;
    public String     LegacyExchangeDN;
    public string     UserPrincipalName;
    public string     OrganizationName;
    public bool       IsHidden;
  }

  public class O365ItemInfoComparer : IComparer<O365ItemInfo>
  {
    public int Compare(O365ItemInfo x, O365ItemInfo y)
    {
      // Null records sort before all others, and two nulls are equal.
      if (x == null)
      {
        if (y == null)
        {
          // Both values are the same
          return 0;
        }

        // x is null but y isn't - not equal
        return -1;
      }
      else
      {
        if (y == null)
        {
          // x isn't null but y is - not equal
          return 1;
        }

        // First sort by name length
        int CompRes = x.DisplayName.Length.CompareTo(y.DisplayName.Length);
        // Shorter display names come first whatever their text, e.g. Bob sorts before Alice (3
        // before 5 characters); only equal lengths reach the culture-aware string comparison.
        if (CompRes != 0)
        {
          // Name length differs
          return CompRes;
        }

        // Name length is equal - return by comparing the names
        return x.DisplayName.CompareTo(y.DisplayName);
      }
    }
  }
}
