/*
 * Backs snap-in property pages for users, groups, public folders and bulk selections. It reads
 * layered settings, fills custom combo boxes and checkboxes with them, turns selections back into
 * strings and writes the changes. Values come from the edited directory object, from a global
 * Fadsi2 object or a ConfigurationPath, and from the object its USP attribute names. For cloud
 * mailboxes they come from a '##'-joined 'XXX=value' string fetched over EWS. The markers '~D'
 * (default), '~E' (empty) and '~M' (no change in bulk mode) run through reading, display and
 * saving. CheckBaseNode opens the objects first, Initialize* methods fill controls, Get*Value
 * results go through AddValueToCollect, and SaveCollection or Bulk_SaveCollection write them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;
using System.Resources;
using System.DirectoryServices;

using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// One helper instance serves one edited object, or in cloud mode one mailbox address. It holds
    /// the Fadsi2 handles, the tooltip texts, the EWS cache and the pending changes for that
    /// object.
    /// </summary>
    public class CSSnapinHelper
    {
        /// <summary>
        /// The directory object being edited, which CheckBaseNode opens at m_ObjPath. The two cloud
        /// constructors leave it null, and GetADSValue re-targets it and closes it.
        /// </summary>
        private Fadsi2 m_object;
        /// <summary>
        /// Holds the object named by the edited object's USP attribute once CheckBaseNode or
        /// UpdateUspInterface opens it. The Initialize* methods read the middle level of each
        /// setting from it, between the global value and the object's own value.
        /// </summary>
        private Fadsi2 m_uspobj;
        /// <summary>
        /// Global settings object used when configuration lives in the directory. CheckBaseNode
        /// first opens a system object through it and then reopens it at the address that system
        /// object reports. It is null whenever m_localConfig is the source.
        /// </summary>
        private Fadsi2 m_global;
        /// <summary>
        /// Alternative global source used when no directory global object is given.
        /// GetGlobalPrirozaValue only falls back to it when m_global is null.
        /// </summary>
        private ConfigurationPath m_localConfig;
        /// <summary>
        /// Full value read from the UserAttributeType setting. It is passed to each Fadsi2 that
        /// reads or writes Priroza attributes, including the per-object handles opened during bulk
        /// saves, and it stays empty until CheckBaseNode runs.
        /// </summary>
        private string m_userAttrType = "";
        /// <summary>
        /// m_userAttrType with its first three characters removed. Both save methods read this
        /// plain attribute after writing and dump the stored result to the log.
        /// </summary>
        private string m_userAttr = "";
        /// <summary>
        /// Directory path of the edited object, opened on m_object by CheckBaseNode; it is empty
        /// for the cloud constructors.
        /// </summary>
        private string m_ObjPath = "";
        /// <summary>
        /// Chooses which system object CheckBaseNode opens on m_global: the domain-level one when
        /// true, the organization-level one when false.
        /// </summary>
        private bool m_domain_node;

        /// <summary>
        /// Tooltip headlines attached to combo entries. m_individual goes on the object's own
        /// entries, m_groupdefault on a default entry that reflects the USP-level value, and
        /// m_globaldefault on one that reflects the global value.
        /// </summary>
        private string m_individual = "";
        private string m_globaldefault = "";
        private string m_groupdefault = "";

        /// <summary>
        /// Mailbox address of a cloud object. It is the target of every EWS read and write and the
        /// key for the Office 365 lookup in GetObjectValue.
        /// </summary>
        private string m_ews_address = "";
        /// <summary>
        /// EWS connection settings. A non-null value switches GetObjectPrirozaValue from m_object
        /// to the EWS cache. ReloadEWSCache and the cloud branch of SaveCollection read it without
        /// a null check.
        /// </summary>
        private EWSCredentials m_ews;

        /// <summary>
        /// Office 365 connection. When it is set, SaveCollection takes the EWS path and display
        /// names are looked up through it instead of the directory.
        /// </summary>
        private O365Connection m_o365;

        /// <summary>
        /// Raw '##'-joined 'XXX=value' string last read over EWS. It stays null until the first
        /// GetObjectPrirozaValue or ReloadEWSCache call; GetEWSCachedValue and MergeEWSCache parse
        /// it.
        /// </summary>
        private string m_ews_cache;
        /// <summary>
        /// Error code from the EWS helper that ReloadEWSCache treats as 'no stored properties yet'
        /// instead of as a failure worth a message box.
        /// </summary>
        private const uint ERROR_NOTFOUND = 1168;

        /// <summary>
        /// Font name handed to every combo entry this class adds; GetDefaultFont exposes it to
        /// callers.
        /// </summary>
        private string DEFAULT_FONT = "MS Sans Serif";
        /// <summary>
        /// Placeholder text that InitializePassword shows when the object has no password value of
        /// its own.
        /// </summary>
        private string EMPTY_PWD = "##############";

        /// <summary>
        /// Pending attribute/value pairs collected from the controls. The save methods walk it by
        /// index, and GetObjectValue prefers its values over stored ones.
        /// </summary>
        private CollectionList m_collection;

        /// <summary>
        /// Kind of page this helper serves. The bulk kind puts a 'no change' entry at the top of
        /// each combo box and shifts the default and empty indices by one.
        /// </summary>
        private CSUserSnapInType m_type;

        /// <summary>
        /// Cloud mailbox with a directory-held global configuration. ObjectAddress is the mailbox
        /// address, not a directory path. m_object stays null, so value reads go through the EWS
        /// cache (which needs ews) or through Office 365.
        /// </summary>
        public CSSnapinHelper(CSUserSnapInType Type, string ObjectAddress, Fadsi2 GlobalObject, bool DomainNode, O365Connection Office365, EWSCredentials ews)
        {
            m_type = Type;
            m_object = null;
            m_global = GlobalObject;
            // A fresh, unopened handle; it is opened only when CheckBaseNode finds a '~A' USP
            // reference or UpdateUspInterface is called.
            m_uspobj = new Fadsi2();
            m_localConfig = null;
            m_ObjPath = "";
            m_ews_address = ObjectAddress;
            m_collection = new CollectionList();

            m_domain_node = DomainNode;

            m_ews = ews;
            m_o365 = Office365;

        }

        /// <summary>
        /// Cloud mailbox whose global settings come from a local ConfigurationPath; DomainNode does
        /// not apply and is fixed to false.
        /// </summary>
        public CSSnapinHelper(CSUserSnapInType Type, string ObjectAddress, ConfigurationPath GlobalObject, O365Connection Office365, EWSCredentials ews)
        {
            m_type = Type;
            m_object = null;
            m_global = null;
            m_uspobj = new Fadsi2();
            m_localConfig = GlobalObject;
            m_ObjPath = "";
            m_ews_address = ObjectAddress;
            m_collection = new CollectionList();

            m_domain_node = false;
            m_ews = ews;

            m_o365 = Office365;
        }

        /// <summary>
        /// Directory object with a directory-held global configuration. m_ews stays null, so
        /// GetObjectPrirozaValue reads m_object directly. m_o365 keeps its default null, so
        /// IsOffice365Connection returns false.
        /// </summary>
        public CSSnapinHelper(CSUserSnapInType Type, string ObjectPath, Fadsi2 GlobalObject, Fadsi2 UspObject, Fadsi2 Object, bool DomainNode)
        {
            m_type = Type;
            m_object = Object;
            m_global = GlobalObject;
            m_uspobj = UspObject;
            m_localConfig = null;
            m_ObjPath = ObjectPath;
            m_collection = new CollectionList();
            m_domain_node = DomainNode;

            m_ews = null;
        }

        /// <summary>
        /// Directory object with a local ConfigurationPath for global settings. m_domain_node keeps
        /// its default false, and CheckBaseNode ignores it anyway because m_global is null.
        /// </summary>
        public CSSnapinHelper(CSUserSnapInType Type, string ObjectPath, ConfigurationPath GlobalObject, Fadsi2 UspObject, Fadsi2 Object)
        {
            m_type = Type;
            m_object = Object;
            m_global = null;
            m_uspobj = UspObject;
            m_localConfig = GlobalObject;
            m_ObjPath = ObjectPath;
            m_collection = new CollectionList();

            m_ews = null;
        }

        public string GetDefaultFont()
        {
            return (DEFAULT_FONT);
        }

        public string GetVersion()
        {
            string info = "Version 7.1.0.0";

            // Read Version Info
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (attributes.Length > 0)
            {
                info = ((AssemblyFileVersionAttribute)attributes[0]).Version;
                // v[1] to v[3] are indexed directly, so the file version must have four
                // dot-separated parts; v[0] is split off but not shown.
                string[] v = info.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                info = String.Format("Version {0}.{1}.{2}.{3}", "8", v[1], v[2], v[3]);
                if (IsX64())
                {
                    info += " x64";
                }
                
            }

            return (info);
        }

        /// <summary>
        /// Reports true when the PROCESSOR_ARCHITECTURE environment variable contains '64', as in
        /// 'AMD64' or 'IA64'; an unset variable gives false. The variable reflects the running
        /// process, so a 32-bit process on 64-bit Windows sees 'x86'.
        /// </summary>
        private bool IsX64()
        {
            string val = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
           
            if (val != null && val.Contains("64"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for helpers built with a non-null O365Connection; the two directory
        /// constructors never assign m_o365.
        /// </summary>
        public bool IsOffice365Connection()
        {
            return (m_o365 != null);
        }

        public O365Connection GetOffice365Interface()
        {
            return m_o365;
        }

        /// <summary>
        /// Looks a string up in the satellite resource set first and in the project's own resources
        /// second. The fallback only runs when the first lookup throws, for example when its
        /// resource set cannot be found. A key missing from a found set returns null without
        /// falling back. '&lt;?&gt;' is returned when both lookups throw.
        /// </summary>
        public string GetResourceString(string str)
        {
            // A new ResourceManager is built on every call, and each Initialize* method calls this
            // several times per control.
            ResourceManager rm = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager rmlocal = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return (rm.GetString(str));
            }
            catch
            {
                try
                {
                    return (rmlocal.GetString(str));
                }
                catch
                {
                    return ("<?>");
                }
            }
        }

        /// <summary>
        /// Replaces the three Fadsi2 handles and drops any local configuration, so
        /// GetGlobalPrirozaValue reads m_global afterwards. Nothing is opened here; CheckBaseNode
        /// does that.
        /// </summary>
        public void SetInterfaces(Fadsi2 GlobalObject, Fadsi2 UspObject, Fadsi2 Object)
        {
            m_object = Object;
            m_global = GlobalObject;
            m_uspobj = UspObject;
            m_localConfig = null;
        }

        /// <summary>
        /// Counterpart for a local configuration: m_global is cleared so that GetGlobalPrirozaValue
        /// and CheckBaseNode take their local branches.
        /// </summary>
        public void SetInterfaces(ConfigurationPath GlobalObject, Fadsi2 UspObject, Fadsi2 Object)
        {
            m_object = Object;
            m_global = null;
            m_uspobj = UspObject;
            m_localConfig = GlobalObject;
        }

        /// <summary>
        /// Stores the three tooltip texts as given. The Initialize* methods copy them into the
        /// entries they add, so they take effect only for controls filled afterwards.
        /// </summary>
        public void SetTipInfos(string GlobalDefault, string GroupDefault, string Individual)
        {
            m_individual = Individual;
            m_groupdefault = GroupDefault;
            m_globaldefault = GlobalDefault;
        }

        /// <summary>
        /// Moves m_uspobj to a new USP target. The old object is always closed, and a new one is
        /// opened unless Path is '~D', which leaves m_uspobj closed. After a successful open, the
        /// attribute type read by CheckBaseNode is reapplied so Priroza attributes read the same
        /// way as before.
        /// </summary>
        public void UpdateUspInterface(string Path)
        {
            m_uspobj.CloseObject();
            if (Path != "~D")
            {
                if (m_uspobj.OpenObject(Path))
                {
                    m_uspobj.SetPrirozaAttributeType(m_userAttrType);
                }
            }
        }

        /// <summary>
        /// Like SetTipInfos but takes resource names. An empty name leaves the previous text in
        /// place instead of clearing it.
        /// </summary>
        public void SetTipInfosResNames(string GlobalDefault, string GroupDefault, string Individual)
        {
            if (Individual.Length > 0)
                m_individual = GetResourceString(Individual);
            if (GroupDefault.Length > 0)
                m_groupdefault = GetResourceString(GroupDefault);
            if (GlobalDefault.Length > 0)
                m_globaldefault = GetResourceString(GlobalDefault);
        }

        public string GetUserAttrType()
        {
            return (m_userAttrType);
        }

        public string GetUserAttribute()
        {
            return (m_userAttr);
        }

        /// <summary>
        /// Reads one plain attribute of another directory object by reusing m_object. The object is
        /// opened at DN and closed again, so afterwards m_object no longer stands on the object
        /// CheckBaseNode opened. A failed open or any exception yields an empty string, the same as
        /// an empty stored value.
        /// </summary>
        public string GetADSValue(string DN, string Attribute)
        {
            try
            {
                if (m_object.OpenObject(DN))
                {
                    string val = m_object.GetAttribute(Attribute);
                    m_object.CloseObject();
                    return (val);
                }
                else
                {
                    return ("");
                }
            }
            catch
            {
                return ("");
            }
        }

        /// <summary>
        /// Tests write access by writing an attribute back. Users and public folders use 'title';
        /// every other kind uses 'extensionName'. It returns false when the test write fails and
        /// true when it succeeds, so true means the object is writable.
        /// </summary>
        public bool CheckReadOnly()
        {
            CsLog.Log(String.Format("CheckReadOnly: Function in progress."));

            if (m_type == CSUserSnapInType.SnapInTypeUser || m_type == CSUserSnapInType.SnapInTypePublicFolder)
            {
                CsLog.Log(String.Format("CheckReadOnly: Function in progress for Public Folders and Users."));

                string testvalue = m_object.GetAttributeRefreshed("title");
                CsLog.Log(String.Format("CheckReadOnly: Testvalue read ({0}).", testvalue));

                // An existing value is written back as it is, so a passing test leaves the
                // attribute unchanged.
                if (testvalue.Length > 0)
                {
                    if (!m_object.SetAttribute("title", testvalue))
                    {
                        CsLog.Log(String.Format("CheckReadOnly: Testvalue cannot be written back! Attribute is readonly."));
                        return (false);
                    }
                    else
                    {
                        CsLog.Log(String.Format("CheckReadOnly: Testvalue successfully written back! Attribute is writable."));
                    }
                }
                else
                {
                    // With no value to reuse, a temporary marker '_-_-' proves the write works and
                    // is then cleared so the attribute ends empty again.
                    if (!m_object.SetAttribute("title", "_-_-"))
                    {
                        CsLog.Log(String.Format("CheckReadOnly: Testvalue cannot be written! Attribute is readonly."));
                        return (false);
                    }
                    else
                    {
                        CsLog.Log(String.Format("CheckReadOnly: Testvalue successfully written! Attribute is writable."));
                        m_object.SetAttribute("title", "");
                    }
                }

                return (true);
            }
            else if (m_type == CSUserSnapInType.SnapInTypeGroup)
            {
                string testvalue = m_object.GetAttributeRefreshed("extensionName");
                if (testvalue.Length > 0)
                {
                    if (!m_object.SetAttribute("extensionName", testvalue))
                        return (false);
                }
                else
                {
                    if (!m_object.SetAttribute("extensionName", "_-_-"))
                        return (false);
                    m_object.SetAttribute("extensionName", "");
                }
                return (true);
            }
            else if (m_type == CSUserSnapInType.SnapInTypeBulk)
            {
                string testvalue = m_object.GetAttributeRefreshed("extensionName");
                if (testvalue.Length > 0)
                {
                    if (!m_object.SetAttribute("extensionName", testvalue))
                        return (false);
                }
                else
                {
                    if (!m_object.SetAttribute("extensionName", "_-_-"))
                        return (false);
                    m_object.SetAttribute("extensionName", "");
                }
                return (true);
            }
            else
            {
                string testvalue = m_object.GetAttributeRefreshed("extensionName");
                if (testvalue.Length > 0)
                {
                    if (!m_object.SetAttribute("extensionName", testvalue))
                        return (false);
                }
                else
                {
                    if (!m_object.SetAttribute("extensionName", "_-_-"))
                        return (false);
                    m_object.SetAttribute("extensionName", "");
                }
                return (true);
            }
        }

        /// <summary>
        /// Opens the objects that later reads need and learns the attribute type. With a directory
        /// global object it opens the domain or organization system object, reads
        /// 'MSXSystemAttributeType' and 'UserAttributeType', and moves m_global to the global
        /// settings address. It then opens m_object at m_ObjPath and, when the object's USP
        /// attribute holds a '~A' reference, opens m_uspobj there. With a local configuration it
        /// reads the type from the system section instead. A USP object that fails to open is only
        /// logged.
        /// </summary>
        public bool CheckBaseNode()
        {
            if (m_global != null)
            {
                if (m_domain_node)
                {
                    CsLog.Log(String.Format("UserPropertiesDialog: Opening Global AD Domain Basenode."));
                    if (m_global.OpenPrirozaDomainSystemObject())
                    {
                        string systemattrtype = "";
                        string systemattr = "";
                        // MSXattr is set on m_global before its attribute address is read;
                        // useratttr is applied to the edited and USP handles.
                        string MSXattr = m_global.GetPrirozaSystemAttribute("MSXSystemAttributeType");
                        string useratttr = m_global.GetPrirozaSystemAttribute("UserAttributeType");

                        // Drops the first three characters of the type value to get the plain
                        // attribute name, so a 20-character value yields its last 17 characters; a
                        // value shorter than three characters makes Substring throw.
                        m_userAttr = useratttr.Substring(3);
                        m_userAttrType = useratttr;

                        m_global.SetPrirozaAttributeType(MSXattr);
                        // From the open below onward, m_global stands on the global settings
                        // object at this address rather than on the system object;
                        // GetGlobalPrirozaValue then reads it.
                        systemattr = m_global.GetPrirozaAttributeAddress();

                        m_uspobj.SetPrirozaAttributeType(useratttr);
                        // m_object is null for a helper built with a cloud constructor; the
                        // organisation and local branches check for null too.
                        if (m_object != null)
                            m_object.SetPrirozaAttributeType(useratttr);

                        if (!m_global.OpenObject(systemattr))
                        {
                            Log("Error in CheckBaseNode(): The global object cannot be opened (" + m_global.GetLastError().ToString() + ")!");
                            Log("                     -->  " + m_global.GetLastErrorMessage());
                            return (false);
                        }

                        // A failed open of the edited object makes the method return false, while
                        // a failed USP open below is only logged and leaves m_uspobj unopened.
                        if (m_object != null && !m_object.OpenObject(m_ObjPath))
                        {
                            Log("Error in CheckBaseNode(): The object path cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                            Log("                     -->  " + m_object.GetLastErrorMessage());
                            return (false);
                        }
                        else if (m_object != null)
                        {
                            // The USP attribute refers to another object with a '~A' marker.
                            // Substring(2) drops the first two characters, so the marker must lead
                            // the value: '~ACN=Staff' opens 'CN=Staff'.
                            systemattrtype = m_object.GetPrirozaAttribute("USP");
                            if (systemattrtype.Contains("~A"))
                            {
                                if (!m_uspobj.OpenObject(systemattrtype.Substring(2)))
                                {
                                    Log("Error in CheckBaseNode(): The object path cannot be opened (" + m_uspobj.GetLastError().ToString() + ")!");
                                    Log("                     -->  " + m_uspobj.GetLastErrorMessage());
                                }
                            }
                        }
                    }
                    else
                    {
                        Log("Error in CheckBaseNode(): The system object path cannot be opened (" + m_global.GetLastError().ToString() + ")!");
                        Log("                     -->  " + m_global.GetLastErrorMessage());
                        return (false);
                    }
                }
                else
                {
                    // Same sequence for the organization-level system object. Here a null m_object
                    // is allowed and skips the object and USP steps, leaving systemattrtype empty.
                    CsLog.Log(String.Format("UserPropertiesDialog: Opening Global AD Organization Basenode."));
                    if (m_global.OpenPrirozaSystemGlobalObject())
                    {
                        string systemattrtype = "";
                        string systemattr = "";
                        string MSXattr = m_global.GetPrirozaSystemAttribute("MSXSystemAttributeType");
                        string useratttr = m_global.GetPrirozaSystemAttribute("UserAttributeType");

                        m_userAttr = useratttr.Substring(3);
                        m_userAttrType = useratttr;

                        m_global.SetPrirozaAttributeType(MSXattr);
                        systemattr = m_global.GetPrirozaAttributeAddress();

                        m_uspobj.SetPrirozaAttributeType(useratttr);

                        if (!m_global.OpenObject(systemattr))
                        {
                            Log("Error in CheckBaseNode(): The global object cannot be opened (" + m_global.GetLastError().ToString() + ")!");
                            Log("                     -->  " + m_global.GetLastErrorMessage());
                            return (false);
                        }

                        if (m_object != null)
                        {
                            m_object.SetPrirozaAttributeType(useratttr);
                            if (!m_object.OpenObject(m_ObjPath))
                            {
                                Log("Error in CheckBaseNode(): The object path cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                                Log("                     -->  " + m_object.GetLastErrorMessage());
                                return (false);
                            }
                            else
                            {
                                systemattrtype = m_object.GetPrirozaAttribute("USP");
                            }
                        }
                        // This check sits outside the m_object block, but systemattrtype is only
                        // non-empty when that block read the USP attribute.
                        if (systemattrtype.Contains("~A"))
                        {
                            if (!m_uspobj.OpenObject(systemattrtype.Substring(2)))
                            {
                                Log("Error in CheckBaseNode(): The object path cannot be opened (" + m_uspobj.GetLastError().ToString() + ")!");
                                Log("                     -->  " + m_uspobj.GetLastErrorMessage());
                            }
                        }
                    }
                    else
                    {
                        Log("Error in CheckBaseNode(): The system object path cannot be opened (" + m_global.GetLastError().ToString() + ")!");
                        Log("                     -->  " + m_global.GetLastErrorMessage());
                        return (false);
                    }
                }
            }
            else
            {
                // Local configuration: there is no system object to open, so only the attribute
                // type is read here, and global values come from m_localConfig later.
                if (m_localConfig != null)
                {
                    string useratttr = "";
                    string systemattrtype = "";

                    // Positions the configuration on its system section; the UserAttributeType
                    // read that follows depends on this call coming first.
                    m_localConfig.OpenSystemChapter();

                    useratttr = m_localConfig.GetAttribute("UserAttributeType");
                    // The length check has to come before Substring(3), which would throw on a shorter value.
                    if (useratttr.Length < 3)
                    {
                        Log("Error in CheckBaseNode(): The local basenode cannot be read!");
                        return (false);
                    }

                    m_userAttr = useratttr.Substring(3);
                    m_userAttrType = useratttr;
                    if (useratttr == "")
                    {
                        Log("Error in CheckBaseNode(): The local basenode cannot be read!");
                        return (false);
                    }

                    m_uspobj.SetPrirozaAttributeType(useratttr);

                    if (m_object != null)
                    {
                        m_object.SetPrirozaAttributeType(useratttr);
                        if (!m_object.OpenObject(m_ObjPath))
                        {
                            Log("Error in CheckBaseNode(): The object path cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                            Log("                     -->  " + m_object.GetLastErrorMessage());
                            return (false);
                        }
                        else
                        {
                            systemattrtype = m_object.GetPrirozaAttribute("USP");
                        }
                    }
                    else
                    {
                        // A missing edited object is logged but not treated as an error here; the
                        // method still reports success.
                        Log("Error in CheckBaseNode(): The base object is not present!");
                    }
                    if (systemattrtype.Contains("~A"))
                    {
                        if (!m_uspobj.OpenObject(systemattrtype.Substring(2)))
                        {
                            Log("Error in CheckBaseNode(): The object path cannot be opened (" + m_uspobj.GetLastError().ToString() + ")!");
                            Log("                     -->  " + m_uspobj.GetLastErrorMessage());
                        }
                    }
                    Log("CheckBaseNode(): Local Basenode is ok.");
                    return (true);
                }
                else
                {
                    Log("Error in CheckBaseNode(): The base node cannot be opened!");
                    return (false);
                }
            }
            // Reached only from the two directory branches, after every open that returns false on
            // failure has succeeded.
            Log("CheckBaseNode(): AD Basenode is ok.");
            return (true);
        }

        /// <summary>
        /// Reads a Priroza attribute of the edited object as an int. Anything Convert.ToInt32
        /// rejects, such as '~D' or 'abc', gives 0, the same as a stored zero.
        /// </summary>
        public int GetIntegerValue(string Attribute)
        {
            try
            {
                return Convert.ToInt32(GetAdsiObject().GetPrirozaAttribute(Attribute));
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// Global level of a setting: m_global when present, else the local configuration, else an
        /// empty string, which the callers treat like '~D'.
        /// </summary>
        public string GetGlobalPrirozaValue(string Name)
        {
            if (m_global != null)
            {
                return (m_global.GetPrirozaAttribute(Name));
            }
            else if (m_localConfig != null)
            {
                return (m_localConfig.GetPrirozaAttribute(Name));
            }
            else
                return ("");
        }

        /// <summary>
        /// Fills the combo box that picks the USP object. In bulk mode a 'no change' entry ('~M',
        /// keepvalue image) comes first, then the organization entry ('~D', org image), then, when
        /// the object has its own USP value, an entry whose value is '~A' plus a distinguished
        /// name. The image list order user, group, org, keepvalue fixes the image numbers 0 to 3
        /// passed below.
        /// </summary>
        public void InitializeUSPComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName)
        {
            string label = GetResourceString(LabelResource);
            // Offset of the organization entry: 1 in bulk mode because 'no change' sits before it.
            int BulkType = 0;
            if (m_type == CSUserSnapInType.SnapInTypeBulk)
                BulkType = 1;

            // Control setup runs only on the first call, but the entries below are added on every
            // call.
            if (!control.IsAlreadyInitialized())
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);

                // EmptyIndex -1 matches no entry position, so this box has no empty entry.
                control.DefaultIndex = 0;
                control.EmptyIndex = -1;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.DefaultIndex = 1;
                }

                control.SetLabel(label);
            }

            string globalvalue = "~D";
            string organizationvalue = GetResourceString("ids_zentral");
            string tipstring = "";

            if (m_type == CSUserSnapInType.SnapInTypeBulk)
            {
                string s = "";
                if (control.Short == true)
                    s = GetResourceString("ids_nochange_small");
                else
                    s = GetResourceString("ids_nochange");
                control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 3, "", "");
            }
            control.AddSnapInBoxItem(organizationvalue, DEFAULT_FONT, 1, 0, 0, Color.Black, "~D", 0, 2, "", "");

            // Despite the variable name, this is the edited object's own USP value. '~D', '~E' or
            // no value selects the organization entry. A real reference adds an entry for the
            // object m_uspobj currently stands on, showing its cn and distinguished name rather
            // than anything looked up from this value.
            globalvalue = GetObjectPrirozaValue(AttrName);
            if ((globalvalue == "~D") || (globalvalue == "~E") || (globalvalue.Length == 0))
                control.SetCurSel(BulkType);
            else
            {
                string attribute = m_uspobj.GetAttribute("distinguishedName");
                tipstring = m_uspobj.GetAttribute("cn");
                // When m_uspobj yields no distinguishedName, no entry is added and no selection is
                // made in this branch.
                if (attribute.Length > 0)
                {
                    control.AddSnapInBoxItem(tipstring, DEFAULT_FONT, 0, 0, 0, Color.Black, "~A" + attribute, 0, 1, "", "");
                    control.SetCurSel(1 + BulkType);
                }
            }
            // Bulk pages always start on 'no change', overriding the selection made above.
            if (m_type == CSUserSnapInType.SnapInTypeBulk)
                control.SetCurSel(0);
        }

        /// <summary>
        /// Fills a combo box whose values are directory paths, in three layers. The default entry
        /// shows what the object inherits (the USP-level value, else the global one), an '~E' entry
        /// lets the object force empty, and an extra entry shows the object's own reference. Paths
        /// are turned into cn or display names for the text while the entry value keeps the raw
        /// path. The first call builds the list; later calls only refresh the default entry.
        /// </summary>
        public void InitializeDNComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName)
        {
            // current and flag record whether the control already holds entries. flag 1 turns this
            // call into a refresh of the default entry, and current is the selection restored at
            // the end.
            int current = 0;
            int flag = 0;
            string label = "";

            if (LabelResource.Length > 0)
                label = GetResourceString(LabelResource);

            // Stays 0 here: in bulk mode the final SetCurSel(0) overrides every selection below,
            // so the indices only have to fit single-object pages.
            int correctionValue = 0;

            if (control.GetCount() > 0)
            {
                current = control.GetCurSel();
                flag = 1;
            }

            if (control.IsAlreadyInitialized() == false)
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);

                // With the image list group, org, user_empty, user (plus keepvalue in bulk), the
                // default entry sits at index 0 and the empty entry at 1. Bulk mode inserts 'no
                // change' first and shifts both by one. GetDNComboBoxValue compares the selection
                // against these two indices.
                control.EmptyIndex = 1;
                control.DefaultIndex = 0;
                control.MaxEntries = 3;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.EmptyIndex = 2;
                    control.DefaultIndex = 1;
                    control.MaxEntries = 4;
                }
                control.SetLabel(label);
            }

            string localglobal = "~D";
            string localvalue = "~D";
            string globalvalue = "~E";
            string currentstr = "";
            string emptystr = GetResourceString("ids_empty");
            string tipstring = "";
            int index = 0;

            // Three readings of the same attribute: the global value, the USP-level value, and the
            // object's own value, which comes through the EWS cache in cloud mode.
            globalvalue = GetGlobalPrirozaValue(AttrName);
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);
            localglobal = GetObjectPrirozaValue(AttrName);

            if (flag == 0)
            {
                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    string s = GetResourceString("ids_nochange");
                    if (control.Short == true)
                        s = GetResourceString("ids_nochange_small");
                    control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 4, "", "");
                }

                // When the USP level is '~D' or empty, the default entry shows the global value
                // with the global tooltip. An empty global gives the 'empty' text. A global path
                // is opened through a new Fadsi2 to show its cn, or '[unknown object]' when it
                // cannot be opened. The org image (1) marks a global-level default.
                if ((localvalue == "~D") || (localvalue.Length == 0))
                {
                    tipstring = "";
                    if (m_globaldefault.Length > 0)
                        tipstring = m_globaldefault;

                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                    {
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        currentstr = "[unknown object]";
                        index = 1;
                        Fadsi2 tmp = new Fadsi2();
                        if (tmp.OpenObject(globalvalue))
                        {
                            currentstr = tmp.GetAttribute("cn");
                            tmp.CloseObject();
                        }
                    }
                }
                else
                {
                    // A USP level of '~E' means the inherited value is empty. Any other USP value
                    // is a path whose cn is shown with the group image (0); if that open fails,
                    // currentstr stays empty.
                    if (localvalue == "~E")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        index = 0;
                        Fadsi2 tmp = new Fadsi2();
                        if (tmp.OpenObject(localvalue))
                        {
                            currentstr = tmp.GetAttribute("cn");
                            tmp.CloseObject();
                        }
                    }
                }

                // The default entry carries the value '~D' and the empty entry '~E'. The
                // individual tooltip set here also goes onto the own-value entry added below.
                control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 1, 0, 0, Color.Black, "~D", 0, index, tipstring, "");
                tipstring = "";
                if (m_individual.Length > 0)
                    tipstring = m_individual;
                control.AddSnapInBoxItem(emptystr, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 2, tipstring, "");

                // Selection follows the object's own value: '~E' picks the empty entry, '~D' or no
                // value picks the default entry, and a path gets its own entry at index 2.
                if (localglobal == "~E")
                {
                    control.SetCurSel(1 + correctionValue);
                }
                else if ((localglobal == "~D") || (localglobal.Length == 0))
                {
                    control.SetCurSel(correctionValue);
                }
                else
                {
                    // Directory mode resolves the path through a clone of m_object to get the cn.
                    // Cloud mode asks Office 365 for the user's DisplayName and shows the raw
                    // value when no user comes back. If the clone cannot open the path, currentstr
                    // keeps the default entry's text.
                    if (m_o365 == null)
                    {
                        Fadsi2 tmp = m_object.Clone();
                        if (tmp.OpenObject(localglobal))
                        {
                            currentstr = tmp.GetAttribute("cn");
                            tmp.CloseObject();
                        }
                    }
                    else
                    {
                        PSObject o = m_o365.GetUserInfo(localglobal);
                        if (o != null)
                        {
                            currentstr = o.Members["DisplayName"].Value.ToString();
                        }
                        else
                            currentstr = localglobal;
                    }
                    control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 0, 0, 0, Color.Black, localglobal, 0, 3, tipstring, "");
                    control.SetCurSel(2 + correctionValue);
                }

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.SetCurSel(0);
                }
            }
            else
            {
                // Refresh pass: the existing entries stay, only the default entry is rebuilt from
                // the current USP and global values, and the earlier selection is restored.
                SnapInBoxItem item = control.GetItem(control.DefaultIndex);
                if (item != null)
                {
                    // In this pass a USP value of '~E' is grouped with '~D' and empty, so the
                    // default entry then shows the global value rather than 'empty'.
                    if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                    {
                        tipstring = "";
                        if (m_globaldefault.Length > 0)
                            tipstring = m_globaldefault;

                        if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        {
                            currentstr = emptystr;
                            index = 1;
                        }
                        else
                        {
                            currentstr = "[unknown object]";
                            index = 1;
                            Fadsi2 tmp = new Fadsi2();
                            if (tmp.OpenObject(globalvalue))
                            {
                                currentstr = tmp.GetAttribute("cn");
                                tmp.CloseObject();
                            }
                        }
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        index = 0;
                        Fadsi2 tmp = new Fadsi2();
                        if (tmp.OpenObject(localvalue))
                        {
                            currentstr = tmp.GetAttribute("cn");
                            tmp.CloseObject();
                        }
                    }
                    item.DisplayText = currentstr;
                    item.ToolTipHeadline = tipstring;
                    item.ImageIndex = index;
                    control.SetItem(item, control.DefaultIndex);
                }
                control.SetCurSel(current);
            }
        }

        /// <summary>
        /// Shorthand with no second wildcard and the folder treated as reachable.
        /// </summary>
        public void InitializeFileComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName, string UNCPath, string Wildcard)
        {
            InitializeFileComboBox(control, LabelResource, AttrName, UNCPath, Wildcard, "", false);
        }

        /// <summary>
        /// Fills a combo box whose values are file names from the folder UNCPath. The default entry
        /// shows the inherited name as raw text, then come the '~E' entry and one entry per file
        /// matching Wildcard and, if given, OptWildcard. When the folder is marked unreachable or
        /// listing it throws, the box is left on its first entry and disabled. A stored name
        /// missing from the folder is still shown, in dark blue with the file_error image.
        /// </summary>
        public void InitializeFileComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName, string UNCPath, string Wildcard, string OptWildcard, bool PathIsNotAccessible)
        {
            int current = 0;
            int flag = 0;
            string label = GetResourceString(LabelResource);

            // Offset for the selection indices: 1 in bulk mode because 'no change' occupies index
            // 0.
            int correctionValue = 0;
            if (m_type == CSUserSnapInType.SnapInTypeBulk)
                correctionValue = 1;

            if (control.GetCount() > 0)
            {
                current = control.GetCurSel();
                flag = 1;
            }

            if (control.IsAlreadyInitialized() == false)
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.folder);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.file_error);

                // Images: group 0, org 1, user_empty 2, user 3, folder 4, file_error 5, and in
                // bulk mode keepvalue 6, which the 'no change' entry uses.
                control.EmptyIndex = 1;
                control.DefaultIndex = 0;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.EmptyIndex = 2;
                    control.DefaultIndex = 1;
                }

                control.SetLabel(label);
            }

            string localglobal = "~D";
            string localvalue = "~D";
            string globalvalue = "~E";
            string currentstr = "";
            string emptystr = GetResourceString("ids_empty");
            string tipstring = "";
            int index = 0;

            globalvalue = GetGlobalPrirozaValue(AttrName);
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);
            localglobal = GetObjectPrirozaValue(AttrName);

            if (flag == 0)
            {
                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    string s = GetResourceString("ids_nochange");
                    if (control.Short == true)
                        s = GetResourceString("ids_nochange_small");
                    control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 6, "", "");
                }

                if ((localvalue == "~D") || (localvalue.Length == 0))
                {
                    tipstring = "";
                    if (m_globaldefault.Length > 0)
                        tipstring = m_globaldefault;

                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                    {
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        currentstr = globalvalue;
                        index = 1;
                    }
                }
                else
                {
                    if (localvalue == "~E")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = localvalue;
                        index = 0;
                    }
                }

                control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 1, 0, 0, Color.Black, "~D", 0, index, tipstring, "");
                tipstring = "";
                if (m_individual.Length > 0)
                    tipstring = m_individual;
                control.AddSnapInBoxItem(emptystr, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 2, tipstring, "");
                try
                {
                    // This early return, like the one in the catch below, skips the own-value
                    // selection and the bulk reset that follow.
                    if (PathIsNotAccessible == true)
                    {
                        control.SetCurSel(0);
                        control.Enabled = false;
                        return;
                    }

                    // Both patterns are listed from the same DirectoryInfo, so a file matching
                    // both appears twice.
                    DirectoryInfo di = new DirectoryInfo(UNCPath);
                    FileInfo[] rgFiles = di.GetFiles(Wildcard);
                    foreach (FileInfo fi in rgFiles)
                    {
                        control.AddSnapInBoxItem(fi.Name, DEFAULT_FONT, 0, 0, 0, Color.Black, fi.Name, 0, 4, tipstring, "");
                    }
                    if (OptWildcard.Length > 0)
                    {
                        rgFiles = di.GetFiles(OptWildcard);
                        foreach (FileInfo fi in rgFiles)
                        {
                            control.AddSnapInBoxItem(fi.Name, DEFAULT_FONT, 0, 0, 0, Color.Black, fi.Name, 0, 4, tipstring, "");
                        }
                    }
                }
                catch
                {
                    control.SetCurSel(0);
                    control.Enabled = false;
                    return;
                }

                // Own value selection: '~E' and '~D' map to fixed positions shifted by
                // correctionValue. Any other name is looked up with FindString, and a name not
                // found is appended and selected as the last entry. With 'a.txt' and 'b.txt'
                // listed on a single-object page, a stored 'c.txt' becomes entry 4.
                if (localglobal == "~E")
                {
                    control.SetCurSel(1 + correctionValue);
                }
                else if ((localglobal == "~D") || (localglobal.Length == 0))
                {
                    control.SetCurSel(correctionValue);
                }
                else
                {
                    if (control.FindString(0, localglobal) == -1)
                    {
                        control.AddSnapInBoxItem(localglobal, DEFAULT_FONT, 0, 0, 0, Color.DarkBlue, localglobal, 0, 5, tipstring, "");
                        control.SetCurSel(control.GetCount() - 1);
                    }
                    else
                    {
                        control.SetCurSel(control.FindString(0, localglobal));
                    }
                }

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.SetCurSel(0);
                }
            }
            else
            {
                // Refresh pass with the same layering as the first pass; unlike the DN box, a USP
                // value of '~E' keeps its own 'empty' branch here.
                SnapInBoxItem item = control.GetItem(control.DefaultIndex);
                if (item != null)
                {
                    if ((localvalue == "~D") || (localvalue.Length == 0))
                    {
                        tipstring = "";
                        if (m_globaldefault.Length > 0)
                            tipstring = m_globaldefault;

                        if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        {
                            currentstr = emptystr;
                            index = 1;
                        }
                        else
                        {
                            currentstr = globalvalue;
                            index = 1;
                        }
                    }
                    else
                    {
                        if (localvalue == "~E")
                        {
                            tipstring = "";
                            if (m_groupdefault.Length > 0)
                                tipstring = m_groupdefault;
                            currentstr = emptystr;
                            index = 1;
                        }
                        else
                        {
                            tipstring = "";
                            if (m_groupdefault.Length > 0)
                                tipstring = m_groupdefault;
                            currentstr = localvalue;
                            index = 0;
                        }
                    }
                    item.DisplayText = currentstr;
                    item.ToolTipHeadline = tipstring;
                    item.ImageIndex = index;
                    control.SetItem(item, control.DefaultIndex);
                }
                control.SetCurSel(current);
            }
        }

        /// <summary>
        /// Fills a combo box offering two fixed codes, 'de' and 'en', shown through the resource
        /// texts 'ids_vas_de' and 'ids_vas_en'; any other stored code is shown raw. Layout:
        /// optional 'no change', default entry ('~D'), empty entry ('~E'), 'de', 'en', then an
        /// extra entry for an unlisted own value.
        /// </summary>
        public void InitializeVASComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName)
        {
            int current = 0;
            int flag = 0;
            string label = GetResourceString(LabelResource);
            int correctionValue = 0;
            if (m_type == CSUserSnapInType.SnapInTypeBulk)
                correctionValue = 1;

            if (control.GetCount() > 0)
            {
                current = control.GetCurSel();
                flag = 1;
            }

            if (control.IsAlreadyInitialized() == false)
            {
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);

                control.EmptyIndex = 1;
                control.DefaultIndex = 0;
                control.MaxEntries = 5;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.EmptyIndex = 2;
                    control.DefaultIndex = 1;
                    control.MaxEntries = 6;
                }

                control.SetLabel(label);
            }

            string localglobal = "~D";
            string localvalue = "~D";
            string globalvalue = "~E";
            string currentstr = "";
            string emptystr = GetResourceString("ids_empty");
            string tipstring = "";
            int index = 0;

            globalvalue = GetGlobalPrirozaValue(AttrName);
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);
            localglobal = GetObjectPrirozaValue(AttrName);

            if (flag == 0)
            {
                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    string s = GetResourceString("ids_nochange");
                    if (control.Short == true)
                        s = GetResourceString("ids_nochange_small");
                    control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 4, "", "");
                }

                if ((localvalue == "~D") || (localvalue.Length == 0))
                {
                    tipstring = "";
                    if (m_globaldefault.Length > 0)
                        tipstring = m_globaldefault;

                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                    {
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        // The global and USP levels translate the two known codes to their
                        // resource texts, so the default entry reads like the fixed entries below.
                        if (globalvalue == "de")
                        {
                            currentstr = (GetResourceString("ids_vas_de"));
                            index = 1;
                        }
                        else if (globalvalue == "en")
                        {
                            currentstr = (GetResourceString("ids_vas_en"));
                            index = 1;
                        }
                        else
                        {
                            currentstr = globalvalue;
                            index = 1;
                        }
                    }
                }
                else
                {
                    if (localvalue == "~E")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = emptystr;
                        index = 1;
                    }
                    else if (localvalue == "de")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = (GetResourceString("ids_vas_de"));
                        index = 1;
                    }
                    else if (localvalue == "en")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = (GetResourceString("ids_vas_en"));
                        index = 1;
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = localvalue;
                        index = 0;
                    }
                }

                control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 1, 0, 0, Color.Black, "~D", 0, index, tipstring, "");
                tipstring = "";
                if (m_individual.Length > 0)
                    tipstring = m_individual;
                control.AddSnapInBoxItem(emptystr, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 2, tipstring, "");
                control.AddSnapInBoxItem(GetResourceString("ids_vas_de"), DEFAULT_FONT, 0, 0, 0, Color.Black, "de", 0, 3, tipstring, "");
                control.AddSnapInBoxItem(GetResourceString("ids_vas_en"), DEFAULT_FONT, 0, 0, 0, Color.Black, "en", 0, 3, tipstring, "");

                // Fixed positions on a single-object page: default 0, empty 1, 'de' 2, 'en' 3, and
                // an appended custom code 4. Bulk mode adds 1 to each, so 'en' becomes 4, before
                // the final reset to 0.
                if (localglobal == "~E")
                {
                    control.SetCurSel(1 + correctionValue);
                }
                else if ((localglobal == "~D") || (localglobal.Length == 0))
                {
                    control.SetCurSel(correctionValue);
                }
                else if (localglobal == "de")
                {
                    control.SetCurSel(2 + correctionValue);
                }
                else if (localglobal == "en")
                {
                    control.SetCurSel(3 + correctionValue);
                }
                else
                {
                    control.AddSnapInBoxItem(localglobal, DEFAULT_FONT, 0, 0, 0, Color.Black, localglobal, 0, 3, tipstring, "");
                    control.SetCurSel(4 + correctionValue);
                }

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.SetCurSel(0);
                }
            }
            else
            {
                SnapInBoxItem item = control.GetItem(control.DefaultIndex);
                if (item != null)
                {
                    // Refresh pass: a USP value of '~E' is grouped with '~D' here, so the default
                    // entry falls back to the global value.
                    if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                    {
                        tipstring = "";
                        if (m_globaldefault.Length > 0)
                            tipstring = m_globaldefault;

                        if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        {
                            currentstr = emptystr;
                            index = 1;
                        }
                        else
                        {
                            if (globalvalue == "de")
                            {
                                currentstr = (GetResourceString("ids_vas_de"));
                                index = 1;
                            }
                            else if (globalvalue == "en")
                            {
                                currentstr = (GetResourceString("ids_vas_en"));
                                index = 1;
                            }
                            else
                            {
                                currentstr = globalvalue;
                                index = 1;
                            }
                        }
                    }
                    else if (localvalue == "de")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = (GetResourceString("ids_vas_de"));
                        index = 1;
                    }
                    else if (localvalue == "en")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = (GetResourceString("ids_vas_en"));
                        index = 1;
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = localvalue;
                        index = 1;
                    }
                    item.DisplayText = currentstr;
                    item.ToolTipHeadline = tipstring;
                    item.ImageIndex = index;
                    control.SetItem(item, control.DefaultIndex);
                }
                control.SetCurSel(current);
            }
        }

        /// <summary>
        /// Fills a free-text combo box. The default entry shows the inherited value (USP level,
        /// else global) as raw text, the '~E' entry forces empty, and a non-marker own value gets a
        /// third entry. The first call builds the list; later calls refresh only the default entry.
        /// No lookups are made, so values appear exactly as stored.
        /// </summary>
        public void InitializeComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName)
        {
            int current = 0;
            int flag = 0;
            string label = GetResourceString(LabelResource);

            int correctionValue = 0;
            if (m_type == CSUserSnapInType.SnapInTypeBulk)
                correctionValue = 1;

            if (control.GetCount() > 0)
            {
                current = control.GetCurSel();
                flag = 1;
            }

            if (control.IsAlreadyInitialized() == false)
            {
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);

                control.EmptyIndex = 1;
                control.DefaultIndex = 0;
                control.MaxEntries = 3;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.EmptyIndex = 2;
                    control.DefaultIndex = 1;
                    control.MaxEntries = 4;
                }

                control.SetLabel(label);
            }

            string localglobal = "~D";
            string localvalue = "~D";
            string globalvalue = "~E";
            string currentstr = "";
            string emptystr = GetResourceString("ids_empty");
            string tipstring = "";
            int index = 0;

            globalvalue = GetGlobalPrirozaValue(AttrName);
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);
            localglobal = GetObjectPrirozaValue(AttrName);

            if (flag == 0)
            {
                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    string s = GetResourceString("ids_nochange");
                    if (control.Short == true)
                        s = GetResourceString("ids_nochange_small");
                    control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 4, "", "");
                }

                if ((localvalue == "~D") || (localvalue.Length == 0))
                {
                    tipstring = "";
                    if (m_globaldefault.Length > 0)
                        tipstring = m_globaldefault;

                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                    {
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        currentstr = globalvalue;
                        index = 1;
                    }
                }
                else
                {
                    if (localvalue == "~E")
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = emptystr;
                        index = 1;
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = localvalue;
                        index = 0;
                    }
                }

                control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 1, 0, 0, Color.Black, "~D", 0, index, tipstring, "");
                tipstring = "";
                if (m_individual.Length > 0)
                    tipstring = m_individual;
                control.AddSnapInBoxItem(emptystr, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 2, tipstring, "");

                // Positions: default 0, empty 1, own value 2 on a single-object page; bulk adds 1
                // before the reset to 'no change'.
                if (localglobal == "~E")
                {
                    control.SetCurSel(1 + correctionValue);
                }
                else if ((localglobal == "~D") || (localglobal.Length == 0))
                {
                    control.SetCurSel(correctionValue);
                }
                else
                {
                    control.AddSnapInBoxItem(localglobal, DEFAULT_FONT, 0, 0, 0, Color.Black, localglobal, 0, 3, tipstring, "");
                    control.SetCurSel(2 + correctionValue);
                }

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.SetCurSel(0);
                }
            }
            else
            {
                SnapInBoxItem item = control.GetItem(control.DefaultIndex);
                if (item != null)
                {
                    if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                    {
                        tipstring = "";
                        if (m_globaldefault.Length > 0)
                            tipstring = m_globaldefault;

                        if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        {
                            currentstr = emptystr;
                            index = 1;
                        }
                        else
                        {
                            currentstr = globalvalue;
                            index = 1;
                        }
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        currentstr = localvalue;
                        index = 0;
                    }
                    item.DisplayText = currentstr;
                    item.ToolTipHeadline = tipstring;
                    item.ImageIndex = index;
                    control.SetItem(item, control.DefaultIndex);
                }
                control.SetCurSel(current);
            }
        }

        /// <summary>
        /// Fills a combo box for a numbered choice, where Stringlist holds one resource name per
        /// value 0, 1, 2 and so on. Stored values are read as numbers, with 'Y' read as 0 and 'N'
        /// as 1; anything else non-numeric counts as 0. The default entry shows the inherited
        /// choice's text and carries its number in IntegerValue, followed by one entry per list
        /// element carrying its position.
        /// </summary>
        public void InitializeComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName, string[] Stringlist)
        {
            int current = 0;
            int flag = 0;
            // Position of the list entry for value 0. The default entry is at index 0, so value n
            // sits at n + 1, or at n + 2 in bulk mode after 'no change'.
            int correctionValue = 1;
            string label = GetResourceString(LabelResource);

            if (m_type == CSUserSnapInType.SnapInTypeBulk)
                correctionValue = 2;

            if (control.GetCount() > 0)
            {
                current = control.GetCurSel();
                flag = 1;
            }

            if (control.IsAlreadyInitialized() == false)
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);

                control.EmptyIndex = 1;
                control.DefaultIndex = 0;
                control.MaxEntries = 3;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.EmptyIndex = 2;
                    control.DefaultIndex = 1;
                    control.MaxEntries = 4;
                }

                control.SetLabel(label);
            }

            string localglobal = "~D";
            string localvalue = "~D";
            string globalvalue = "~E";
            string currentstr = "";
            string emptystr = GetResourceString("ids_empty");
            string tipstring = "";
            int index = 0;
            int intvalue = 0;

            globalvalue = GetGlobalPrirozaValue(AttrName);
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);
            localglobal = GetObjectPrirozaValue(AttrName);

            if (flag == 0)
            {
                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    string s = GetResourceString("ids_nochange");
                    if (control.Short == true)
                        s = GetResourceString("ids_nochange_small");
                    control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 4, "", "");
                }

                // A USP-level '~E' counts as 'nothing set' for numbered choices, so the global
                // value decides.
                if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                {
                    tipstring = "";
                    if (m_globaldefault.Length > 0)
                        tipstring = m_globaldefault;

                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                    {
                        index = 1;
                        intvalue = 0;
                    }
                    else
                    {
                        index = 1;
                        try
                        {
                            intvalue = Convert.ToInt32(globalvalue);
                        }
                        catch
                        {
                            intvalue = 0;
                        }

                        // 'Y' and 'N' override the numeric parse; Convert.ToInt32 fails on both,
                        // so they would otherwise read as 0.
                        if (globalvalue == "Y")
                            intvalue = 0;
                        if (globalvalue == "N")
                            intvalue = 1;
                    }
                }
                else
                {
                    tipstring = "";
                    if (m_groupdefault.Length > 0)
                        tipstring = m_groupdefault;
                    index = 0;
                    try
                    {
                        intvalue = Convert.ToInt32(localvalue);
                    }
                    catch
                    {
                        intvalue = 0;
                    }

                    if (localvalue == "Y")
                        intvalue = 0;
                    if (localvalue == "N")
                        intvalue = 1;
                }

                // intvalue indexes Stringlist directly, so every stored number must be a valid
                // position in the list.
                currentstr = GetResourceString(Stringlist[intvalue]);
                // The default entry's value text is empty rather than '~D'; GetListComboBoxValue
                // recognises it by DefaultIndex instead.
                control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 1, 0, 0, Color.Black, "", intvalue, index, tipstring, "");

                int count = 0;
                int globalvaluecontrol = 0;
                // count tracks the element position, so each entry's IntegerValue equals its
                // value, which GetListComboBoxValue returns as text.
                foreach (string iterateElement in Stringlist)
                {
                    control.AddSnapInBoxItem(GetResourceString(Stringlist[count]), DEFAULT_FONT, 0, 0, 0, Color.Black, "", count, 3, tipstring, "");
                    count++;
                }

                try
                {
                    globalvaluecontrol = Convert.ToInt32(localglobal);
                }
                catch
                {
                    globalvaluecontrol = 0;
                }

                if (localglobal == "Y")
                    globalvaluecontrol = 0;
                if (localglobal == "N")
                    globalvaluecontrol = 1;

                // Own value selection: markers or no value keep the default entry; otherwise value
                // n selects n + correctionValue. On a single-object page '2' selects index 3, and
                // a position past the last entry falls back to the default entry.
                if (localglobal == "~D" || localglobal == "~E" || (localglobal.Length == 0))
                {
                    control.SetCurSel(0);
                }
                else
                {
                    if ((globalvaluecontrol + correctionValue) < control.GetCount())
                        control.SetCurSel(globalvaluecontrol + correctionValue);
                    else
                        control.SetCurSel(0);
                }

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.SetCurSel(0);
                }
            }
            else
            {
                // Refresh pass: recomputes the default entry's text and IntegerValue from the
                // current USP and global values, restores the selection and redraws the box
                // through UpdateSnapInComboBox.
                SnapInBoxItem item = control.GetItem(control.DefaultIndex);
                if (item != null)
                {
                    if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                    {
                        tipstring = "";
                        if (m_globaldefault.Length > 0)
                            tipstring = m_globaldefault;

                        if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        {
                            index = 1;
                            intvalue = 0;
                        }
                        else
                        {
                            index = 1;
                            try
                            {
                                intvalue = Convert.ToInt32(globalvalue);
                            }
                            catch
                            {
                                intvalue = 0;
                            }
                            if (globalvalue == "Y")
                                intvalue = 0;
                            if (globalvalue == "N")
                                intvalue = 1;
                        }
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        index = 0;
                        try
                        {
                            intvalue = Convert.ToInt32(localvalue);
                        }
                        catch
                        {
                            intvalue = 0;
                        }
                        if (localvalue == "Y")
                            intvalue = 0;
                        if (localvalue == "N")
                            intvalue = 1;
                    }

                    currentstr = GetResourceString(Stringlist[intvalue]);
                    item.DisplayText = currentstr;
                    item.IntegerValue = intvalue;
                    item.ToolTipHeadline = tipstring;
                    item.ImageIndex = index;
                    control.SetItem(item, control.DefaultIndex);
                }
                control.SetCurSel(current);
                control.UpdateSnapInComboBox();
            }

        }

        /// <summary>
        /// Mode digit of a composite value 'N:format': the first character parsed as a number, so
        /// '2:%S' gives 2. An empty value, '~E' or a non-digit first character gives 0.
        /// </summary>
        private int GetSFMIntegerValue(string StringValue)
        {
            if (StringValue.Length == 0)
                return (0);
            if (StringValue == "~E")
                return (0);
            try
            {
                return (Convert.ToInt32(StringValue.Substring(0, 1)));
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// Format part of a composite value. Splitting on the prefixes '0:' to '4:' removes every
        /// such prefix and the first remaining piece is returned, so '1:%S' gives '%S'. A value
        /// with no colon, including '~D', comes back unchanged and callers blank out the markers; a
        /// bare prefix such as '2:' gives ''.
        /// </summary>
        private string GetSFMFormatValue(string StringValue)
        {
            if (StringValue.Length == 0)
                return ("");
            if (StringValue == "~E")
                return ("");
            if (!StringValue.Contains(":"))
                return (StringValue);

            string[] values = StringValue.Split(new string[] { "0:", "1:", "2:", "3:", "4:" }, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length < 1)
                return ("");
            return (values[0]);
        }

        /// <summary>
        /// Effective mode number for the box. When the default entry is selected, the USP level
        /// decides ('~E' gives 0 at once), else the global value, both read as whole numbers with 0
        /// for anything unparsable. A composite value like '1:%S' does not parse as a whole and
        /// yields 0. Any other selection returns that entry's IntegerValue.
        /// </summary>
        public int GetCurrentLANValue(fenrilin.SnapInCombobox control, string AttrName)
        {
            int current = 0;
            if (control.GetCurSel() == control.DefaultIndex)
                current = -1;

            string localvalue = "~D";
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);

            string globalvalue = "0";
            globalvalue = GetGlobalPrirozaValue(AttrName);

            if (current == -1)
            {
                if (localvalue == "~E")
                    return (0);
                else if ((localvalue == "~D") || (localvalue.Length == 0))
                {
                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        return (0);
                    else
                    {
                        try
                        {
                            current = Convert.ToInt32(globalvalue);
                        }
                        catch
                        {
                            current = 0;
                        }
                    }
                }
                else
                {
                    try
                    {
                        current = Convert.ToInt32(localvalue);
                    }
                    catch
                    {
                        current = 0;
                    }
                }
            }
            else
            {
                current = control.GetItem(control.GetCurSel()).IntegerValue;
            }

            return (current);
        }

        /// <summary>
        /// Fills the mode box for a composite 'N:format' setting together with FormatBox, which
        /// shows the format text. Stringlist supplies the texts of the first three modes: mode 0
        /// with the fixed value '0:%T %F %A %P %E', mode 1 with '1:%S', and mode 2, whose format
        /// GetSFMComboBoxValue takes from FormatBox. Elements after the third get no entry.
        /// </summary>
        public void InitializeSFMComboBox(fenrilin.SnapInCombobox control, string LabelResource, string AttrName, string[] Stringlist, TextBox FormatBox, TextBox ExampleBox)
        {
            int current = 0;
            int flag = 0;
            string label = GetResourceString(LabelResource);

            if (control.GetCount() > 0)
            {
                current = control.GetCurSel();
                flag = 1;
            }

            if (control.IsAlreadyInitialized() == false)
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);

                // Empty and default share index 0, so this box has no separate empty entry and
                // index 0 reads back as '~D'. In bulk mode the default moves to 1 while EmptyIndex
                // stays 0, the 'no change' entry.
                control.EmptyIndex = 0;
                control.DefaultIndex = 0;
                control.MaxEntries = 4;

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.keepvalue);
                    control.EmptyIndex = 0;
                    control.DefaultIndex = 1;
                    control.MaxEntries = 5;
                }

                control.SetLabel(label);
            }

            string localglobal = "~D";
            string localvalue = "~D";
            string globalvalue = "~E";
            string currentstr = "";
            string emptystr = GetResourceString("ids_empty");
            string tipstring = "";
            int index = 0;
            int intvalue = 0;

            globalvalue = GetGlobalPrirozaValue(AttrName);
            localvalue = m_uspobj.GetPrirozaAttribute(AttrName);
            localglobal = GetObjectPrirozaValue(AttrName);

            if (flag == 0)
            {
                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    string s = GetResourceString("ids_nochange");
                    if (control.Short == true)
                        s = GetResourceString("ids_nochange_small");
                    control.AddSnapInBoxItem(s, DEFAULT_FONT, 1, 0, 0, Color.Black, "~M", 0, 4, "", "");
                }

                // The inherited mode and format feed the default entry; the FormatBox text set in
                // this block is replaced by the own-value step further down.
                if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                {
                    tipstring = "";
                    if (m_globaldefault.Length > 0)
                        tipstring = m_globaldefault;

                    if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                    {
                        index = 1;
                        intvalue = 0;
                        FormatBox.Text = "";
                    }
                    else
                    {
                        index = 1;
                        try
                        {
                            intvalue = GetSFMIntegerValue(globalvalue);
                        }
                        catch
                        {
                            intvalue = 0;
                        }
                        FormatBox.Text = GetSFMFormatValue(globalvalue);
                        if (FormatBox.Text == "~E" || FormatBox.Text == "~D")
                            FormatBox.Text = "";
                    }
                }
                else
                {
                    tipstring = "";
                    if (m_groupdefault.Length > 0)
                        tipstring = m_groupdefault;
                    index = 0;
                    try
                    {
                        intvalue = GetSFMIntegerValue(localvalue);
                    }
                    catch
                    {
                        intvalue = 0;
                    }
                    FormatBox.Text = GetSFMFormatValue(localvalue);
                    if (FormatBox.Text == "~E" || FormatBox.Text == "~D")
                        FormatBox.Text = "";
                }

                currentstr = GetResourceString(Stringlist[intvalue]);
                control.AddSnapInBoxItem(currentstr, DEFAULT_FONT, 1, 0, 0, Color.Black, "", intvalue, index, tipstring, "");

                int count = 0;
                int globalvaluecontrol = 0;
                // Only positions 0 to 2 get entries. Each carries its fixed composite value as
                // text and its position as IntegerValue.
                foreach (string iterateElement in Stringlist)
                {
                    switch (count)
                    {
                        case 0:
                            control.AddSnapInBoxItem(GetResourceString(Stringlist[count]), DEFAULT_FONT, 0, 0, 0, Color.Black, "0:%T %F %A %P %E", count, 3, tipstring, "");
                            break;
                        case 1:
                            control.AddSnapInBoxItem(GetResourceString(Stringlist[count]), DEFAULT_FONT, 0, 0, 0, Color.Black, "1:%S", count, 3, tipstring, "");
                            break;
                        case 2:
                            control.AddSnapInBoxItem(GetResourceString(Stringlist[count]), DEFAULT_FONT, 0, 0, 0, Color.Black, "", count, 3, tipstring, "");
                            break;
                        default:
                            break;
                    }
                    count++;
                }

                // The final FormatBox text comes from the object's own value, overriding the
                // inherited text set above. An own value of '2:%S-%T' shows '%S-%T', while an
                // inheriting object ('~D' or empty) gets a blank box.
                try
                {
                    globalvaluecontrol = GetSFMIntegerValue(localglobal);
                    FormatBox.Text = GetSFMFormatValue(localglobal);
                    if (FormatBox.Text == "~E" || FormatBox.Text == "~D")
                        FormatBox.Text = "";
                }
                catch
                {
                    globalvaluecontrol = 0;
                    FormatBox.Text = "";
                }

                if (localglobal == "~D" || localglobal == "~E" || (localglobal.Length == 0))
                {
                    control.SetCurSel(0);
                }
                else
                {
                    // Mode n selects entry n + 1, after the default entry, so an own value of
                    // '1:%S' selects index 2.
                    control.SetCurSel(globalvaluecontrol + 1);
                }

                if (m_type == CSUserSnapInType.SnapInTypeBulk)
                {
                    control.SetCurSel(0);
                }
            }
            else
            {
                // Refresh pass: rebuilds the default entry and FormatBox from the inherited values
                // only, so any text typed into FormatBox is replaced whenever the box is
                // refreshed.
                SnapInBoxItem item = control.GetItem(control.DefaultIndex);
                if (item != null)
                {
                    if ((localvalue == "~D") || (localvalue.Length == 0) || (localvalue == "~E"))
                    {
                        tipstring = "";
                        if (m_globaldefault.Length > 0)
                            tipstring = m_globaldefault;

                        if ((globalvalue == "~E") || (globalvalue == "~D") || (globalvalue.Length == 0))
                        {
                            index = 1;
                            intvalue = 0;
                            FormatBox.Text = "";
                        }
                        else
                        {
                            index = 1;
                            try
                            {
                                intvalue = GetSFMIntegerValue(globalvalue);
                            }
                            catch
                            {
                                intvalue = 0;
                            }
                            FormatBox.Text = GetSFMFormatValue(globalvalue);
                            if (FormatBox.Text == "~E" || FormatBox.Text == "~D")
                                FormatBox.Text = "";
                        }
                    }
                    else
                    {
                        tipstring = "";
                        if (m_groupdefault.Length > 0)
                            tipstring = m_groupdefault;
                        index = 0;
                        try
                        {
                            intvalue = GetSFMIntegerValue(localvalue);
                        }
                        catch
                        {
                            intvalue = 0;
                        }
                        FormatBox.Text = GetSFMFormatValue(localvalue);
                        if (FormatBox.Text == "~E" || FormatBox.Text == "~D")
                            FormatBox.Text = "";
                    }
                    currentstr = GetResourceString(Stringlist[intvalue]);
                    item.DisplayText = currentstr;
                    item.IntegerValue = intvalue;
                    item.ToolTipHeadline = tipstring;
                    item.ImageIndex = index;
                    control.SetItem(item, control.DefaultIndex);
                }
                control.SetCurSel(current);
                control.UpdateSnapInComboBox();
            }
        }

        /// <summary>
        /// Shows the object's own password value as stored, or EMPTY_PWD when the value is '~D',
        /// '~E' or empty.
        /// </summary>
        public void InitializePassword(TextBox control, string AttrName)
        {
            string localvalue = "~D";

            localvalue = GetObjectPrirozaValue(AttrName);

            if ((localvalue == "~D") || (localvalue == "~E") || (localvalue.Length == 0))
            {
                control.Text = EMPTY_PWD;
            }
            else
            {
                control.Text = localvalue;
            }
        }

        /// <summary>
        /// Maps the object's own value onto three states. No value, '~E' or '~D' gives
        /// Indeterminate, exactly '0' gives Unchecked, and any other text such as '1' gives
        /// Checked. GetCheckBoxValue maps these back to '~D', '0' and '1', so a stored '~E' is
        /// saved again as '~D'.
        /// </summary>
        public void InitializeCheckbox(CheckBox control, string AttrName)
        {
            string localvalue = "~E";

            localvalue = GetObjectPrirozaValue(AttrName);
            if ((localvalue.Length == 0) || (localvalue == "~E") || (localvalue == "~D"))
            {
                control.CheckState = CheckState.Indeterminate;
            }
            else
            {
                if (localvalue == "0")
                {
                    control.CheckState = CheckState.Unchecked;
                }
                else
                {
                    control.CheckState = CheckState.Checked;
                }
            }
        }

        public string GetDNComboBoxValue(fenrilin.SnapInCombobox control)
        {
            if (control.GetCurSel() == control.EmptyIndex)
            {
                return ("~E");
            }
            if (control.GetCurSel() == control.DefaultIndex)
            {
                return ("~D");
            }
            SnapInBoxItem item = control.GetItem(control.GetCurSel());
            if (item != null)
            {
                string retValue = "";
                if (item.TextValue.Contains("LDAP://"))
                {
                    retValue = item.TextValue.Substring(7);
                }
                else
                {
                    retValue = item.TextValue;
                }
                return (retValue);
            }
            return ("~E");
        }

        /// <summary>
        /// Same as GetComboBoxValue but tests the default index before the empty one; with distinct
        /// indices the order makes no difference.
        /// </summary>
        public string GetFileComboBoxValue(fenrilin.SnapInCombobox control)
        {
            if (control.GetCurSel() == control.DefaultIndex)
            {
                return ("~D");
            }
            if (control.GetCurSel() == control.EmptyIndex)
            {
                return ("~E");
            }
            SnapInBoxItem item = control.GetItem(control.GetCurSel());
            if (item != null)
            {
                return (item.TextValue);
            }
            return ("~E");
        }

        /// <summary>
        /// Reads a numbered-choice box back. No selection gives '0', the default entry '~D', and
        /// the bulk 'no change' entry '~M'. Any list entry gives its IntegerValue as text, so the
        /// entry for value 2 gives '2'.
        /// </summary>
        public string GetListComboBoxValue(fenrilin.SnapInCombobox control)
        {
            if (control.GetCurSel() == -1)
            {
                return ("0");
            }
            if (control.GetCurSel() == control.DefaultIndex)
            {
                return ("~D");
            }
            SnapInBoxItem item = control.GetItem(control.GetCurSel());
            if (item != null)
            {
                if (item.TextValue == "~M")
                {
                    return ("~M");
                }
                else
                {
                    return item.IntegerValue.ToString();
                }
            }
            return ("0");
        }

        /// <summary>
        /// Rebuilds the composite value from the selected mode. Modes 0 and 1 use their fixed
        /// values; mode 2 joins '2:' with the current FormatBox text, so '%S-%T' gives '2:%S-%T'.
        /// No selection or a missing entry gives the mode-0 value, and the default entry gives
        /// '~D'. The 'no change' entry carries IntegerValue 0, but its '~M' text takes precedence.
        /// </summary>
        public string GetSFMComboBoxValue(fenrilin.SnapInCombobox control, TextBox format)
        {
            if (control.GetCurSel() == -1)
            {
                return ("0:%T %F %A %P %E");
            }
            if (control.GetCurSel() == control.DefaultIndex)
            {
                return ("~D");
            }
            SnapInBoxItem item = control.GetItem(control.GetCurSel());
            if (item != null)
            {
                string retValue = "0:%T %F %A %P %E";
                switch (item.IntegerValue)
                {
                    case (0): retValue = "0:%T %F %A %P %E"; break;
                    case (1): retValue = "1:%S"; break;
                    case (2): retValue = "2:" + format.Text; break;
                }
                if (item.TextValue == "~M")
                {
                    retValue = "~M";
                }
                return (retValue);
            }
            return ("0:%T %F %A %P %E");
        }

        /// <summary>
        /// Generic read-back: the empty entry gives '~E', the default entry '~D', any other entry
        /// its stored value text, and a missing entry '~E'.
        /// </summary>
        public string GetComboBoxValue(fenrilin.SnapInCombobox control)
        {
            if (control.GetCurSel() == control.EmptyIndex)
            {
                return ("~E");
            }
            if (control.GetCurSel() == control.DefaultIndex)
            {
                return ("~D");
            }
            SnapInBoxItem item = control.GetItem(control.GetCurSel());
            if (item != null)
            {
                return (item.TextValue);
            }
            return ("~E");
        }

        /// <summary>
        /// Indeterminate stands for 'inherit' and is saved as '~D'.
        /// </summary>
        public string GetCheckBoxValue(CheckBox control)
        {
            if (control.CheckState == CheckState.Checked)
            {
                return ("1");
            }
            else if (control.CheckState == CheckState.Indeterminate)
            {
                return ("~D");
            }
            return ("0");
        }

        public CSUserSnapInType GetHelperType()
        {
            return m_type;
        }

        /// <summary>
        /// Queues an attribute/value pair for the next save, recreating the collection first if it
        /// is null.
        /// </summary>
        public void AddValueToCollect(string Attribute, string Value)
        {
            if (m_collection == null)
                m_collection = new CollectionList();
            m_collection.AddItemToList(Attribute, Value);
        }

        /// <summary>
        /// Releases the pending pairs but keeps the CollectionList instance, so AddValueToCollect
        /// goes on using it.
        /// </summary>
        public void DeleteCollection()
        {
            if (m_collection != null)
            {
                m_collection.Release();
            }
        }

        /// <summary>
        /// Appends Text on a new line of the log box, turning each '&lt;cr&gt;' into a line break,
        /// then moves the caret to the end so the newest line is visible.
        /// </summary>
        private void Bulk_LogWindow(TextBox LogWindow, string Text)
        {
            String newlog = LogWindow.Text;
            newlog = newlog.Insert(newlog.Length, "\r\n" + Text.Replace("<cr>", "\r\n"));
            LogWindow.Text = newlog;
            LogWindow.SelectionStart = LogWindow.Text.Length;
            LogWindow.ScrollToCaret();
        }

        /// <summary>
        /// Writes the pending changes to many directory objects. Group mode takes the member paths
        /// of the group at Parent. Otherwise a directory search under Parent finds users, groups,
        /// contacts and public folders, excluding computers, either one level deep or across the
        /// subtree when Sublevel is set. Each object is opened, tested for write access and given
        /// every pair except '~M' ones; 'SID' set to '~I' is computed per object from
        /// extended_csid_set. Progress goes to the debug log and to LogWindow.
        /// </summary>
        public void Bulk_SaveCollection(string Parent, BulkSnapInType BulkType, bool Sublevel, bool IncludeGroups, SID_EX extended_csid_set, TextBox LogWindow)
        {
            string[] ObjectList = null;

            // Nothing has been collected, so the method returns without touching LogWindow.
            if (m_collection == null)
            {
                return;
            }

            int indexpos = 0;

            if (BulkType == BulkSnapInType.BulkSnapInTypeGroup)
            {
                Fadsi2 group = new Fadsi2();
                if (group.OpenObject(Parent))
                {
                    ObjectList = group.GetMultiValueAttributes("member");
                }
            }
            else
            {
                Fadsi2 basenode = new Fadsi2();
                SearchScope depth = SearchScope.OneLevel;

                if (Sublevel)
                {
                    depth = SearchScope.Subtree;
                }

                ObjectList = basenode.CreateSearchList(Parent, "(&(|(objectClass=user)(objectClass=group)(objectClass=contact)(objectClass=publicFolder))(!(objectClass=computer)))", depth);
            }

            // An empty search or member list can come back as null or as one empty string; both
            // stop the run after a single log line.
            if ((ObjectList == null) || ((ObjectList.Length == 1) && (ObjectList[0].Length == 0)))
            {
                Log("Bulk_SaveCollection(): No objects found to administrate.");
                Bulk_LogWindow(LogWindow, GetResourceString("ids_log_text4"));
                return;
            }

            // The log box is reset to its header text here, so messages from an earlier run are
            // replaced.
            LogWindow.Text = this.GetResourceString("ids_log_text0");
            Bulk_LogWindow(LogWindow, "");

            foreach (string ObjectPath in ObjectList)
            {
                Fadsi2 Object = new Fadsi2();
                // indexpos counts every listed path, including ones that fail to open, so the 'n
                // of total' progress matches ObjectList.Length. Objects that cannot be opened are
                // skipped without a log line.
                indexpos++;

                if (Object.OpenObject(ObjectPath))
                {
                    // Uses the attribute type CheckBaseNode stored; until that has run, the type
                    // is an empty string.
                    Object.SetPrirozaAttributeType(m_userAttrType);
                    string cls = Object.GetObjectClass();

                    Log(String.Format("Bulk_SaveCollection()"));
                    Log(String.Format("Bulk_SaveCollection(): Object '{0}' opened.", Object.GetAttribute("cn")));

                    if (cls == "group")
                    {
                        string ret = GetResourceString("ids_log_text2");
                        Bulk_LogWindow(LogWindow, String.Format(ret, Object.GetAttribute("cn")));
                    }
                    else
                    {
                        string ret = GetResourceString("ids_log_text1");
                        Bulk_LogWindow(LogWindow, String.Format(ret, Object.GetAttribute("cn")));
                    }

                    // Groups found by the search are reported and skipped unless IncludeGroups is
                    // set.
                    if ((cls == "group") && (IncludeGroups == false))
                    {
                        Log("Bulk_SaveCollection(): The object is a group. Groups will be ignored.");
                        Bulk_LogWindow(LogWindow, GetResourceString("ids_log_text4"));
                        string ret = GetResourceString("ids_log_text5");
                        Bulk_LogWindow(LogWindow, String.Format(ret, indexpos, ObjectList.Length));
                        Log(String.Format("Bulk_SaveCollection(): Object '{0}' closed.", Object.GetAttribute("cn")));
                        Object.CloseObject();
                        Bulk_LogWindow(LogWindow, "");
                        continue;
                    }

                    // Bulk_IsAccessible test-writes 'info'. An object that refuses the write gets
                    // an error line with the last Fadsi2 message and is skipped.
                    if (Bulk_IsAccessible(Object) == false)
                    {
                        Log("Bulk_SaveCollection(): Error - The object is not accessible.");
                        string ret = GetResourceString("ids_log_text3");
                        Bulk_LogWindow(LogWindow, String.Format(ret, Object.GetLastErrorMessage()));
                        ret = GetResourceString("ids_log_text5");
                        Bulk_LogWindow(LogWindow, String.Format(ret, indexpos, ObjectList.Length));
                        Log(String.Format("Bulk_SaveCollection(): Object '{0}' closed.", Object.GetAttribute("cn")));
                        Object.CloseObject();
                        Bulk_LogWindow(LogWindow, "");
                        continue;
                    }

                    if (m_collection.GetCount() > 0)
                    {
                        for (int count = 0; count < m_collection.GetCount(); count++)
                        {
                            // Groups never receive a USP value, and '~M' ('no change') pairs are
                            // skipped for every object.
                            if ((cls == "group") && (m_collection.GetAttribute(count) == "USP"))
                            {
                                continue;
                            }

                            if (m_collection.GetValue(count) == "~M")
                                continue;

                            // '~I' on SID asks for a per-object value: Prefix plus a postfix cut
                            // from an attribute of the object, or DefaultExtension when that
                            // yields nothing. Prefix '100' with postfix '4567' gives '1004567'; if
                            // the whole result is empty, '~E' is stored instead.
                            if (m_collection.GetAttribute(count) == "SID" && m_collection.GetValue(count) == "~I")
                            {
                                string currentvalue = "";
                                string postfix = "";

                                postfix = Bulk_GetPostFix(Object, extended_csid_set);

                                if (postfix.Length == 0)
                                {
                                    postfix = extended_csid_set.DefaultExtension;
                                }

                                currentvalue = extended_csid_set.Prefix + postfix;

                                if (currentvalue.Length == 0)
                                    currentvalue = "~E";

                                if (Object.SetPrirozaAttribute("SID", currentvalue))
                                {
                                    string rval = currentvalue;
                                    if (rval == "~D")
                                        rval = "~D [Default Value]";
                                    else if (rval == "~E")
                                        rval = "~E [Empty]";
                                    Log(String.Format("Bulk_SaveCollection(): Saved '{0}' --> '{1}'", "SID", rval));
                                }

                                // The computed SID takes the place of the generic write below, and
                                // only a successful write is logged.
                                continue;
                            }

                            if (Object.SetPrirozaAttribute(m_collection.GetAttribute(count), m_collection.GetValue(count)))
                            {
                                // Turning PNC on for a user also converts an existing plain VPN
                                // value. A value that is not a marker and lacks the CFadlib crypt
                                // preamble is encrypted and written back. This only happens after
                                // a PNC pair of '1' was written to a user successfully.
                                if ((cls == "user") && (m_collection.GetAttribute(count) == "PNC"))
                                {
                                    if (m_collection.GetValue(count) == "1")
                                    {
                                        string pinvalue = Object.GetPrirozaAttribute("VPN");
                                        string cryptprea = CFadlib.GetPrirozaCryptPreamble();
                                        if (pinvalue != "" && pinvalue != "~E" && pinvalue != "~D" && (!pinvalue.Contains(cryptprea)))
                                        {
                                            Log("Bulk_SaveCollection(): Pin is plain and must be encrypted.");
                                            string newpinvalue = CFadlib.PrirozaEncrypt(pinvalue);
                                            Object.SetPrirozaAttribute("VPN", newpinvalue);
                                        }
                                    }
                                }

                                // Markers are labelled and VPN values masked before the pair is
                                // logged.
                                string rval = m_collection.GetValue(count);
                                if (rval == "~D")
                                    rval = "~D [Default Value]";
                                else if (rval == "~E")
                                    rval = "~E [Empty]";
                                else if (m_collection.GetAttribute(count) == "VPN")
                                    rval = "********";
                                Log(String.Format("Bulk_SaveCollection(): Saved '{0}' --> '{1}'", m_collection.GetAttribute(count), rval));
                            }
                        }


                        // After the writes, the plain attribute named by m_userAttr is read back
                        // and dumped to the log, with VPN entries masked by DumpReadableValue.
                        if (m_userAttr.Length > 0)
                        {
                            string test = Object.GetAttribute(m_userAttr);
                            if (test.Length == 0)
                                test = "<empty>";
                            DumpReadableValue(test);
                        }
                        else
                        {
                            Log("Error in Bulk_SaveCollection(): The Attribute Type cannot be retrieved!!");
                        }
                    }
                    else
                    {
                        Log("Error in Bulk_SaveCollection(): The collection list is empty!");
                    }

                    Bulk_LogWindow(LogWindow, GetResourceString("ids_log_text4"));
                    string r = GetResourceString("ids_log_text5");
                    Bulk_LogWindow(LogWindow, String.Format(r, indexpos, ObjectList.Length));
                    Log(String.Format("Bulk_SaveCollection(): Object '{0}' closed.", Object.GetAttribute("cn")));
                    Object.CloseObject();
                    Bulk_LogWindow(LogWindow, "");
                }
            }
        }

        /// <summary>
        /// Write test on 'info'. An existing value is written back unchanged; an empty one gets a
        /// temporary '##TEST##' that is then cleared. It returns false only when the first write
        /// fails.
        /// </summary>
        private bool Bulk_IsAccessible(Fadsi2 Object)
        {
            string testvalue = Object.GetAttribute("info");

            if (testvalue.Length == 0)
                testvalue = "##TEST##";
            if (!Object.SetAttribute("info", testvalue))
                return (false);
            if (testvalue == "##TEST##")
                Object.SetAttribute("info", "");
            return (true);
        }

        /// <summary>
        /// Builds the SID postfix from the source chosen by PostfixIndex: 1 homePhone, 2 pager, 3
        /// mobile, 4 facsimileTelephoneNumber, 5 ipPhone, 6 the FAX entry of proxyAddresses. Any
        /// other index returns '' and the caller then uses DefaultExtension.
        /// </summary>
        private string Bulk_GetPostFix(Fadsi2 Object, SID_EX extended_sid_set)
        {
            string currentvalue = "";

            switch (extended_sid_set.PostfixIndex)
            {
                case 1:
                    currentvalue = Object.GetAttribute("homePhone");
                    break;
                case 2:
                    currentvalue = Object.GetAttribute("pager");
                    break;
                case 3:
                    currentvalue = Object.GetAttribute("mobile");
                    break;
                case 4:
                    currentvalue = Object.GetAttribute("facsimileTelephoneNumber");
                    break;
                case 5:
                    currentvalue = Object.GetAttribute("ipPhone");
                    break;
                case 6:
                    currentvalue = Bulk_GetPrimaryAddress(Object, "FAX");
                    break;
                default:
                    return ("");
            }

            // Remove illegal characters
            currentvalue = Bulk_GetNumberValue(currentvalue);

            // With CharCount above 0, the value is only cut when it is longer than CharCount.
            // StartPoint -1 keeps the last CharCount characters, 0 the first ones, and any other
            // StartPoint takes up to CharCount from there, or '' when StartPoint is past the end.
            // '0301234567' with CharCount 4 gives '4567', '0301', or with StartPoint 3 '1234'. A
            // value no longer than CharCount is kept whole, whatever StartPoint is.
            if (extended_sid_set.CharCount > 0)
            {
                if (extended_sid_set.StartPoint == -1)
                {
                    if (extended_sid_set.CharCount < (currentvalue.Length))
                    {
                        currentvalue = currentvalue.Substring(currentvalue.Length - extended_sid_set.CharCount);
                    }
                }
                else if (extended_sid_set.StartPoint == 0)
                {
                    if (extended_sid_set.CharCount < (currentvalue.Length))
                    {
                        currentvalue = currentvalue.Substring(0, extended_sid_set.CharCount);
                    }
                }
                else
                {
                    if (extended_sid_set.CharCount < (currentvalue.Length))
                    {
                        if (extended_sid_set.StartPoint < currentvalue.Length)
                        {
                            // When StartPoint + CharCount goes past the end, the rest of the value
                            // from StartPoint is taken.
                            currentvalue = currentvalue.Substring(extended_sid_set.StartPoint, Math.Min(extended_sid_set.CharCount, currentvalue.Length - extended_sid_set.StartPoint));
                        }
                        else
                        {
                            currentvalue = "";
                        }
                    }
                }
            }
            else
            {
                // Without a CharCount, a StartPoint other than -1 or 0 drops the characters before
                // it, so StartPoint 3 turns '0301234567' into '1234567'; a StartPoint at or past
                // the end gives ''.
                if (extended_sid_set.StartPoint != -1 && extended_sid_set.StartPoint != 0)
                {
                    if (extended_sid_set.StartPoint < (currentvalue.Length))
                    {
                        currentvalue = currentvalue.Substring(extended_sid_set.StartPoint);
                    }
                    else
                    {
                        currentvalue = "";
                    }
                }
            }
            return (currentvalue);
        }

        /// <summary>
        /// Keeps only digits, spaces, '(', ')', '+', '-' and '/' after trimming outer spaces; every
        /// other character hits the continue and is dropped, so 'ext. 12-34' becomes ' 12-34'.
        /// </summary>
        private string Bulk_GetNumberValue(string Text)
        {
            string RetValue = "";
            char[] arrReturn = Text.Trim(new char[] { ' ' }).ToCharArray();

            foreach (Char ch in arrReturn)
            {
                switch (ch)
                {
                    case ' ':
                        break;
                    case '(':
                        break;
                    case ')':
                        break;
                    case '+':
                        break;
                    case '-':
                        break;
                    case '/':
                        break;
                    case '0':
                        break;
                    case '1':
                        break;
                    case '2':
                        break;
                    case '3':
                        break;
                    case '4':
                        break;
                    case '5':
                        break;
                    case '6':
                        break;
                    case '7':
                        break;
                    case '8':
                        break;
                    case '9':
                        break;
                    default:
                        continue;
                }
                RetValue += ch;
            }

            return (RetValue);
        }

        /// <summary>
        /// Returns the first proxy address containing the upper-cased type plus ':', with its first
        /// length + 1 characters removed, so 'FAX:12345' gives '12345'. The match is case-sensitive
        /// and the cut assumes the prefix starts the entry. No match gives ''.
        /// </summary>
        private string Bulk_GetPrimaryAddress(Fadsi2 Object, string AddressType)
        {
            string[] Collection = Object.GetMultiValueAttributes("proxyAddresses");
            foreach (string iterateElement in Collection)
            {
                if (iterateElement.Contains(AddressType.ToUpper() + ":"))
                {
                    return iterateElement.Substring(AddressType.Length + 1);
                }
            }
            return ("");
        }

        /// <summary>
        /// Writes the pending changes for the single object this helper serves. In directory mode
        /// each pair is written to m_object and a plain user PIN is then hashed. In cloud mode the
        /// PIN is hashed inside the collection first, and all pairs go over EWS as one '##'-joined
        /// string merged with the cached values. In both modes the stored result is then dumped to
        /// the log.
        /// </summary>
        public void SaveCollection()
        {
            if (m_collection == null)
            {
                return;
            }

            if (m_o365 == null)
            {
                if (m_collection.GetCount() > 0)
                {
                    string testvalue = "";
                    string cn = GetAdsiObject().GetAttribute("cn");
                    Log("SaveCollection(): ADSI Object '" + cn + "'.");

                    for (int count = 0; count < m_collection.GetCount(); count++)
                    {
                        // Each pair is written on its own; a failed write is logged with the
                        // Fadsi2 error and the loop continues with the next pair.
                        if (GetAdsiObject().SetPrirozaAttribute(m_collection.GetAttribute(count), m_collection.GetValue(count)))
                        {
                            string rval = m_collection.GetValue(count);
                            if (rval == "~D")
                                rval = "~D [Default Value]";
                            else if (rval == "~E")
                                rval = "~E [Empty]";
                            else if (m_collection.GetAttribute(count) == "VPN")
                                rval = "********";
                            Log(String.Format("SaveCollection(): Saved '{0}' --> '{1}'", m_collection.GetAttribute(count), rval));
                        }
                        else
                        {
                            Log(String.Format("SaveCollection(): Error: '{0}'", GetAdsiObject().GetLastErrorMessage()));
                        }
                    }

                    // The PIN check runs after all writes so it sees a VPN value saved in this
                    // pass. The effective PNC is the object's own value, or the global one when
                    // the object has '~D', '~E' or nothing. When it is '1' and VPN holds a real
                    // value without the 'HASH1' marker, VPN is replaced by its PBKDF2 encoding.
                    if (GetAdsiObject().GetObjectClass() == "user")
                    {
                        string pnc = GetAdsiObject().GetPrirozaAttribute("PNC");
                        if (pnc == "~D" || pnc == "~E" || pnc == "")
                        {
                            pnc = GetGlobalPrirozaValue("PNC");
                        }
                        string pinvalue = GetAdsiObject().GetPrirozaAttribute("VPN");
                        string cryptprea = "HASH1";
                        if (pnc == "1" && pinvalue != "" && pinvalue != "~E" && pinvalue != "~D" && (!pinvalue.Contains(cryptprea)))
                        {
                            Log("SaveCollection(): Pin is plain and must be encrypted.");

                            PBKDF2 pb = new PBKDF2();
                            string newpinvalue = pb.Encode(pinvalue);

                            GetAdsiObject().SetPrirozaAttribute("VPN", newpinvalue);
                        }
                    }

                    if (m_userAttr.Length > 0)
                    {
                        testvalue = GetAdsiObject().GetAttribute(m_userAttr);
                        if (testvalue.Length == 0)
                            testvalue = "<empty>";
                        DumpReadableValue(testvalue);
                    }
                    else
                    {
                        Log("Error in SaveCollection(): The Gobal Attribute cannot be retrieved!!");
                    }
                }
                else
                {
                    Log("Error in SaveCollection(): The collection list is empty!");
                }
            }
            else
            {
                if (m_collection.GetCount() > 0)
                {
                    Log("SaveCollection(): Office365 Object '" + m_ews_address + "'.");

                    string savingString = "";

                    // In cloud mode only the pending pairs are consulted, with a PNC of '~D'
                    // falling back to the global value. The PIN is encoded in the collection
                    // before the saving string is built, so the encoded value is the one sent.
                    string pncsts = m_collection.GetAttributeValue("PNC");

                    if (pncsts == "~D")
                        pncsts = GetGlobalPrirozaValue("PNC");

                    string pinvalue = m_collection.GetAttributeValue("VPN");
                    string cryptprea = "HASH1";

                    if (pncsts == "1" && pinvalue != "~E" && pinvalue != "~D" && (!pinvalue.Contains(cryptprea)))
                    {
                        Log("SaveCollection(): Pin is plain and must be encrypted.");

                        PBKDF2 pb = new PBKDF2();
                        string newpinvalue = pb.Encode(pinvalue);

                        m_collection.SetAttributeValue("VPN", newpinvalue);
                    }

                    for (int count = 0; count < m_collection.GetCount(); count++)
                    {
                        string rval = m_collection.GetValue(count);

                        if (rval == "~D")
                            rval = "~D [Default Value]";
                        else if (rval == "~E")
                            rval = "~E [Empty]";
                        else if (m_collection.GetAttribute(count) == "VPN")
                            rval = "********";

                        // Pairs are joined as 'ATTR=value##ATTR=value', the same layout as
                        // m_ews_cache, for example 'PNC=1##SID=~E'.
                        if (savingString != "")
                            savingString = savingString + "##";
                        savingString = savingString + String.Format("{0}={1}", m_collection.GetAttribute(count), m_collection.GetValue(count));

                        Log(String.Format("SaveCollection(): Saving '{0}' --> '{1}'", m_collection.GetAttribute(count), rval));
                    }

                    Log("SaveCollection(): Save user properties with the following parameters:");
                    Log(String.Format("URI            : {0}", m_ews.EWSUri));
                    Log(String.Format("Server         : {0}", m_ews.EWSServer));
                    Log(String.Format("SSL            : {0}", m_ews.EWSSSL == true ? "Yes" : "No"));
                    Log(String.Format("Cert           : {0}", m_ews.EWSIgnoreCert == true ? "Yes" : "No"));
                    Log(String.Format("Destination    : {0}", m_ews_address));
                    Log(String.Format("Service Account: {0}", m_ews.EWSServiceUser));

                    EWSUserConfHelper EWSHelper = new EWSUserConfHelper();
                    // Merging keeps every cached entry this save does not touch, so the string
                    // sent holds the full set of values and not just the edited ones.
                    savingString = MergeEWSCache(savingString);

                    // Chooses basic EWS credentials or OAuth2; with OAuth2, a Graph requirement
                    // sends an empty URI and otherwise the EWS URI. A result above 0 counts as
                    // success, after which the cache is reloaded from the server and dumped.
                    if (m_ews.EWSUseOAuth2 == false)
                    {
                        if (EWSHelper.SetUserProperties(m_ews.EWSUri, m_ews.EWSServer, m_ews.EWSSSL, m_ews.EWSIgnoreCert, m_ews.EWSServiceUser, m_ews.EWSPassword, m_ews_address, savingString) > 0)
                        {
                            ReloadEWSCache();
                            DumpReadableValue(m_ews_cache);

                            Log("SaveCollection(): EWS values successfully saved!!");
                        }
                        else
                        {
                            Log("SaveCollection(): EWS values cannot be saved, check DLL or parameters!");
                            Log("SaveCollection(): " + EWSHelper.GetLastError());
                            // On failure the user sees the connection details and the helper's
                            // error text, and m_ews_cache keeps its previous content.
                            MessageBox.Show("" +
                                            string.Format("URI: {0}\n", m_ews.EWSUri) +
                                            string.Format("Server: {0}\n", m_ews.EWSServer) +
                                            string.Format("Account: {0}\n", m_ews_address) +
                                            string.Format("Service Account: {0}\n\n", m_ews.EWSServiceUser) +
                                            EWSHelper.GetLastError(), GetResourceString("ids_setconfig_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                    }
                    else
                    {
                        string idValue = "login.microsoftonline.com";
                        int retVal = 0;

                        if (m_ews.MicrosoftGraphRequired == true)
                        {
                            retVal = EWSHelper.SetUserPropertiesOauth(m_ews.EWSServer, "", idValue, m_ews.EWSServiceUser, m_ews.EWSPassword, m_ews.EWSTenantId,
                                                                        m_ews.EWSSSL, m_ews.EWSIgnoreCert, m_ews_address, savingString);
                        }
                        else
                        {
                            retVal = EWSHelper.SetUserPropertiesOauth(m_ews.EWSServer, m_ews.EWSUri, idValue, m_ews.EWSServiceUser, m_ews.EWSPassword, m_ews.EWSTenantId,
                                                                        m_ews.EWSSSL, m_ews.EWSIgnoreCert, m_ews_address, savingString);
                        }
                        if (retVal > 0)
                        {
                            ReloadEWSCache();
                            DumpReadableValue(m_ews_cache);

                            Log("SaveCollection(): EWS values successfully saved!!");
                        }
                        else
                        {
                            Log("SaveCollection(): EWS values cannot be saved, check DLL or parameters!");
                            Log("SaveCollection(): " + EWSHelper.GetLastError());
                            MessageBox.Show("" +
                                            string.Format("URI: {0}\n", m_ews.EWSUri) +
                                            string.Format("Server: {0}\n", m_ews.EWSServer) +
                                            string.Format("Account: {0}\n", m_ews_address) +
                                            string.Format("Client Id: {0}\n\n", m_ews.EWSServiceUser) +
                                            string.Format("Tenant Id: {0}\n\n", m_ews.EWSTenantId) +
                                            EWSHelper.GetLastError(), GetResourceString("ids_setconfig_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Combines cached entries with new ones. An old entry is kept only when no new entry
        /// shares its first four characters (a three-letter name plus '='), and all new entries
        /// follow. Cache 'SID=1##SIT=2' with new 'SIT=5##PNC=1' gives 'SID=1##SIT=5##PNC=1'.
        /// m_ews_cache must already be loaded, and each entry must be at least four characters long
        /// for Substring(0, 4).
        /// </summary>
        private string MergeEWSCache(string newValues)
        {
            string Result = "";

            String[] olddata = m_ews_cache.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
            String[] newdata = newValues.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            if (olddata != null && newdata != null)
            {
                foreach (String item in olddata)
                {
                    bool found = false;
                    foreach (String item2 in newdata)
                    {
                        string short1 = item.Substring(0, 4);
                        string short2 = item2.Substring(0, 4);

                        if (short1 == short2)
                        {
                            found = true;
                        }
                    }
                    if (found == false)
                    {
                        if (Result != "")
                        {
                            Result += "##";
                        }

                        Result += item;
                    }
                }

                foreach (String item in newdata)
                {
                    if (Result != "")
                    {
                        Result += "##";
                    }

                    Result += item;
                }
            }
            else if (olddata == null && newdata == null)
            {
                Result = "SID=~E##SIT=~E";
            }
            else if (olddata == null)
            {
                Result = m_ews_cache;
            }
            else
            {
                Result = newValues;
            }

            return (Result);
        }

        /// <summary>
        /// Own value of a setting. Without EWS credentials it comes straight from m_object. With
        /// them, the cache is fetched on first use and then searched, and an empty cache gives ''.
        /// Later calls do not fetch again; SaveCollection reloads the cache after a successful
        /// save.
        /// </summary>
        public string GetObjectPrirozaValue(string Attribute)
        {
            if (m_ews == null)
            {
                return (m_object.GetPrirozaAttribute(Attribute));
            }

            if (m_ews_cache == null)
                ReloadEWSCache();

            if (m_ews_cache != "")
            {
                return GetEWSCachedValue(Attribute);
            }

            return ("");
        }

        /// <summary>
        /// Finds an entry by comparing its first four characters with Attribute + '=', so names are
        /// matched as three characters: 'PNC' finds 'PNC=1' and returns '1'. A cache holding one
        /// entry and no '##' is compared directly. No match gives ''.
        /// </summary>
        private string GetEWSCachedValue(string Attribute)
        {
            if (m_ews_cache != null)
            {
                if (m_ews_cache.Contains("##"))
                {
                    String[] ews_data = m_ews_cache.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (String item in ews_data)
                    {
                        string tmp = item.Substring(0, 4);
                        if (tmp == Attribute + "=")
                        {
                            return (item.Substring(4));
                        }
                    }
                }
                else
                {
                    if (m_ews_cache.Substring(0, 4) == Attribute + "=")
                    {
                        return (m_ews_cache.Substring(4));
                    }
                }
            }
            return ("");
        }

        /// <summary>
        /// True only when OAuth2 is in use and Graph is required; a missing EWS configuration gives
        /// false.
        /// </summary>
        public bool MSGraphIsRequired()
        {
            try
            {
                if (m_ews == null)
                    return (false);

                if (m_ews.EWSUseOAuth2 == true && m_ews.MicrosoftGraphRequired == true)
                    return (true);
            }
            catch { }

            return (false);
        }

        /// <summary>
        /// Fetches the cloud object's stored properties into m_ews_cache over basic EWS or OAuth2,
        /// with an empty URI when Graph is required, following the same choice as SaveCollection;
        /// m_ews must be set. A 'not found' code is logged as an object with no properties yet. Any
        /// other error text longer than ten characters is shown in a message box and logged.
        /// </summary>
        public void ReloadEWSCache()
        {
            CsLog.Log("ReloadEWSCache: Function in progress...");

            EWSUserConfHelper EWSHelper = new EWSUserConfHelper();
            if (m_ews.EWSUseOAuth2 == false)
            {
                m_ews_cache = EWSHelper.GetUserProperties(m_ews.EWSUri, m_ews.EWSServer, m_ews.EWSSSL, m_ews.EWSIgnoreCert, m_ews.EWSServiceUser, m_ews.EWSPassword, m_ews_address);
            }
            else
            {
                string idValue = "login.microsoftonline.com";
                if (m_ews.MicrosoftGraphRequired == true)
                {
                    m_ews_cache = EWSHelper.GetUserPropertiesOAuth(m_ews.EWSServer, "", idValue, m_ews.EWSServiceUser, m_ews.EWSPassword, m_ews.EWSTenantId, m_ews_address, m_ews.EWSSSL, m_ews.EWSIgnoreCert);
                }
                else
                {
                    m_ews_cache = EWSHelper.GetUserPropertiesOAuth(m_ews.EWSServer, m_ews.EWSUri, idValue, m_ews.EWSServiceUser, m_ews.EWSPassword, m_ews.EWSTenantId, m_ews_address, m_ews.EWSSSL, m_ews.EWSIgnoreCert);
                }
            }

            if ((EWSHelper.GetLastErrorCode()) == ERROR_NOTFOUND)
            {
                CsLog.Log("ReloadEWSCache: User properties not found. Object is initial.");
            }
            else if (EWSHelper.GetLastError().Length > 10)
            {
                string Error = "";
                Error += string.Format("URI: {0}\n", m_ews.EWSUri);
                Error += string.Format("Server: {0}\n", m_ews.EWSServer);
                Error += string.Format("Account: {0}\n", m_ews_address);
                Error += string.Format("Service Account: {0}\n\n", m_ews.EWSServiceUser);
                Error += EWSHelper.GetLastError();

                // A 1x1 topmost form, positioned from the virtual screen's edges, owns the error
                // box so the box comes to the front; the form is disposed once the modal box
                // closes.
                Form f = new Form();
                f.Size = new Size(1, 1);
                f.StartPosition = FormStartPosition.Manual;
                Rectangle rect = SystemInformation.VirtualScreen;
                f.Location = new Point(rect.Bottom + 10, rect.Right + 10);
                f.Show();
                f.Focus();
                f.BringToFront();
                f.TopMost = true;
                MessageBox.Show(f, Error, GetResourceString("ids_readconfig_error"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                CsLog.Log(Error);
                f.Dispose();
            }

            CsLog.Log("ReloadEWSCache: Got properties.");
            // The cache is logged with its VPN entries masked.
            CsLog.Log("ReloadEWSCache: " + HidePinValues(m_ews_cache));
        }

        public Fadsi2 GetAdsiObject()
        {
            return (m_object);
        }

        public Fadsi2 GetGlobalObject()
        {
            return (m_global);
        }

        public Fadsi2 GetUspObject()
        {
            return (m_uspobj);
        }

        /// <summary>
        /// Debug log that writes only when the 'mmcdebug' value under the Priroza key in
        /// HKEY_LOCAL_MACHINE is above 0. Each line gets a 'DD.MM.YYYY HH:MM: ' prefix; the seconds
        /// are passed to the format but have no placeholder. A missing key or value, a non-integer
        /// value, or a failed write all end in the empty catch blocks, so logging never throws.
        /// </summary>
        public void Log(string LogString)
        {
            try
            {
                Microsoft.Win32.RegistryKey prirozaKey;
                prirozaKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Priroza");
                DateTime dt = System.DateTime.Now.ToLocalTime();
                LogString = String.Format("{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}: ", dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute, dt.Second) + LogString;

                if ((int)prirozaKey.GetValue("mmcdebug") > 0)
                {
                    string logname = "c:\\jalribex.log";
                    try
                    {
                        StreamWriter lw = File.AppendText(logname);
                        lw.WriteLine(LogString);
                        lw.Flush();
                        lw.Close();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Masks every '##'-separated entry starting with 'VPN=', so 'SID=1##VPN=1234' becomes
        /// 'SID=1##VPN=********'. Empty pieces are kept so the join restores the original
        /// separators, and null passes through.
        /// </summary>
        private string HidePinValues(string Value)
        {
            if (Value == null)
                return (Value);

            string[] data = Value.Split(new string[] { "##" }, StringSplitOptions.None);
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].StartsWith("VPN="))
                    data[i] = "VPN=********";
            }
            return (String.Join("##", data));
        }

        /// <summary>
        /// Logs each non-empty entry between begin and end markers after masking VPN values; null
        /// and one-character values are not logged.
        /// </summary>
        private void DumpReadableValue(string Value)
        {
            if (Value == null)
                return;
            if (Value.Length < 2)
                return;

            string[] data = HidePinValues(Value).Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            Log("---- ObjectDump Begin -------------------------------------------------");

            foreach (string item in data)
            {
                Log("---> " + item);
            }

            Log("---- ObjectDump End   -------------------------------------------------");
        }

        /// <summary>
        /// Reads a plain attribute, preferring a pending value from m_collection, so a value added
        /// through AddValueToCollect takes precedence over the stored one. When the collection has
        /// none (null), directory mode rereads m_object. Office 365 mode maps cn and displayName to
        /// DisplayName, mailNickname to Alias, msExchHideFromAddressLists to 'true' or 'false',
        /// targetAddress to WindowsEmailAddress, and other names to the property of the same name.
        /// A failed lookup gives null, as does a helper with neither source.
        /// </summary>
        public string GetObjectValue(string Attribute)
        {
            string localvalue = m_collection.GetAttributeValue(Attribute);
            if (localvalue == null)
            {
                if (m_object != null)
                {
                    localvalue = m_object.GetAttributeRefreshed(Attribute);
                }
                else if (m_o365 != null)
                {
                    try
                    {
                        PSObject o = m_o365.GetObjectInfo(m_ews_address);

                        if (Attribute == "cn")
                            localvalue = o.Members["DisplayName"].Value.ToString();
                        else if (Attribute == "displayName")
                            localvalue = o.Members["DisplayName"].Value.ToString();
                        else if (Attribute == "mailNickname")
                            localvalue = o.Members["Alias"].Value.ToString();
                        else if (Attribute == "msExchHideFromAddressLists")
                            localvalue = ((bool)o.Members["HiddenFromAddressListsEnabled"].Value) ? "true" : "false";
                        else if (Attribute == "targetAddress")
                            localvalue = o.Members["WindowsEmailAddress"].Value.ToString();
                        else
                            localvalue = o.Members[Attribute].Value.ToString();
                    }
                    catch (Exception)
                    {
                        localvalue = null;
                    }
                }
            }

            return (localvalue);
        }
    }
}
