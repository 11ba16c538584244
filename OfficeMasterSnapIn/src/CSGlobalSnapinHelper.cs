/*
 * Reads and writes snap-in settings through one of two backends, a Fadsi2 directory object or a
 * ConfigurationPath file, and binds those settings to WinForms and SnapInCombobox controls. Every
 * read and write checks m_object before m_localfile, so the directory object wins whenever both
 * are set. A typical sequence is: CheckReadOnly and CheckBaseNode to open and validate the node,
 * then the Initialize* methods to fill controls from stored attributes, then the Get*Value methods
 * to turn control state back into strings. Those strings are queued with AddValueToCollect and
 * written in one pass by SaveCollection. The string "~E" marks an empty value throughout, and "~D"
 * marks a default value.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.Win32;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Management.Automation;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using fenrilin;


namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Holds the backend selection, the attribute names discovered by CheckBaseNode, tooltip text
	/// and a pending-write list. All of it is shared by the control initializers and
	/// SaveCollection.
	/// </summary>
	public class CSGlobalSnapinHelper
	{
		/// <summary>
		/// Directory backend. It is set only by the legacy constructor or by SetInterfaces. When it
		/// is non-null, every branch below uses it and ignores m_localfile.
		/// </summary>
		private Fadsi2							m_object		= null;
		/// <summary>
		/// File backend, set only by the configuration-path constructor. It is used only while
		/// m_object is null.
		/// </summary>
		private ConfigurationPath				m_localfile		= null;
		/// <summary>
		/// Pending attribute/value pairs filled by AddValueToCollect and written by SaveCollection.
		/// Both constructors create it, so the null checks further down only matter if a
		/// constructor is bypassed.
		/// </summary>
		private CollectionList					m_collection	= null;
		private CSSnapInType					m_type			= CSSnapInType.ITGlobal;
		/// <summary>
		/// Raw "UserAttributeType" value read by CheckBaseNode. The matching m_userAttr field keeps
		/// the same text without its first three characters.
		/// </summary>
		private string                          m_userAttrType  = "";
		private string							m_userAttr		= "";
		/// <summary>
		/// Attribute name taken from the third "##"-separated part of "MSXSystemAttributeType" in
		/// CheckBaseNode. SaveCollection reads this attribute back to dump the object after
		/// writing, and logs an error if it is still empty.
		/// </summary>
		private string							m_globalAttr	= "";
		private string							m_ObjPath		= "";
		/// <summary>
		/// Tooltip headline passed to every combobox item added by the initializers. An empty
		/// string gives items with no headline.
		/// </summary>
		private string							m_individual	= "";
		private string							DEFAULT_FONT	= "MS Sans Serif";
		/// <summary>
		/// Optional Office365 connection. It is consulted only by InitializeDNComboBox, and only
		/// when m_use_ad is false.
		/// </summary>
		private O365Connection					m_o365			= null;
		private bool							m_use_ad		= true;
		/// <summary>
		/// Domain controller list, port and credentials. They are applied only to the fresh Fadsi2
		/// created in InitializeDNComboBox when no directory object is set and the username is
		/// non-empty.
		/// </summary>
		private System.Collections.Specialized.StringCollection
												m_ads_dc		= null;
		private UInt16							m_ads_port		= 389;
		private string							m_ads_username	= "";
		private string							m_ads_password	= "";


        /*
         *  Snapin Helper working on an ADSI object
         *   
         *   Legacy
         */
        public CSGlobalSnapinHelper(CSSnapInType Type, string ObjectPath, Fadsi2 Object)
		{
			// Directory-backed mode: m_localfile is forced to null, so all reads and writes go
			// through the supplied Fadsi2 object. AD references are always enabled here, so DN
			// combos never resolve through Office365.
			m_type		= Type;
			m_object	= Object;
			m_ObjPath	= ObjectPath;
			m_localfile	= null;
			m_collection= new CollectionList();
			m_use_ad	= true;
		}
		
		public bool GetADReferenceUsage()
		{
			return m_use_ad;
		}



        public void SetSpecificAdsCredentials(string Username , string Password , System.Collections.Specialized.StringCollection DCList , UInt16 Port )
        {
            // Stores the values as given; the DC list is kept by reference. They take effect only
            // when InitializeDNComboBox creates its own Fadsi2 object, and only if Username is
            // non-empty, so call this before initializing DN comboboxes.
            m_ads_username  = Username;
            m_ads_password  = Password;
            m_ads_dc        = DCList;
            m_ads_port      = Port;                                              
        }

        /*
         * 
         *  Snapin Helper for Mailbox and System
         *   working on a configuration path and an optional Office365 connection
         */
        public CSGlobalSnapinHelper(CSSnapInType Type, string ObjectPath, ConfigurationPath Object, O365Connection Connection, bool Use_AD_References)
		{
			// File-backed mode: m_object is cleared, so reads and writes go to the configuration
			// file until SetInterfaces supplies a directory object. Passing false for
			// Use_AD_References together with a connection makes DN combos resolve display names
			// through Office365.
			m_type		= Type;
			m_object	= null;
			m_ObjPath	= ObjectPath;
			m_localfile	= Object;
			m_o365		= Connection;
			m_collection= new CollectionList();
			m_use_ad	= Use_AD_References;
		}


        // Legacy: Returns Default font
        public string GetDefaultFont()
		{
			return DEFAULT_FONT;
		}

        // Returns a localized resource string
        public string GetResourceString(string str)
		{
			// The satellite-assembly resources are searched first and the project's default
			// resources second; "<?>" is returned when neither has the name.
			ResourceManager rsm1 = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			ResourceManager rsm2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			
			try
			{
				// ResourceManager.GetString returns null rather than throwing for an unknown name,
				// so a missing entry in the first set falls through to the second set.
				return rsm1.GetString(str) ?? rsm2.GetString(str) ?? "<?>";
			}
			catch
			{
				// ResourceManager.GetString throws when the first resource set cannot be loaded at
				// all. In that case the second set is tried directly, and "<?>" is returned only
				// if that also throws.
				try
				{
					return rsm2.GetString(str);
				}
				catch
				{
				}
			}

			return "<?>";
		}

        // Legacy: Returns true if we operate through an Office365 Connection
        public bool IsOffice365Connection()
		{
			return m_o365 != null;
		}

        //Return the Interface to Office365 (if used)
        public O365Connection GetOffice365Interface()
		{
			return m_o365;
		}

        // Legacy: Set the ADSI object to work with
        public void SetInterfaces(Fadsi2 Object)
		{
			// Setting a directory object here after the file-based constructor switches every
			// later read, check and save over to the directory, because m_object is always tested
			// first.
			m_object = Object;
		}

        // Legacy: Manage popup-tooltips
        public void SetTipInfos(string Individual)
		{
			m_individual = Individual;
		}

        // Legacy: Manage popup-tooltips
        public void SetTipInfosResNames(string Individual)
		{
			// Same as SetTipInfos, but the argument is a resource name, so an unknown name yields
			// the "<?>" text as the tooltip headline.
			m_individual = GetResourceString(Individual);
		}

        // Legacy: Returns the user attribute type
        public string GetUserAttrType()
		{
			return m_userAttrType;
		}

        // Legacy: Returns the user attribute
        public string GetUserAttribute()
		{
			return m_userAttr;
		}

        // Legacy: Read a certain raw attribute
        public string GetADSValue(string DN , string Attribute )
        {
            // Opens the given DN on the shared directory object, reads one attribute and closes it
            // again. A failed open or any exception, including a null m_object, returns an empty
            // string rather than propagating.
            try
            {
                if (m_object.OpenObject(DN))
                {
                    string retAttr = m_object.GetAttribute(Attribute);
                    m_object.CloseObject();
                    return retAttr;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }        
        }

        // Legacy: Checks if we can write an Attribute
        public bool CheckReadOnly()
		{
			// Probes write access by writing the current "extensionName" value back unchanged. If
			// the value is empty, a placeholder is written and then cleared. A false return from
			// the first write is logged with the object's last error and ends the check with
			// false.
			if(m_object != null)
			{
				string str = m_object.GetAttributeRefreshed("extensionName");
							
				// Set System Attribute
				if(str.Length > 0)
				{
					if(m_object.SetAttribute("extensionName", str) == false)
					{
						Log("Attribute could not been set with '" + str + "' (" + m_object.GetLastError().ToString() + ").");
						return false;
					}
				}
				else
				{
					// Set system attribute
					if(m_object.SetAttribute("extensionName", "_-_-") == false)
					{
						Log("Attribute could not been set with '_-_-' (" + m_object.GetLastError().ToString() + ").");
						return false;
					}
					// The result of this clearing write is not checked, so only the placeholder
					// write decides the outcome.
					m_object.SetAttribute("extensionName", "");
				}
				return true;
			}
			else if(m_localfile != null)
			{
				// For the file backend, the node type stored in the system chapter must match the
				// helper type. Writing the same Type value back serves as the write-access test.
				if(m_type == CSSnapInType.Basenode)
				{
					// Check node type
					m_localfile.OpenSystemChapter();
					string strType = m_localfile.GetAttribute("Type");
					if(strType == "")
					{
						Log("Type Attribute is corrupt!");
						return false;
					}
					else if(strType != "Basenode")
					{
						Log("Type '" + strType + "' is not supported!");
						return false;
					}

					if(m_localfile.SetAttribute("Type", "Basenode") == false)
					{
						Log("Configuration '" + m_ObjPath + "' file cannot be accessed!");
						return false;
					}
				}
				else
				{
					// Check node type
					string strType = m_localfile.GetAttribute("Type");
					// Non-basenode helpers require Type "Gatewaynode". An empty value is reported
					// as corrupt, and any other value as unsupported.
					if(strType == "")
					{
						Log("Type Attribute is corrupt!");
						return false;
					}
					else if(strType != "Gatewaynode")
					{
						Log("Type '" + strType + "' is not supported!");
						return false;
					}

					// Rewrites the unchanged type as the write probe; a false return means the
					// configuration file cannot be written.
					if(m_localfile.SetAttribute("Type", "Gatewaynode") == false)
					{
						Log("Configuration '" + m_ObjPath + "' file cannot be accessed!");
						return false;
					}
				}
				return true;
			}
			// Reached only when neither backend is set.
			return false;
		}

        // Legacy: Will decide if we want to read from AD or local file
        public bool CheckBaseNode()
		{
			// Opens the system object and derives m_globalAttr, m_userAttr and m_userAttrType from
			// it. It then opens the working object: the global DN for ITGlobal helpers, or
			// m_ObjPath otherwise. The last open is left in place; this method does not close it
			// on success.
			Log("Check Node Access.");
			if(m_object != null)
			{
				Log("Opening AD Base Node.");
				if(m_object.OpenPrirozaSystemObject() == true)
				{
					string strDN = "";
					string strType = "";
					string strUat = "";
					strType = m_object.GetPrirozaSystemAttribute("MSXSystemAttributeType");
					strUat =  m_object.GetPrirozaSystemAttribute("UserAttributeType");

					// The split must produce at least three non-empty parts, because param[2] is
					// taken unchecked. For "a##b##c" the global attribute becomes "c".
					string[] param = strType.Split(new string[]{"##"}, StringSplitOptions.RemoveEmptyEntries);
					m_globalAttr = param[2];
					// Drops the first three characters. An 8-character value keeps its last 5, and
					// a value shorter than 3 characters throws rather than returning.
					m_userAttr = strUat.Substring(3);
					m_userAttrType = strUat;
					m_object.SetPrirozaAttributeType(strType);
					strDN = m_object.GetPrirozaAttributeAddress();
					
					// ITGlobal helpers work on the address returned by GetPrirozaAttributeAddress
					// after the attribute type is set. Other types close the system object and
					// reopen their own object path instead.
					if(m_type == CSSnapInType.ITGlobal)
					{
						if(m_object.OpenObject(strDN) == false)
						{
							Log("Error in CheckBaseNode(): The global distinguished name cannot be opened (" + m_object.GetLastError().ToString() + ")!");
							Log("                     -->  " + m_object.GetLastErrorMessage());
							return false;
						}
					}
					else
					{
						m_object.CloseObject();
						if(m_object.OpenObject(m_ObjPath) == false)
						{
							Log("Error in CheckBaseNode(): The object distinguished name cannot be opened (" + m_object.GetLastError().ToString() + ")!");
							Log("                     -->  " + m_object.GetLastErrorMessage());
							return false;
						}
					}
					return true;
				}
				else
				{
					Log("Error in CheckBaseNode(): The base node cannot be opened (" + m_object.GetLastError().ToString() + ")!");
					return false;
				}
			}
			else if(m_localfile != null)
			{
				Log("Opening local file: " + m_localfile.Path);
				string strUat = "";
				// Only ITGlobal helpers read anything from the file. All other types return true
				// at once without touching the file or the user attribute fields.
				if(m_type == CSSnapInType.ITGlobal)
				{
					m_localfile.OpenSystemChapter();
					strUat = m_localfile.GetAttribute("UserAttributeType");
					// An empty or short "UserAttributeType" leaves the attribute empty and is
					// reported by the "local basenode cannot be read" branch below.
					m_userAttr = strUat.Length >= 3 ? strUat.Substring(3) : "";
					m_userAttrType = strUat;
				}
				else
				{
					return true;
				}
				
				// An empty or shorter-than-3 "UserAttributeType" leaves m_userAttr empty and fails
				// here. For example, "ab" fails while "abc" passes with an empty m_userAttr.
				if(strUat.Length < 3)
				{
					Log("Error in CheckBaseNode(): The local basenode cannot be read!");
					return false;
				}
				
				return true;
			}
			else
			{
				Log("Error in CheckBaseNode(): A basic interface is not defined!");
				return false;
			}
		}

        // Legacy: Will decide if we want to read from AD or local file
        public bool CheckBaseNode(BasenodeType BaseNodeType)
        {
            // Same procedure as the parameterless overload, except for how the system object is
            // opened. RootNode opens the global system object, and any other value opens the
            // domain system object for m_ObjPath.
            Log("Check Node Access.");
            if (m_object != null)
            {
                if (BaseNodeType == BasenodeType.RootNode)
                {
                    if (m_object.OpenPrirozaSystemGlobalObject() == true)
                    {
                        string strDN = "";
                        string strType = "";
                        string strUat = "";
                        strType = m_object.GetPrirozaSystemAttribute("MSXSystemAttributeType");
                        strUat = m_object.GetPrirozaSystemAttribute("UserAttributeType");

                        string[] param = strType.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                        m_globalAttr = param[2];
                        m_userAttr = strUat.Substring(3);
                        m_userAttrType = strUat;
                        m_object.SetPrirozaAttributeType(strType);
                        strDN = m_object.GetPrirozaAttributeAddress();

                        if (m_type == CSSnapInType.ITGlobal)
                        {
                            if (m_object.OpenObject(strDN) == false)
                            {
                                Log("Error in CheckBaseNode(): The global distinguished name cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                                Log("                     -->  " + m_object.GetLastErrorMessage());
                                return false;
                            }
                        }
                        else
                        {
                            m_object.CloseObject();
                            if (m_object.OpenObject(m_ObjPath) == false)
                            {
                                Log("Error in CheckBaseNode(): The object distinguished name cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                                Log("                     -->  " + m_object.GetLastErrorMessage());
                                return false;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        Log("Error in CheckBaseNode(): The base node cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                        return false;
                    }
                }
                else
                {
                    // Domain-level nodes open their system object relative to m_ObjPath. The
                    // attribute parsing that follows matches the root branch exactly, so the same
                    // three-part and length preconditions apply.
                    if (m_object.OpenPrirozaDomainSystemObject(m_ObjPath) == true)
                    {
                        string strDN = "";
                        string strType = "";
                        string strUat = "";
                        strType = m_object.GetPrirozaSystemAttribute("MSXSystemAttributeType");
                        strUat = m_object.GetPrirozaSystemAttribute("UserAttributeType");

                        string[] param = strType.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                        m_globalAttr = param[2];
                        m_userAttr = strUat.Substring(3);
                        m_userAttrType = strUat;
                        m_object.SetPrirozaAttributeType(strType);
                        strDN = m_object.GetPrirozaAttributeAddress();

                        if (m_type == CSSnapInType.ITGlobal)
                        {
                            if (m_object.OpenObject(strDN) == false)
                            {
                                Log("Error in CheckBaseNode(): The global distinguished name cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                                Log("                     -->  " + m_object.GetLastErrorMessage());
                                return false;
                            }
                        }
                        else
                        {
                            m_object.CloseObject();
                            if (m_object.OpenObject(m_ObjPath) == false)
                            {
                                Log("Error in CheckBaseNode(): The object distinguished name cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                                Log("                     -->  " + m_object.GetLastErrorMessage());
                                return false;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        Log("Error in CheckBaseNode(): The base node cannot be opened (" + m_object.GetLastError().ToString() + ")!");
                        return false;
                    }
                }
            }
            else if (m_localfile != null)
            {
                string strUat = "";
                // The file branch matches the parameterless overload, apart from the missing
                // "Opening local file" log entry.
                if (m_type == CSSnapInType.ITGlobal)
                {
                    m_localfile.OpenSystemChapter();
                    strUat = m_localfile.GetAttribute("UserAttributeType");
                    m_userAttr = strUat.Length >= 3 ? strUat.Substring(3) : "";
                    m_userAttrType = strUat;
                }
                else
                {
                    return true;
                }

                if (strUat.Length < 3)
                {
                    Log("Error in CheckBaseNode(): The local basenode cannot be read!");
                    return false;
                }

                return true;
            }
            else
            {
                Log("Error in CheckBaseNode(): A basic interface is not defined!");
                return false;
            }
        }		

        // Retrieve the Version Integer from the config
        public int GetObjectVersion()
        {
            // Reads the "VER" attribute from the directory object only. A missing directory
            // object, a non-numeric value or any other exception gives 0, for example "12" becomes
            // 12 and "abc" becomes 0.
            try
            {
                return Convert.ToInt32(GetAdsiObject().GetPrirozaAttribute("VER"));
            }
            catch
            {
                return 0;
            }
        }

        // Retrieve any attribute (of integer type)
        public int GetIntegerValue( string Attribute )
        {
            try
            {
                // Like GetObjectVersion but for any attribute name. It never consults the file
                // backend, so in file mode the result is always 0.
                return Convert.ToInt32(GetAdsiObject().GetPrirozaAttribute(Attribute));
            }
            catch
            {
                return 0;
            }
        }

        // Retrieve the Object
        public ConfigurationPath GetLocalFileObject()
        {
            return m_localfile;
        }



        // Legacy: Retrieve RAW content of an object (file, DN, etc)
        public string GetRawConfigurationValues()
		{	
			// The directory object takes priority. The file backend returns the "BasenodeData"
			// entry of its system chapter, and with no backend the result is an empty string.
			if(GetAdsiObject() != null)
			{
				return GetAdsiObject().GetAttribute("serviceBindingInformation");
			}
			else if(m_localfile != null)
			{
				m_localfile.OpenSystemChapter();
				return m_localfile.GetAttribute("BasenodeData");
			}
			else
			{
				return "";
			}
		}


		// Legacy: Initialize a combobox element that holds an object (DN)
		public void InitializeDNComboBox(SnapInCombobox control,string LabelResource , string AttrName)
		{
			InitializeDNComboBox(control, LabelResource, AttrName, false);
		}
		

        // Legacy: Initialize a combobox element that holds an object (DN)
        public void InitializeDNComboBox(SnapInCombobox control  , string LabelResource , string AttrName , bool GroupHint )
		{
			int iIndex = 0;
			int iTest = 0;
			string Label = "";
			if(LabelResource.Length > 0)
			{
				Label = GetResourceString(LabelResource);
			}
			
			// Preserve current value
			if(control.GetCount() > 0)
			{
				iIndex = control.GetCurSel();
				iTest = 1;
			}
						
			// One-time setup: image 0 is the empty bitmap and image 1 the "org" bitmap. At most
			// two entries are expected, the empty entry at index 0 and the stored value at index
			// 1.
			if(!control.IsAlreadyInitialized())
			{
				control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
				control.InitControl();
				control.ResetContent();
				control.CreateOwnImageList();
				control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
				control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
				control.EmptyIndex = 0;
				control.MaxEntries = 2;
				control.SetLabel(Label);
			}
		
			string strUserDN		= "~E";
			string strUser			= "";
			string strEmpty			= GetResourceString("ids_empty");
			string strPersonalTip	= "";
			string strTipMessage	= "";
			int Index				= 1;
			int Image				= 0;
			// Reads the stored DN through whichever backend is active, replacing the "~E" initial
			// value.
			strUserDN =				GetObjectPrirozaAttribute(AttrName);

			if(iTest == 0)
			{
				if(m_individual.Length > 0)
				{
					strPersonalTip = m_individual;
				}
				else
				{
					strPersonalTip = "";
				}

				control.AddSnapInBoxItem(strEmpty, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 0 , strPersonalTip, "");
				// The "~E" marker or an empty value selects the empty entry only; no second item
				// is added.
				if(strUserDN == "~E" || strUserDN.Length == 0)
				{
					control.SetCurSel(0);
				}
				else
				{
					strUser = strUserDN;

					// A value with no "dc=" (case-insensitive) and no "@" is treated as a
					// component name and shown as stored. For example, "server01" takes this path,
					// while "OU=Sales,DC=corp" or anything with "@" is resolved.
					if (strUserDN.ToLower().Contains("dc=") == false && strUserDN.Contains("@") == false)
					{
						strUser = strUserDN;
						strTipMessage = GetResourceString("ids_fmsrv_component");
					}
					else
					{
						// Directory lookup is used unless an Office365 connection exists and AD
						// references were disabled in the constructor.
						if(m_o365 == null || m_use_ad == true)
						{
							Fadsi2 userObj = null;
							// Without a directory backend, a new Fadsi2 object is created. It is
							// configured with the specific credentials only if
							// SetSpecificAdsCredentials supplied a non-empty username. Otherwise a
							// clone of the current object is used, so opening the user does not
							// disturb the object open on m_object.
							if(m_object == null)
							{
								userObj = new Fadsi2();
                                if (m_ads_username != "")
                                {
                                    userObj.SetCredentials(m_ads_username, m_ads_password);
                                    userObj.SetDomainControllers(m_ads_dc);
                                    userObj.SetPort(m_ads_port);
                                }
							}
							else
							{
								userObj = m_object.Clone();
							}
					

							string ObjectDN = "LDAP://" + strUserDN;
							if (userObj.OpenObject(ObjectDN) == true)
							{	
								strUser = userObj.GetAttribute("cn");
								userObj.CloseObject();
							}
							else
							{
								// Object not found!
								strUser			= strUserDN;
								// When the DN cannot be opened, the raw DN is shown with an error
								// tooltip and image index 1, and it remains the selected value.
								strTipMessage	= GetResourceString("ids_object_error");
								Image			= 1;
							}
						}
						else
						{
							// GroupHint chooses between group and mailbox lookup. Any failure,
							// including a missing DisplayName member, is swallowed and leaves the
							// raw DN as the display text.
							if(GroupHint == true)
							{
								try
								{
									PSObject retObj = m_o365.GetADSGroupInfo(strUserDN);
									strUser = retObj.Members["DisplayName"].Value.ToString();
								}
								catch
								{
								}
							}
							else
							{
								try
								{
									PSObject retObj = m_o365.GetMailboxInfo(strUserDN);
									strUser = retObj.Members["DisplayName"].Value.ToString();
								}
								catch
								{
								}
							}
						}
					}

					// Insert Item
					control.AddSnapInBoxItem(strUser, DEFAULT_FONT , 0 , Image, 0 , Color.Black, strUserDN, 0, 1 , strPersonalTip , strTipMessage);
					control.SetCurSel(1);
				}
			}
			else
			{
				// Refresh path: only the display text of item 1 is re-resolved, using a new Fadsi2
				// without credentials and without the Office365 route. "User Object" is the text
				// when the open fails; the item's stored value stays as it was.
				SnapInBoxItem item = control.GetItem(1);
				if(item != null)
				{
					Fadsi2 userObj = new Fadsi2();
					string UserName = "User Object";
					string ObjectDN = "LDAP://" + strUserDN;
					if (userObj.OpenObject(ObjectDN) == true)
					{
						UserName = userObj.GetAttribute("cn");
						userObj.CloseObject();
					}
					
					strUser = UserName;
					Index = 1;
			
					item.DisplayText = strUser;
					item.ToolTipHeadline = strPersonalTip;
					item.ImageIndex = Index;
					control.SetItem(item , 1);
				}

				// Restores the selection the user had before the refresh.
				control.SetCurSel(iIndex);
			}
		}


        // Initializes a path combobox
        public void InitializePathComboBox(SnapInCombobox control , string LabelResource , string InitValue)
        {
            // Shows a supplied path rather than a stored attribute. Index 0 is the empty entry and
            // index 1 the path.
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            if (!control.IsAlreadyInitialized())
            {
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.EmptyIndex = 0;
                control.MaxEntries = 2;
                control.SetLabel(Label);
            }

            string strPath = "";
            string strEmpty = GetResourceString("ids_empty");
            string strPersonalTip = "";

            if (InitValue.Length > 0)
            {
                strPath = InitValue;
            }
            // A lone "~" is treated as empty, like "~E" and the empty string. In those cases only
            // the empty entry is added and selected.
            if (strPath == "~")
            {
                strPath = "";
            }
            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            control.AddSnapInBoxItem(strEmpty, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 0, strPersonalTip, "");
            if (strPath == "~E" || strPath.Length == 0)
            {
                control.SetCurSel(0);
            }
            else
            {
                control.AddSnapInBoxItem(strPath, DEFAULT_FONT, 0, 0, 0, Color.Black, strPath, 0, 1, strPersonalTip, "");
                control.SetCurSel(1);
            }
        }

        /*
         *  Legacy: Initializes a combobox listing the files
         *   of a folder that match the given wildcards
         * */
        public void InitializeFileComboBox(SnapInCombobox control, string LabelResource, string AttrName, string UNCPath, string Wildcard)
		{
			InitializeFileComboBox(control, LabelResource, AttrName, UNCPath, Wildcard, "");
		}

        /*
         *  Legacy: Initializes a combobox listing the files
         *   of a folder that match the given wildcards
         * */
        public void InitializeFileComboBox(SnapInCombobox control, string LabelResource, string AttrName , string UNCPath , string Wildcard , string OptWildcard)
        {
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            // Image 0 is the empty bitmap, 1 the folder bitmap and 2 the file-error bitmap. Listed
            // files use image 1, and a stored value that is not among them uses image 2.
            if (!control.IsAlreadyInitialized())
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.folder);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.file_error);
                control.EmptyIndex = 0;
                control.SetLabel(Label);
            }

            string strFile = "~D";
            string strPersonalTip = "";
            string strEmpty = GetResourceString("ids_empty");
            strFile = GetObjectPrirozaAttribute(AttrName);

            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            control.AddSnapInBoxItem(strEmpty, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 0, strPersonalTip, "");
            try
            {
                // File names only (no folder) are added, first for Wildcard and then for
                // OptWildcard when it is non-empty. A file matching both patterns therefore
                // appears twice.
                string[] fileListSTD = Directory.GetFiles(UNCPath, Wildcard);
                foreach (string temp in fileListSTD)
                {
                    FileInfo myFileInfo = new FileInfo(temp);
                    control.AddSnapInBoxItem(myFileInfo.Name, DEFAULT_FONT, 0, 0, 0, Color.Black, myFileInfo.Name, 0, 1, strPersonalTip, "");
                }

                if (OptWildcard.Length > 0)
                {
                    string[] fileListOPT = Directory.GetFiles(UNCPath, OptWildcard);
                    foreach (string temp in fileListOPT)
                    {
                        FileInfo myFileInfo = new FileInfo(temp);
                        control.AddSnapInBoxItem(myFileInfo.Name, DEFAULT_FONT, 0, 0, 0, Color.Black, myFileInfo.Name, 0, 1, strPersonalTip, "");
                    }
                }

                if (strFile == "~E" || strFile.Length == 0)
                {
                    control.SetCurSel(0);
                }
                else
                {
                    // A stored name that was not found in the listing is appended in dark blue
                    // with the error image and selected. Otherwise the existing entry is selected,
                    // so the stored value is always visible.
                    if (control.FindString(0, strFile) == -1)
                    {
                        control.AddSnapInBoxItem(strFile, DEFAULT_FONT, 0, 0, 0, Color.DarkBlue, strFile, 0, 2, strPersonalTip, "");
                        control.SetCurSel(control.GetCount() - 1);
                    }
                    else
                    {
                        control.SetCurSel(control.FindString(0, strFile));
                    }
                }
            }
            catch
            {
                // Any failure, such as a missing or unreadable folder, selects the empty entry and
                // disables the control. The stored value is not shown in that case.
                control.SetCurSel(0);
                control.Enabled = false;
            }
        }

        // Initializes the VAS combobox with all supported languages
        public void InitializeVASComboBox(SnapInCombobox control, string LabelResource, string AttrName)
        {
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            if (!control.IsAlreadyInitialized())
            {
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.EmptyIndex = 0;
                // Entries sit at fixed positions: 0 empty, 1 "de", 2 "en", and 3 for any other
                // stored code. Up to four entries are therefore allowed.
                control.MaxEntries = 4;
                control.SetLabel(Label);
            }

            string strFile = "~E";
            string strPersonalTip = "";
            string strEmpty = GetResourceString("ids_empty");
            strFile = GetObjectPrirozaAttribute(AttrName);

            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            control.AddSnapInBoxItem(strEmpty, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 0, strPersonalTip, "");
            control.AddSnapInBoxItem(GetResourceString("ids_vas_de"), DEFAULT_FONT, 0, 0, 0, Color.Black, "de", 0, 1, strPersonalTip, "");
            control.AddSnapInBoxItem(GetResourceString("ids_vas_en"), DEFAULT_FONT, 0, 0, 0, Color.Black, "en", 0, 1, strPersonalTip, "");

            if (strFile == "~E" || strFile.Length == 0)
            {
                control.SetCurSel(0);
            }
            else if (strFile == "de")
            {
                control.SetCurSel(1);
            }
            else if (strFile == "en")
            {
                control.SetCurSel(2);
            }
            else
            {
                // An unknown code such as "fr" is kept as a fourth entry holding its raw text, so
                // saving does not lose it.
                control.AddSnapInBoxItem(strFile, DEFAULT_FONT, 0, 0, 0, Color.Black, strFile, 0, 1, strPersonalTip, "");
                control.SetCurSel(3);
            }
        }

        // Initializes the PFS dropdown
        public void InitializePFSComboBox(System.Windows.Forms.CheckBox control0 , SnapInCombobox control, string LabelResource, string AttrName)
        {
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            if (!control.IsAlreadyInitialized())
            {
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.EmptyIndex = 0;
                control.MaxEntries = 2;
                control.SetLabel(Label);
            }

            string strEmpty = GetResourceString("ids_empty");
            string strValue = GetObjectPrirozaAttribute(AttrName);
            string strPersonalTip = "";

            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            control.AddSnapInBoxItem(strEmpty, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 0, strPersonalTip, "");

            // The checkbox is unchecked only for "0" or "~E"; "1" or any custom value checks it.
            if (strValue == "0" || strValue == "~E")
            {
                control0.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
            else
            {
                control0.CheckState = System.Windows.Forms.CheckState.Checked;
            }

            // "0", "1", "~E" and empty leave the combobox on the empty entry. Any other value, for
            // example "abc", is added at index 1, selected, and checks the box.
            if (strValue == "0" || strValue == "1" || strValue == "~E" || strValue.Length == 0)
            {
                control.SetCurSel(0);
            }
            else
            {
                control.AddSnapInBoxItem(strValue, DEFAULT_FONT, 0, 0, 0, Color.Black, strValue, 0, 1, strPersonalTip, "");
                control.SetCurSel(1);
            }
        }

        //Initializes a combobox with its existing attribute
        public void InitializeComboBox(SnapInCombobox control, string LabelResource, string AttrName)
        {
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            if (!control.IsAlreadyInitialized())
            {
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.EmptyIndex = 0;
                control.MaxEntries = 2;
                control.SetLabel(Label);
            }

            string strEmpty = GetResourceString("ids_empty");
            string strValue = GetObjectPrirozaAttribute(AttrName);
            string strPersonalTip = "";

            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            control.AddSnapInBoxItem(strEmpty, DEFAULT_FONT, 0, 0, 0, Color.Black, "~E", 0, 0, strPersonalTip, "");
            // The stored value becomes item 1 with its own text as the value, so GetComboBoxValue
            // returns it unchanged when it stays selected.
            if (strValue == "~E" || strValue.Length == 0)
            {
                control.SetCurSel(0);
            }
            else
            {
                control.AddSnapInBoxItem(strValue, DEFAULT_FONT, 0, 0, 0, Color.Black, strValue, 0, 1, strPersonalTip, "");
                control.SetCurSel(1);
            }
        }


        // Legacy: Reads an attribute from the ADSI object or the local file
        public string GetObjectPrirozaAttribute(string Attribute)
        {
            // Shared reader for all the initializers: directory object first, then file, and an
            // empty string when neither backend is set.
            if (m_object != null)
            {
                return m_object.GetPrirozaAttribute(Attribute);
            }
            else if (m_localfile != null)
            {
                return m_localfile.GetPrirozaAttribute(Attribute);
            }
            return "";
        }

        // Legacy: Initializes a combobox with a list of resource strings
        public void InitializeComboBox(SnapInCombobox control, string LabelResource, string AttrName, string[] Stringlist)
        {
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            if (!control.IsAlreadyInitialized())
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.EmptyIndex = 0;
                control.SetLabel(Label);
            }

            string strValue = "~E";
            string strPersonalTip = "";
            strValue = GetObjectPrirozaAttribute(AttrName);
            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            int Index = 0;
            int i = 0;
            // One entry per resource name, in array order, so the entry's position is its stored
            // numeric value. No separate empty entry is added.
            foreach (string str in Stringlist)
            {
                control.AddSnapInBoxItem(GetResourceString(Stringlist[Index]), DEFAULT_FONT, 0, 0, 0, Color.Black, "", Index, 1, strPersonalTip, "");
                Index++;
            }

            
            try
            {
                // A numeric value is used as the index to select: "2" selects the third entry. A
                // non-numeric value falls back to 0.
                i = Convert.ToInt32(strValue);
            }
            catch
            {
                i = 0;
            }
            
            // The letters "Y" and "N" map to indexes 0 and 1. On save, GetListComboBoxValue writes
            // the index, so these become "0" and "1".
            if(strValue == "Y")
                i=0;
            if (strValue == "N")
                i=1;


            // "~E" and empty select the first entry, which is the same result as a non-numeric
            // value.
            if (strValue == "~E" || strValue.Length == 0)
            {
                control.SetCurSel(0);
            }
            else
            {
                control.SetCurSel(i);
            }
        }


        // Legacy: Initializes a read-only combobox with its existing attribute
        public void InitializeReadOnlyComboBox(SnapInCombobox control, string LabelResource, string AttrName)
        {
            string Label = "";
            if (LabelResource.Length > 0)
            {
                Label = GetResourceString(LabelResource);
            }

            if (!control.IsAlreadyInitialized())
            {
                control.SetSnapInBoxMode(SnapInBoxMode.ComboBoxList);
                control.InitControl();
                control.ResetContent();
                control.CreateOwnImageList();
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.global_empty);
                control.AddBitmapToInternalImageList(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
                control.EmptyIndex = 0;
                control.SetLabel(Label);
            }

            string strValue = "~E";
            string strPersonalTip = "";
            strValue = GetObjectPrirozaAttribute(AttrName);

            if (m_individual.Length > 0)
            {
                strPersonalTip = m_individual;
            }
            else
            {
                strPersonalTip = "";
            }

            // The single entry shows the raw value in grey with an empty value text. Because it
            // sits at index 0, GetComboBoxValue always returns "~E" for this control.
            control.AddSnapInBoxItem(strValue, DEFAULT_FONT, 0, 0, 0, Color.FromArgb(80, 80, 80), "", 0, 1, strPersonalTip, "");
            control.SetCurSel(0);

            // Read-only is set after the entry is added and selected, so the displayed value
            // cannot be changed by the user.
            control.ReadOnly = true;
        }


        // Initialize Configuration periods
        public void InitializeUMC(RadioButton Monthly, ComboBox Monthly_Combo, DateTimePicker Monthly_Time, RadioButton Weekly, ComboBox Weekly_Combo, DateTimePicker Weekly_Time, RadioButton Dayly, DateTimePicker Dayly_Time, string Attribute)
        {
            // Schedules are stored as "M<day>:HH:MM", "W<day>:HH:MM" or "D:HH:MM", and a missing
            // value defaults to daily at midnight. For example, "W3:14:30" checks Weekly, selects
            // combo index 2 and sets 14:30, while the other two options are reset to 00:00 and
            // disabled.
            string strUMC = GetObjectPrirozaAttribute(Attribute);
            if (strUMC.Length == 0)
            {
                strUMC = "D:00:00";
            }

            DateTime a = new DateTime(2007, 01, 01, 0, 0, 0, 0);
            if (strUMC[0] == 'M')
            {
                Weekly.Checked = false;
                Weekly_Combo.SelectedIndex = 0;
                Weekly_Combo.Enabled = false;
                Weekly_Time.Value = a;
                Weekly_Time.Enabled = false;
                Dayly.Checked = false;
                Dayly_Time.Value = a;
                Dayly_Time.Enabled = false;

                int day = StripIntegerUMCValue(strUMC);
                DateTime date = StripTimeUMCValue(strUMC);
                Monthly.Checked = true;
                // The stored day is 1-based and the combo index 0-based, so "M15:08:45" selects
                // index 14. A day that does not parse gives 0, and SelectedIndex -1 leaves the
                // combo with no selection.
                Monthly_Combo.SelectedIndex = day - 1;
                Monthly_Combo.Enabled = true;
                Monthly_Time.Value = date;
                Monthly_Time.Enabled = true;
            }
            else if (strUMC[0] == 'W')
            {
                Monthly.Checked = false;
                Monthly_Combo.SelectedIndex = 0;
                Monthly_Combo.Enabled = false;
                Monthly_Time.Value = a;
                Monthly_Time.Enabled = false;
                Dayly.Checked = false;
                Dayly_Time.Value = a;
                Dayly_Time.Enabled = false;

                int day = StripIntegerUMCValue(strUMC);
                DateTime date = StripTimeUMCValue(strUMC);
                Weekly.Checked = true;
                Weekly_Combo.SelectedIndex = day - 1;
                Weekly_Combo.Enabled = true;
                Weekly_Time.Value = date;
                Weekly_Time.Enabled = true;
            }
            else if (strUMC[0] == 'D')
            {
                Monthly.Checked = false;
                Monthly_Combo.SelectedIndex = 0;
                Monthly_Combo.Enabled = false;
                Monthly_Time.Value = a;
                Monthly_Time.Enabled = false;
                Weekly.Checked = false;
                Weekly_Combo.SelectedIndex = 0;
                Weekly_Combo.Enabled = false;
                Weekly_Time.Value = a;
                Weekly_Time.Enabled = false;

                // For "D:00:00" the day part "D" leaves an empty number, so the day parses to 0.
                // The daily branch ignores it and uses only the time.
                int day = StripIntegerUMCValue(strUMC);
                DateTime date = StripTimeUMCValue(strUMC);

                Dayly.Checked = true;
                Dayly_Time.Value = date;
                Dayly_Time.Enabled = true;
            }
            else
            {
                // A first letter other than M, W or D, including "~E", falls back to monthly with
                // index 0 and midnight.
                Monthly.Checked = true;
                Monthly_Combo.SelectedIndex = 0;
                Monthly_Combo.Enabled = true;
                Monthly_Time.Value = a;
                Monthly_Time.Enabled = true;
                Weekly.Checked = false;
                Weekly_Combo.SelectedIndex = 0;
                Weekly_Combo.Enabled = false;
                Weekly_Time.Value = a;
                Weekly_Time.Enabled = false;
                Dayly.Checked = false;
                Dayly_Time.Value = a;
                Dayly_Time.Enabled = false;
            }
            return;
        }

        // Remove first letter before parsing a periodical expression
        private int StripIntegerUMCValue( string Value)
        {
            // Returns the number after the leading letter of the first ":"-separated part.
            // "M15:08:45" gives 15, while "D:00:00" or non-numeric text gives 0 through the caught
            // conversion failure.
            string strTemp = Value;
            if (strTemp.Length == 0 || strTemp == "~E")
            {
                strTemp = "M1:00:00";
            }
            string[] timeList = strTemp.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            int d;
            if (timeList.Length > 0)
            {
                try
                {
                    d = Convert.ToInt32(timeList[0].Substring(1));
                }
                catch
                {
                    d = 0;
                }
            }
            else
            {
                return 0;
            }
            return d;
        }

        // Remove first letter before parsing a periodical expression (and return a DateTime)
        private DateTime StripTimeUMCValue( string Value)
        {
            string strTemp = Value;
            if (strTemp.Length == 0 || strTemp == "~E")
            {
                strTemp = "M1:00:00";
            }
            string[] timeList = strTemp.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            // Builds the time from the second and third parts on a fixed date. Missing parts,
            // non-numeric parts or out-of-range values such as hour 25 all throw inside the try
            // and fall back to midnight. For example, "W2:09:05" gives 09:05.
            DateTime TheTime = new DateTime(2007, 01, 01, 0, 0, 0, 0);
            if (timeList.Length > 0)
            {
                try
                {
                    int hour = Convert.ToInt32(timeList[1]);
                    int min = Convert.ToInt32(timeList[2]);
                    TheTime = new DateTime(2007, 01, 01, hour, min, 0, 0);
                }
                catch
                {
                    TheTime = new DateTime(2007, 01, 01, 0, 0, 0, 0);
                }
            }
            else
            {
                return TheTime;
            }
            return TheTime;
        }


        // Legacy: Initializes a time box (with ASAP) with its existing attribute
        public void InitializeTimeBox(DateTimePicker control, CheckBox asap , string AttrName)
        {
            string str = GetObjectPrirozaAttribute(AttrName);
            // Empty, "~E" or "--:--" means "as soon as possible": the ASAP box is checked and the
            // picker is disabled at 00:00.
            if (str.Length == 0 || str == "~E" || str == "--:--")
            {
                DateTime date = new DateTime(2000, 01, 01, 0, 0, 0, 0);
                control.Value = date;
                asap.CheckState = CheckState.Checked;
                control.Enabled = false;
            }
            else
            {
                int hour = 0;
                int min = 0;
                string[] list = str.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                int i = 0;
                // Only the first two ":"-separated parts are read, as hour and minute, and any
                // further parts are ignored. These conversions are not inside a try, so
                // non-numeric text throws to the caller.
                foreach (string t in list)
                {
                    switch (i)
                    {
                        case 0: hour = Convert.ToInt32(t); break;
                        case 1: min = Convert.ToInt32(t); break;
                    }
                    i++;
                }
                // Out-of-range parts are reset to 0, for example "25:70" shows 00:00. The ASAP box
                // and the picker's enabled state are left as they were.
                if (hour > 23 || hour < 0)
                {
                    hour = 0;
                }
                if (min > 59 || min < 0)
                {
                    min = 0;
                }
                DateTime Housedate = new DateTime(2000, 01, 01, hour, min, 0, 0);
                control.Value = Housedate;
                return;
            }
        }

        // Legacy: Initializes a checkbox with its existing attribute
        public void InitializeCheckbox(CheckBox control, string AttrName)
        {
            string strValue = "~E";
            strValue = GetObjectPrirozaAttribute(AttrName);
            // Empty, "~E" and "0" uncheck the box, and every other value checks it.
            // GetCheckBoxValue writes back "1" or "0", so a stored "Y" becomes "1" on save.
            if (strValue.Length == 0 || strValue == "~E" || strValue == "0")
            {
                control.CheckState = CheckState.Unchecked;
            }
            else
            {
                control.CheckState = CheckState.Checked;
            }
        }


        // Legacy: Retrieve value from Control
        public string GetDNComboBoxValue(SnapInCombobox control)
		{
			// Index 0 is the empty entry, so it maps back to "~E", as does a selection whose item
			// cannot be fetched.
			if(control.GetCurSel() == 0)
				return "~E";

			SnapInBoxItem item = control.GetItem(control.GetCurSel());
			if(item != null)
			{
				string tempStr = "";
				if(item.TextValue.Contains("LDAP://"))
				{
					tempStr = item.TextValue.Substring(7);
				}
				else
				{
					tempStr = item.TextValue;
				}
				return tempStr;
			}
			return "~E";
		}

        // Legacy: Retrieve value from Control
        public string GetFileComboBoxValue(SnapInCombobox control)
		{
			// Returns the bare file name stored by InitializeFileComboBox, or "~E" for the empty
			// entry.
			if(control.GetCurSel() == 0)
				return "~E";

			SnapInBoxItem item = control.GetItem(control.GetCurSel());
			if(item != null)
			{
                return item.TextValue;
            }
            return "~E";
        }

        // Legacy: Retrieve value from Control
        public string GetListComboBoxValue(SnapInCombobox control)
        {
            // Returns the selected position as text, for the resource-list combobox. No selection
            // (-1) is stored as "0", the same as the first entry.
            if (control.GetCurSel() == -1)
                return "0";

            return control.GetCurSel().ToString();
        }

        // Legacy: Retrieve value from Control
        public string GetComboBoxValue(SnapInCombobox control)
        {
            // Returns the selected item's value text. Index 0 gives "~E", which also covers the
            // read-only combobox, whose only entry sits there.
            if (control.GetCurSel() == 0)
                return "~E";

            SnapInBoxItem item = control.GetItem(control.GetCurSel());
            if (item != null)
            {
                return item.TextValue;
            }
            return "~E";
        }



        // Legacy: Retrieve value from Control
        public string GetCheckBoxValue(CheckBox control)
        {
            if (control.CheckState == CheckState.Checked)
            {
                return "1";
            }
            return "0";
        }

        // Legacy: Retrieve value from Control
        public string GetTimeValue(DateTimePicker control, CheckBox asap)
        {
            // The checked ASAP box is written as "--:--", which InitializeTimeBox reads back as
            // ASAP. Otherwise the time is formatted with two digits each, so 7:05 becomes "07:05".
            if (asap.CheckState == CheckState.Checked)
            {
                return "--:--";
            }
            DateTime date = control.Value;
            return string.Format("{0:D2}:{1:D2}", date.Hour, date.Minute);
        }

        // Legacy: Retrieve UMC activity value
        public string GetUMCValue(RadioButton Monthly, ComboBox Monthly_Combo, DateTimePicker Monthly_Time, RadioButton Weekly, ComboBox Weekly_Combo, DateTimePicker Weekly_Time, RadioButton Dayly, DateTimePicker Dayly_Time)
        {
            // The inverse of InitializeUMC. Combo index 2 with 09:05 under Weekly gives
            // "W3:09:05", and if neither Monthly nor Weekly is checked the daily form "D:HH:MM" is
            // produced.
            if (Monthly.Checked == true)
            {
                int day = Monthly_Combo.SelectedIndex;
                DateTime date = Monthly_Time.Value;
                return string.Format("M{0}:{1:D2}:{2:D2}", day + 1, date.Hour, date.Minute);
            }
            else if (Weekly.Checked == true)
            {
                int day = Weekly_Combo.SelectedIndex;
                DateTime date = Weekly_Time.Value;
                return string.Format("W{0}:{1:D2}:{2:D2}", day + 1, date.Hour, date.Minute);
            }
            else
            {
                DateTime date1 = Dayly_Time.Value;
                return string.Format("D:{0:D2}:{1:D2}", date1.Hour, date1.Minute);
            }
        }


        // Legacy: Returns the helper type
        private CSSnapInType GetHelperType()
		{
			return m_type;
		}

        // Legacy: Save into Collector
        public void AddValueToCollect(string Attribute , string Value)
		{
			// Pairs are queued in call order; nothing is written until SaveCollection runs.
			if(m_collection == null)
				m_collection = new CollectionList();

			m_collection.AddItemToList(Attribute , Value);
		}

        // Legacy: Delete the save list
        public void DeleteCollection()
		{
			// Releases the queued pairs but keeps the list object itself, so AddValueToCollect can
			// queue new ones afterward.
			if(m_collection != null)
			{
				m_collection.Release();
			}
		}

        // Legacy: Commit changes into settings
        public void SaveCollection()
		{
			// Writes every queued pair to the active backend and logs each successful write;
			// failed writes are skipped without a log line. The list is not emptied afterward, so
			// DeleteCollection has to be called before queuing a fresh batch.
			if(m_collection == null)
				return;
			
			if(m_collection.GetCount() > 0)
			{
				if(m_object != null)
				{
					string objDN = "";
					string objCN = GetAdsiObject().GetAttribute("cn");
					Log("SaveCollection(): ADSI Object '" + objCN + "'.");

					// Each pair is written individually, so an early failure does not stop the
					// remaining pairs. The "~D" and "~E" markers are only annotated for the log;
					// the raw marker is what gets stored.
					for(int i = 0; i < m_collection.GetCount(); i++)
					{
						if(GetAdsiObject().SetPrirozaAttribute(m_collection.GetAttribute(i) , m_collection.GetValue(i)) == true)
						{
							string _value = m_collection.GetValue(i);
							if(_value == "~D")
								_value = "~D [Default Value]";
							else if(_value == "~E")
								_value = "~E [Empty]";

							Log(string.Format("SaveCollection(): Saved '{0}' --> '{1}'" , m_collection.GetAttribute(i) , _value )); 
						}
					}

					// Log output
					if(m_globalAttr.Length > 0)
					{
						// Reads back the attribute named by m_globalAttr, which CheckBaseNode
						// sets, and dumps its "##"-separated parts to the log.
						objDN = GetAdsiObject().GetAttribute(m_globalAttr);
						if(objDN.Length == 0)
							objDN = "<empty>";

						DumpReadableValue(objDN);
					}
					else
					{
						Log("Error in SaveCollection(): The Gobal Attribute cannot be retrieved!!");
					}
				}
				else if(m_localfile != null)
				{
					// Log output
					Log("SaveCollection(): Configuration File '" + m_ObjPath + "'.");
					// The file backend batches writes: the cache is reset, every pair is cached,
					// and FlushCache commits them together. The whole raw file data is then
					// dumped.
					m_localfile.ResetCache();
					for(int i = 0; i < m_collection.GetCount(); i++)
					{
						if(m_localfile.CachePrirozaAttribute(m_collection.GetAttribute(i) , m_collection.GetValue(i)) == true)
						{
							string _value = m_collection.GetValue(i);
							if(_value == "~D")
								_value = "~D [Default Value]";
							else if(_value == "~E")
								_value = "~E [Empty]";

							Log(string.Format("SaveCollection(): Saved '{0}' --> '{1}'" , m_collection.GetAttribute(i) , _value )); 
						}
					}
					m_localfile.FlushCache();

					string objDN = m_localfile.GetRawData();
					if(objDN.Length == 0)
						objDN = "<empty>";

					DumpReadableValue(objDN);
				}
			}
			else
			{
				Log("Error in SaveCollection(): The collection list is empty!");
			}
		}

        // Retrieve ADSI Interface Pointer
        public Fadsi2 GetAdsiObject()
		{
			return m_object;
		}


		// Log into file for Debug purposes
		public void Log(string LogString)
		{
			// Writes only when the registry value "mmcdebug" under the HKLM software key read here
			// is greater than zero. A missing key or value, or a non-integer value, throws inside
			// the outer try, so the entry is dropped silently.
			try
			{
				RegistryKey Key = Registry.LocalMachine.OpenSubKey("Software\\Priroza");
				int iDebug = (int)Key.GetValue("mmcdebug");
		
				DateTime date = DateTime.Now.ToLocalTime();
				// Each line is prefixed with a day.month.year hour:minute stamp.
				LogString = string.Format("{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}: ", date.Day, date.Month, date.Year, date.Hour, date.Minute, date.Second) + LogString;
				if(iDebug > 0)
				{
					string logFile = @"c:\jalribex.log";
					try
					{ 
						// Each call opens the log file for appending, writes one line and closes
						// it. Any file error is swallowed so that logging never interrupts the
						// caller.
						StreamWriter sw = File.AppendText(logFile);
						sw.WriteLine(LogString);
						sw.Flush();
						sw.Close();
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
		/// Logs a "##"-separated value one part per line between begin and end markers. Null or
		/// shorter-than-2 values are skipped, so "a##b##c" yields three lines while "&lt;empty&gt;"
		/// yields one.
		/// </summary>
		private void DumpReadableValue(string Value)
		{
			if(Value == null)
				return;

			if(Value.Length < 2)
				return;

			string[] list = Value.Split(new string[]{"##"} , StringSplitOptions.RemoveEmptyEntries);
			Log(@"---- ObjectDump Begin -------------------------------------------------");
			foreach(string mystr in list)
			{
				Log("---> " + mystr);
			} 
			Log(@"---- ObjectDump End   -------------------------------------------------");
		}

    }
}
