/*
 * Keeps management-console settings in an XML file beside the executing assembly. Load walks the
 * root element's children, rebuilding the tenant list from UserListTennants and three global
 * values from GlobalConfiguration, and Save writes the same element names back. Each tenant
 * becomes an MMCUserListItem, and its two password fields pass through ConfigVarCrypt when written
 * and read. The private element readers return "", false, -1 or ushort.MaxValue for missing or
 * unparsable values, so a partial file still loads. CsLog appends timestamped lines to a file only
 * when a registry value enables it.
 */
using System;
using System.Linq;
using System.Xml;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Reflection;
using System.IO;
using System.Collections;
using Microsoft.Win32;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
  public class Configuration
  {
    /// <summary>
    /// This is a bare file name; Load() and Save() combine it with the directory of the executing
    /// assembly.
    /// </summary>
    public const string CONFIGURATION_FILE = "OfficeMaster.Exchange.Management.Config";
    /// <summary>
    /// Load replaces this whole collection when the file has a UserListTennants element; otherwise
    /// it keeps its current contents.
    /// </summary>
    public MMCUserListItemCollection UserListTennants = new MMCUserListItemCollection();
    public string LogFile = "OfficeMaster.Exchange.Management.Log";
    /// <summary>
    /// Load overwrites these flags only when GlobalConfiguration is present, and it compares them
    /// to "true" with exact case, so "True" gives false.
    /// </summary>
    public bool ShowLogonDomainAsDefault = true;
    public bool HideInitialConfigurationMessage = false;
    public Configuration()
    {
    }

    public void Load()
    {
      string FullFilename = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), CONFIGURATION_FILE );
      Load( FullFilename );
    }

    /// <summary>
    /// Any exception, such as a missing file or malformed XML, is caught and ignored. Fields
    /// assigned before the failure keep their new values and the rest keep their old ones.
    /// </summary>
    public void Load( string Filename )
    {
      try
      {
        var xmlDoc = new XmlDocument();
        xmlDoc.Load( Filename );
        // Unknown element names are skipped. If the same section appears twice, the later one wins
        // because each case assigns outright.
        foreach( XmlNode node in xmlDoc.DocumentElement.ChildNodes )
        {
          switch( node.Name )
          {
            case "UserListTennants":
              UserListTennants = GetUserListTennants( node );
              break;
            case "GlobalConfiguration":
              LogFile = GetElementString( node, "Logpath" );
              ShowLogonDomainAsDefault = GetElementString( node, "LogonDomainAsDefault" ) == "true";
              HideInitialConfigurationMessage = GetElementString( node, "HideInitialConfigurationMessage" ) == "true";
              break;
          }
        }
      }
      catch( Exception )
      {
      }
    }

    /// <summary>
    /// Linear search with ordinal string equality. With duplicate ids the first item wins, and null
    /// comes back when nothing matches.
    /// </summary>
    public MMCUserListItem GetItemByUniqueId( string UniqueId )
    {
      foreach( MMCUserListItem item in UserListTennants )
      {
        if( item.UniqueId == UniqueId )
          return item;
      }

      return null;
    }

    /// <summary>
    /// Picks the last child named Name, then collects the text of each child named Name + "_Entry",
    /// skipping empty entries. For example, "ADS_DCList" reads "ADS_DCList_Entry" elements, which
    /// is the form Save writes.
    /// </summary>
    private StringCollection GetStringList( XmlNode confignode, string Name )
    {
      StringCollection sc = new StringCollection();
      XmlNode listnode = null;
      foreach( XmlNode node in confignode.ChildNodes )
      {
        if( node.Name == Name )
          listnode = node;
      }

      if( listnode == null )
      {
        CsLog.Log( "Configuration: There are no sub entries in the configuration file." + string.Format( "({0}", Name ) );
      }
      else
      {
        foreach( XmlNode node in listnode.ChildNodes )
        {
          if( node.Name == Name + "_Entry" )
          {
            if( node.FirstChild == null )
              continue;

            // Only the first child node's text is used, so an entry holding mixed content yields
            // just its leading text.
            string str = node.FirstChild.InnerText;
            if( str != "" )
              sc.Add( str );
          }
        }
      }

      return sc;
    }

    /// <summary>
    /// Every child of the section becomes an item whatever its element name. Missing values take
    /// the readers' fallbacks instead of the MMCUserListItem initializers; for example, a missing
    /// O365_Uri gives "" and not the initializer's host name.
    /// </summary>
    private MMCUserListItemCollection GetUserListTennants( XmlNode confignode )
    {
      MMCUserListItemCollection UserList = new MMCUserListItemCollection();
      if( confignode == null )
      {
        CsLog.Log( "Configuration: There are no user list tennants configured." );
      }
      else
      {
        foreach( XmlNode node in confignode.ChildNodes )
        {
          MMCUserListItem Item = new MMCUserListItem();
          Item.DisplayName = GetElementString( node, "Displayname" );
          // The type is parsed as ushort and then cast, so a missing value becomes enum value
          // 65535.
          Item.Type = (MMCUserEntryType)GetElementShort( node, "TennantType" );
          // Both values parse as Int16, so anything outside -32768..32767, or an empty value,
          // becomes -1, even though the fields are int.
          Item.MaxUsers = GetElementInt16( node, "MaxUsers" );
          Item.SelectedBaseNode = GetElementInt16( node, "SelectedBaseNode" );
          Item.UniqueId = GetElementString( node, "UniqueID" );
          Item.Config_Changed = GetElementBool( node, "FlagChanged" );
          Item.ADS_DC = GetStringList( node, "ADS_DCList" );
          Item.ADS_GC = GetStringList( node, "ADS_GCList" );
          Item.ADS_Use_GC = GetElementBool( node, "ADS_UseGC" );
          Item.ADS_Port = GetElementShort( node, "ADS_Port" );
          Item.ADS_Username = GetElementString( node, "ADS_Username" );
          // Decode hands back the stored text unchanged when decoding throws.
          Item.ADS_Password = Decode( GetElementString( node, "ADS_Password" ) );
          Item.ADS_BaseDN = GetElementString( node, "ADS_BaseDN" );
          Item.O365_uri = GetElementString( node, "O365_Uri" );
          Item.O365_Port = GetElementShort( node, "O365_Port" );
          Item.O365_SSL = GetElementBool( node, "O365_SSL" );
          Item.O365_Cert = GetElementBool( node, "O365_VerifyCertificate" );
          Item.O365_Hybrid = GetElementBool( node, "O365_HybridMode" );
          Item.O365_UseLocalADS = GetElementBool( node, "O365_LocalADS" );
          Item.O365_UseADSUserConfiguration = GetElementBool( node, "O365_UserADS" );
          Item.O365_UseADSBasenode = GetElementBool( node, "O365_UseADSBasenode" );
          Item.O365_Username = GetElementString( node, "O365_Username" );
          Item.O365_Password = Decode( GetElementString( node, "O365_Password" ) );
          Item.O365_Connector = GetElementString( node, "O365_Connector" );
          Item.O365_ConnectorName = GetElementString( node, "O365_ConnectorName" );
          Item.O365_Basenode = GetElementString( node, "O365_Basenode" );
          UserList.Add( Item );
        }
      }

      return UserList;
    }

    /// <summary>
    /// Only the first element with a matching name counts. If that element is empty, the loop
    /// breaks and returns "", without looking at later duplicates.
    /// </summary>
    private string GetElementString( XmlNode Parent, string Element )
    {
      foreach( XmlNode node in Parent.ChildNodes )
      {
        if( node.Name == Element )
        {
          if( node.FirstChild == null )
            break;

          return node.FirstChild.InnerText;
        }
      }

      return "";
    }

    /// <summary>
    /// The comparison ignores case, so "TRUE" and "true" both give true, and a missing element
    /// gives false.
    /// </summary>
    private bool GetElementBool( XmlNode Parent, string Element )
    {
      return GetElementString( Parent, Element ).ToLower() == "true";
    }

    /// <summary>
    /// Convert.ToInt16 throws on "" and on out-of-range text, so both end at -1.
    /// </summary>
    private int GetElementInt16( XmlNode Parent, string Element )
    {
      string str = GetElementString( Parent, Element );
      try
      {
        return Convert.ToInt16( str );
      }
      catch( Exception ) { }

      return -1;
    }

    /// <summary>
    /// A negative number, a value above 65535 or an empty value throws here, and the caller gets
    /// ushort.MaxValue.
    /// </summary>
    private ushort GetElementShort( XmlNode Parent, string Element )
    {
      string str = GetElementString( Parent, Element );
      try
      {
        return Convert.ToUInt16( str );
      }
      catch( Exception ) { }

      return ushort.MaxValue;
    }

    public void Save()
    {
      string FullFilename = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), CONFIGURATION_FILE );
      Save( FullFilename );
    }

    /// <summary>
    /// Unlike Decode, this has no catch, so an encoding failure escapes to Save partway through
    /// writing.
    /// </summary>
    private string Encode( string StringToEncode )
    {
      ConfigVarCrypt cryp = new ConfigVarCrypt();
      return cryp.Encode( StringToEncode, true );
    }

    /// <summary>
    /// If decoding throws, the input comes back as is, so plain-text passwords from the file still
    /// load.
    /// </summary>
    private string Decode( string StringToDecode )
    {
      try
      {
        ConfigVarCrypt cryp = new ConfigVarCrypt();
        return cryp.Decode( StringToDecode, true );
      }
      catch( Exception )
      {
        return StringToDecode;
      }
    }

    /// <summary>
    /// Writes a Document root with UserListTennants followed by GlobalConfiguration. Every element
    /// name here must match what GetUserListTennants, GetStringList and Load look for, or values
    /// read back as fallbacks.
    /// </summary>
    public void Save( string Filename )
    {
      XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
      xmlWriterSettings.Indent = true;
      xmlWriterSettings.IndentChars = "   ";
      // Entitize writes newline characters in values as character references, so multi-line text
      // survives a reload intact.
      xmlWriterSettings.NewLineHandling = NewLineHandling.Entitize;
      XmlWriter writer = XmlWriter.Create( Filename, xmlWriterSettings );
      writer.WriteStartElement( "Document" );

      // User List Tennants
      writer.WriteStartElement( "UserListTennants" );
      foreach( MMCUserListItem list in UserListTennants )
      {
        writer.WriteStartElement( "UserListTennant" );
        writer.WriteElementString( "Displayname", list.DisplayName );
        // The enum is written as its int value and read back through a ushort parse, so values
        // above 65535 or below zero reload as 65535.
        writer.WriteElementString( "TennantType", string.Format( "{0}", (int)list.Type ) );
        writer.WriteElementString( "MaxUsers", string.Format( "{0}", list.MaxUsers ) );
        writer.WriteElementString( "SelectedBaseNode", string.Format( "{0}", list.SelectedBaseNode ) );
        writer.WriteElementString( "UniqueID", list.UniqueId );
        // Booleans are written in lowercase, which both the exact-case check in Load and
        // GetElementBool accept.
        writer.WriteElementString( "FlagChanged", list.Config_Changed == true ? "true" : "false" );
        writer.WriteElementString( "ADS_UseGC", list.ADS_Use_GC == true ? "true" : "false" );
        writer.WriteElementString( "ADS_Port", string.Format( "{0}", list.ADS_Port ) );
        writer.WriteElementString( "ADS_Username", list.ADS_Username );
        writer.WriteElementString( "ADS_Password", Encode( list.ADS_Password ) );
        writer.WriteElementString( "ADS_BaseDN", list.ADS_BaseDN );

        // The list element is written even when the collection is null or empty, and GetStringList
        // then yields an empty collection.
        writer.WriteStartElement( "ADS_DCList" );
        if( list.ADS_DC != null )
        {
          foreach( string entry in list.ADS_DC )
          {
            writer.WriteElementString( "ADS_DCList_Entry", entry );
          }
        }
        writer.WriteEndElement();

        writer.WriteStartElement( "ADS_GCList" );
        if( list.ADS_GC != null )
        {
          foreach( string entry in list.ADS_GC )
          {
            writer.WriteElementString( "ADS_GCList_Entry", entry );
          }
        }
        writer.WriteEndElement();

        writer.WriteElementString( "O365_Uri", list.O365_uri );
        writer.WriteElementString( "O365_Port", string.Format( "{0}", list.O365_Port ) );
        writer.WriteElementString( "O365_SSL", list.O365_SSL == true ? "true" : "false" );
        writer.WriteElementString( "O365_VerifyCertificate", list.O365_Cert == true ? "true" : "false" );
        writer.WriteElementString( "O365_HybridMode", list.O365_Hybrid == true ? "true" : "false" );
        writer.WriteElementString( "O365_LocalADS", list.O365_UseLocalADS == true ? "true" : "false" );
        writer.WriteElementString( "O365_UserADS", list.O365_UseADSUserConfiguration == true ? "true" : "false" );
        writer.WriteElementString( "O365_UseADSBasenode", list.O365_UseADSBasenode == true ? "true" : "false" );
        writer.WriteElementString( "O365_Username", list.O365_Username );
        writer.WriteElementString( "O365_Password", Encode( list.O365_Password ) );
        writer.WriteElementString( "O365_Connector", list.O365_Connector );
        writer.WriteElementString( "O365_ConnectorName", list.O365_ConnectorName );
        writer.WriteElementString( "O365_Basenode", list.O365_Basenode );
        // Closes this tenant's UserListTennant element before the next one starts.
        writer.WriteEndElement();
      }

      // Closes UserListTennants; the global section is a sibling, not a child, which Load expects.
      writer.WriteEndElement();

      writer.WriteStartElement( "GlobalConfiguration" );
      writer.WriteElementString( "Logpath", LogFile );
      writer.WriteElementString( "LogonDomainAsDefault", this.ShowLogonDomainAsDefault == true ? "true" : "false" );
      writer.WriteElementString( "HideInitialConfigurationMessage", this.HideInitialConfigurationMessage == true ? "true" : "false" );
      writer.WriteEndElement();


      writer.WriteEndElement();

      // Flush pushes buffered output before Close releases the file.
      writer.Flush();
      writer.Close();
    }
  }

  /// <summary>
  /// Data holder for EWS connection settings; EWSUri defaults to a relative service path, and SSL
  /// and certificate-ignore default to on.
  /// </summary>
  public class EWSCredentials
  {
    public bool EWSUseOAuth2 = false;
    public string EWSUri = "EWS/Exchange.asmx";
    public string EWSServer = "";
    public string EWSServiceUser = "";
    public string EWSPassword = "";
    public string EWSTenantId = "";
    public bool EWSSSL = true;
    public bool EWSIgnoreCert = true;
    public bool MicrosoftGraphRequired = true;
    public EWSCredentials() { }
  }

  /// <summary>
  /// The constructor sets every string to "" and the DC list to an empty collection, so only
  /// O365ServerConnection starts null.
  /// </summary>
  public class SnapInLogonCredentials
  {
    public string O365Username;
    public string O365Password;
    public string ADSUsername;
    public string ADSPassword;
    public ushort ADSPort;
    public StringCollection ADSDCList;
    public string O365ServerUri;
    public O365Connection O365ServerConnection;
    public SnapInLogonCredentials()
    {
      O365Username = "";
      O365Password = "";
      ADSUsername = "";
      ADSPassword = "";
      ADSPort = 0;
      ADSDCList = new StringCollection();
      O365ServerUri = "";
      O365ServerConnection = null;
    }
  }

  /// <summary>
  /// These initializers apply only to items built in code. Items from Load get the reader
  /// fallbacks, for example -1 for MaxUsers instead of 1000.
  /// </summary>
  public class MMCUserListItem
  {
    public MMCUserEntryType Type;
    public string DisplayName = "";
    public int MaxUsers = 1000;
    public string UniqueId = "";
    public int SelectedBaseNode;
    public StringCollection ADS_DC = new StringCollection();
    public StringCollection ADS_GC = new StringCollection();
    public bool ADS_Use_GC = true;
    public ushort ADS_Port = 0;
    public string ADS_Username = "";
    public string ADS_Password = "";
    public string ADS_BaseDN = "";
    public string O365_uri = "outlook.office365.com";
    public ushort O365_Port = 0;
    public bool O365_SSL = true;
    public bool O365_Cert = false;
    public bool O365_Hybrid = false;
    public bool O365_UseLocalADS = false;
    public bool O365_UseADSBasenode = false;
    public bool O365_UseADSUserConfiguration = false;
    public string O365_Username = "";
    public string O365_Password = "";
    public string O365_Connector = "";
    public string O365_ConnectorName = "";
    public string O365_Basenode = "";
    public bool Config_Changed = false;

    public MMCUserListItem()
    {
    }
  }

  /// <summary>
  /// Typed wrapper over CollectionBase.List. The indexer casts on get, so a non-item placed in the
  /// list by other means throws there.
  /// </summary>
  public class MMCUserListItemCollection : CollectionBase
  {
    public MMCUserListItem this[int index]
    {
      get { return (MMCUserListItem)List[index]; }
      set { List[index] = value; }
    }

    public int Add( MMCUserListItem item )
    {
      return List.Add( item );
    }

    public int IndexOf( MMCUserListItem item )
    {
      return List.IndexOf( item );
    }

    public void Insert( int index, MMCUserListItem item )
    {
      List.Insert( index, item );
    }

    public void Remove( MMCUserListItem item )
    {
      List.Remove( item );
    }

    public bool Contains( MMCUserListItem item )
    {
      return List.Contains( item );
    }
  }

  /// <summary>
  /// Static versions of the element helpers, for use with an XmlWriter or XmlNode supplied by the
  /// caller.
  /// </summary>
  public class XMLCFG
  {
    public static void SetElementString( XmlWriter writer, string Element, string Value )
    {
      writer.WriteElementString( Element, Value );
    }

    public static void SetElementBool( XmlWriter writer, string Element, bool Value )
    {
      if( Value )
        writer.WriteElementString( Element, "true" );
      else
        writer.WriteElementString( Element, "false" );
    }

    public static string GetElementString( XmlNode Parent, string Element )
    {
      foreach( XmlNode node in Parent.ChildNodes )
      {
        if( node.Name == Element )
        {
          if( node.FirstChild == null )
            break;

          return node.FirstChild.InnerText;
        }
      }

      return "";
    }

    /// <summary>
    /// A matching element whose text is not "true" does not end the search, so a later element with
    /// the same name can still give true. An empty matching element stops the search with false.
    /// </summary>
    public static bool GetElementBool( XmlNode Parent, string Element )
    {
      foreach( XmlNode node in Parent.ChildNodes )
      {
        if( node.Name == Element )
        {
          if( node.FirstChild == null )
            break;

          if( node.FirstChild.InnerText.ToLower() == "true" )
            return true;
        }
      }
      return false;
    }
  }

  public class CsLog
  {
    public static void Log( string LogString )
    {
      try
      {
        // A missing key or value, or a value that is not an int, throws here, and the outer catch
        // drops the message without logging it.
        RegistryKey regkey = Registry.LocalMachine.OpenSubKey( @"Software\Priroza" );
        int LogLevel = (int)regkey.GetValue( "mmcdebug" );
        DateTime LogDate = DateTime.Now.ToLocalTime();
        // Prefixes a bracketed local timestamp as day.month.year hour:minute:second.millisecond,
        // zero-padded to 2, 2, 4, 2, 2, 2 and 3 digits.
        LogString = string.Format( "[{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}:{5:D2}.{6:D3}] ", LogDate.Day, LogDate.Month, LogDate.Year, LogDate.Hour, LogDate.Minute, LogDate.Second, LogDate.Millisecond ) + LogString;
        // Only a level above zero writes anything; zero or a negative level turns logging off.
        if( LogLevel > 0 )
        {
          string strInstallDir = @"c:\jalribex.log";
          try
          {
            // AppendText creates the file if it does not exist, and any write failure is swallowed
            // so logging never interrupts the caller.
            StreamWriter sw = System.IO.File.AppendText( strInstallDir );
            sw.WriteLine( LogString );
            sw.Flush();
            sw.Close();
          }
          catch( Exception ) { }
        }
      }
      catch( Exception ) { }
    }
  }
}
