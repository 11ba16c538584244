using System;
using System.Collections.Specialized;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

public class Fadsi2
{
    /// <summary>
    /// The currently open object, through which every attribute method reads and writes. It is null
    /// before the first open and after CloseObject; most methods that touch it while null end in
    /// their generic catch and record -1.
    /// </summary>
    private System.DirectoryServices.DirectoryEntry m_entry;
    /// <summary>
    /// Last error text and code. ResetLastError clears both at the start of most attribute calls,
    /// but OpenObject and OpenObjectViaGC do not clear them, so a successful open leaves any
    /// earlier error in place.
    /// </summary>
    private string m_ErrorMessage;
    /// <summary>
    /// Name of the attribute that holds the "##"-separated settings chain; set only by
    /// SetPrirozaAttributeType.
    /// </summary>
    private string m_AttributeName;
    /// <summary>
    /// DN of a separate object holding the settings chain, "" when the chain lives on the open
    /// entry. It stays null until SetPrirozaAttributeType assigns it.
    /// </summary>
    private string m_AttributeAddress;
    /// <summary>
    /// Signing is off by default; when set, each bind in this class ORs AuthenticationTypes.Signing
    /// into the entry's authentication type.
    /// </summary>
    private bool m_signed;
    /// <summary>
    /// Port 0 means no port is written into the LDAP prefix, so the default port of the bind is
    /// used.
    /// </summary>
    private ushort m_Port;
    private int m_iError;
    /// <summary>
    /// Set true by the OpenPriroza... methods before they try to open, and cleared only by
    /// CloseObject. Together with a non-empty m_AttributeAddress, it makes the settings methods
    /// bind to that address instead of using m_entry.
    /// </summary>
    private bool m_systemobject_open;
    private string m_Password = "";
    /// <summary>
    /// An empty username means every bind goes out without explicit credentials; each bind tests
    /// this field against "" before copying username and password into the entry.
    /// </summary>
    private string m_Username = "";
    /// <summary>
    /// Sealing is on by default, so each bind ORs AuthenticationTypes.Sealing into its
    /// authentication type unless SetSecurity turns it off.
    /// </summary>
    private bool m_sealed = true;
    /// <summary>
    /// Only the first domain controller is used, as the server part of the LDAP prefix and as a
    /// fallback server for the GC prefix.
    /// </summary>
    private StringCollection m_dc = new StringCollection();
    /// <summary>
    /// Only the first entry is used in the GC prefix; GetGlobalCatalogServers(false) returns the
    /// whole list as-is when it is non-empty.
    /// </summary>
    private StringCollection m_gc = new StringCollection();

    private void ResetLastError()
    {
        m_iError = 0;
        m_ErrorMessage = "";
    }

    /// <summary>
    /// Copies credentials, domain controllers and port only when a username is set. Security flags
    /// and global catalog servers are not copied, so the clone starts with sealing on and signing
    /// off. Because SetDomainControllers(StringCollection) stores the reference, the clone shares
    /// this instance's controller collection.
    /// </summary>
    public Fadsi2 Clone()
    {
        Fadsi2 cFadsi = new Fadsi2();
        if (m_Username != "")
        {
            cFadsi.SetCredentials(m_Username, m_Password);
            if (m_dc.Count > 0)
                cFadsi.SetDomainControllers(m_dc);
            cFadsi.SetPort(m_Port);
        }
        return cFadsi;
    }

    /// <summary>
    /// An empty username leaves the earlier credentials unchanged, so this call cannot switch an
    /// instance back to binding without explicit credentials. A null Username throws
    /// NullReferenceException.
    /// </summary>
    public void SetCredentials(string Username, string Password)
    {
        if (Username.Length > 0)
        {
            m_Username = Username;
            m_Password = Password;
        }
    }

    public void SetSecurity(bool bSealed, bool bSigned)
    {
        m_sealed = bSealed;
        m_signed = bSigned;
    }

    /// <summary>
    /// Replaces the whole list with one server, which then becomes m_dc[0] for every prefix built
    /// afterwards.
    /// </summary>
    public void SetDomainControllers(string DomainController)
    {
        m_dc.Clear();
        m_dc.Add(DomainController);
    }

    /// <summary>
    /// Stores the caller's collection reference itself, so later changes the caller makes to it
    /// show up here, and instances built from this one share it.
    /// </summary>
    public void SetDomainControllers(StringCollection DomainController)
    {
        m_dc = DomainController;
    }

    public void SetPort(ushort Port)
    {
        m_Port = Port;
    }

    /// <summary>
    /// Reads the configuration naming context from rootDSE and then opens that container with
    /// OpenObject. A true result means both binds worked with the current credentials, server, port
    /// and security flags; otherwise the error fields hold what the last failing step recorded.
    /// </summary>
    public bool TestConnection()
    {
        string configurationContext = GetConfigurationContext();
        if (OpenObject(configurationContext))
            return true;
        else
            return false;
    }

    public void SetGlobalCatalogServers(string SingleServer)
    {
        m_gc.Clear();
        m_gc.Add(SingleServer);
    }

    /// <summary>
    /// Stores the caller's collection reference; a null collection makes GetGCPrefix throw on
    /// m_gc.Count.
    /// </summary>
    public void SetGlobalCatalogServers(StringCollection GCServers)
    {
        m_gc = GCServers;
    }

    public bool OpenObjectViaGC(string Path)
    {
        Path = Path.Replace("LDAP://", "");
        Path = Path.Replace("GC://", "");
        // Forward slashes inside a DN would otherwise be read as path separators by the ADSI path
        // parser, so each one is written as "\/".
        Path = Path.Replace(@"/", @"\/");
        Path = GetGCPrefix() + Path;
        // m_entry is replaced before the bind, so even when the bind fails the previously open
        // object is no longer reachable through this instance.
        m_entry = new System.DirectoryServices.DirectoryEntry();
        try
        {
            if (m_Username != "")
            {
                m_entry.Username = m_Username;
                m_entry.Password = m_Password;
            }
            if (m_sealed)
                m_entry.AuthenticationType = m_entry.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                m_entry.AuthenticationType = m_entry.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            m_entry.Path = Path;
            // DirectoryEntry binds lazily, so RefreshCache is what actually contacts the server; a
            // wrong path, bad credentials or an unreachable server surface here as exceptions.
            m_entry.RefreshCache();
            return true;
        }
        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            // For DirectoryServicesCOMException, ErrorCode carries the COM HRESULT of the failed
            // directory call.
            m_iError = e.ErrorCode;
            return false;
        }

        catch (Exception e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = -1;
            return false;
        }
    }

    public bool OpenObject(string Path)
    {
        Path = Path.Replace(GetLDAPPrefix(), "");
        Path = Path.Replace(GetGCPrefix(), "");
        Path = Path.Replace("LDAP://", "");
        Path = Path.Replace("GC://", "");
        // A path that already contains "\/" is taken as escaped and left alone, so a caller's
        // escaping is not doubled into "\\/".
        if (!Path.Contains(@"\/"))
            Path = Path.Replace(@"/", @"\/");
        Path = GetLDAPPrefix() + Path;
        m_entry = new System.DirectoryServices.DirectoryEntry();
        try
        {
            if (m_Username != "")
            {
                m_entry.Username = m_Username;
                m_entry.Password = m_Password;
            }
            if (m_sealed)
                m_entry.AuthenticationType = m_entry.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                m_entry.AuthenticationType = m_entry.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            m_entry.Path = Path;
            m_entry.RefreshCache();
            return true;
        }
        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return false;
        }

        catch
        {
            // This catch-all keeps no exception text, unlike OpenObjectViaGC, which copies the
            // message of any exception.
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }

    }

    /// <summary>
    /// Reloads only the named attribute. It returns 0 both for an absent attribute, with the error
    /// cleared, and for any failure. A value that is not a boxed int fails the cast and lands in
    /// the generic catch with -1, as does a multi-valued attribute whose Value is an array.
    /// </summary>
    public int GetIntegerAttribute(string Attribute)
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache(new string[] { Attribute });
            if (m_entry.Properties[Attribute].Value == null)
                return 0;
            return (int)m_entry.Properties[Attribute].Value;
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message;
            m_iError = e.ErrorCode;
            return 0;

        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return 0;
        }
    }

    /// <summary>
    /// Reloads only the named attribute and unboxes its value. An absent attribute unboxes null and
    /// ends in the generic catch with -1. Since false is returned for both a stored false and a
    /// failure, callers must check GetLastError to tell them apart.
    /// </summary>
    public bool GetBooleanAttribute(string Attribute)
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache(new string[] { Attribute });
            return (bool)m_entry.Properties[Attribute].Value;
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return false;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// Unlike GetAttribute, this reloads the attribute from the server first. It treats an absent
    /// value as an error, returning "" with code 0x4005 and a message, so callers can tell a
    /// missing attribute from a stored empty string.
    /// </summary>
    public string GetAttributeRefreshed(string Attribute)
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache(new string[] { Attribute });
            if (m_entry.Properties[Attribute].Value == null)
            {
                m_ErrorMessage = "The attribute value cannot be read.";
                m_iError = 0x4005;
                return "";
            }
            return m_entry.Properties[Attribute].Value.ToString();
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }
    }

    /// <summary>
    /// Reads from the property cache as last loaded, with no refresh. Values changed on the server
    /// since then, or attributes left out of that load, come back stale or as "" with no error
    /// recorded.
    /// </summary>
    public string GetAttribute(string Attribute)
    {
        try
        {
            ResetLastError();
            if (m_entry.Properties[Attribute].Value == null)
                return "";
            return m_entry.Properties[Attribute].Value.ToString();
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch (Exception ex)
        {
            m_ErrorMessage = ex.Message;
            m_iError = -1;
            return "";
        }
    }

    /// <summary>
    /// A domain counts as available when its controller list can be read and is non-empty; any
    /// exception raised while enumerating the controllers counts as unavailable.
    /// </summary>
    private bool IsDomainAvailable(Domain dom, int InternalDomainTimeoutSec)
    {
        if (dom != null)
        {
            try
            {
                if (dom.DomainControllers.Count > 0)
                    return true;
            }
            catch
            {}
        }
        return false;
    }

    public string[] GetDomains()
    {
        // The context is built in both cases but used only with explicit credentials; without
        // them, the forest of the current process is taken.
        DirectoryContext ctx = new DirectoryContext(DirectoryContextType.Forest, m_Username, m_Password);
        System.DirectoryServices.ActiveDirectory.Forest _forest = null;
        try
        {
            if (m_Username != "")
            {
                _forest = System.DirectoryServices.ActiveDirectory.Forest.GetForest(ctx);
            }
            else
            {
                _forest = System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest();
            }
            if (_forest != null)
            {
                System.DirectoryServices.ActiveDirectory.DomainCollection _domains = _forest.Domains;
                if (_domains != null && _domains.Count > 0)
                {
                    string[] sList = new string[_domains.Count];
                    int i = 0;
                    // Each domain fills exactly one slot, either in the try or in the catch, so
                    // the array sized from _domains.Count is always filled to the end.
                    foreach (Domain domain in _domains)
                    {
                        try
                        {
                            if (IsDomainAvailable(domain, 15))
                            {
                                System.DirectoryServices.DirectoryEntry d = domain.GetDirectoryEntry();
                                sList[i] = GetDistinguishedNameFromPath(d);
                                i++;
                            }
                            else
                            {
                                // The throw jumps to the catch below, which is also where a
                                // failing GetDirectoryEntry ends up, so both cases fall back to
                                // the domain's DNS name.
                                throw new Exception("Domain is not available.");
                            }
                        }
                        catch
                        {
                            sList[i] = domain.Name;
                            i++;
                        }
                    }
                    return sList;
                }
            }
        }
        catch (Exception ex)
        {
            m_ErrorMessage = ex.Message;
            // The inner exception's HResult is preferred when present, since the forest and domain
            // lookups can wrap the underlying directory error.
            m_iError = ex.InnerException != null ? ex.InnerException.HResult : ex.HResult;
        }
        return null;
    }

    public string[] GetGlobalCatalogServers()
    {
        return GetGlobalCatalogServers(false); // Returns normal catalog servers and not DNs
    }

    /// <summary>
    /// With DN false and a configured server list, that list is returned without contacting the
    /// server. In every other case the directory is queried, and the names or DNs of global catalog
    /// servers are returned, or null on failure or when none is found.
    /// </summary>
    public string[] GetGlobalCatalogServers(bool DN)
    {
        // A configured list is never used when DN is true, because it holds host names and not
        // distinguished names.
        if (m_gc != null && m_gc.Count > 0 && !DN)
        {
            string[] gcServers = new string[m_gc.Count];
            int i = 0;
            foreach (string gcServer in m_gc)
            {
                gcServers[i] = gcServer;
                i++;
            }
            return gcServers;
        }
        else
        {
            try
            {
                string[] List = null;
                // With credentials, the code enumerates the controllers of the domain that m_dc[0]
                // belongs to and keeps those that are global catalogs. An empty m_dc makes the
                // indexer throw, and the catch below returns null.
                if (m_Username != "")
                {
                    // Use manual credentials to determine forest GCs
                    DirectoryContext ctx = new DirectoryContext(DirectoryContextType.DirectoryServer, m_dc[0], m_Username, m_Password);
                    Domain dom = Domain.GetDomain(ctx);
                    StringCollection sResultCollection = new StringCollection();
                    foreach (DomainController dc in dom.DomainControllers)
                    {
                        if (DN)
                        {
                            if (dc.IsGlobalCatalog())
                                sResultCollection.Add((string)dc.GetDirectoryEntry().Properties["distinguishedName"].Value);
                        }
                        else
                        {
                            if (dc.IsGlobalCatalog())
                                sResultCollection.Add(dc.Name);
                        }
                    }
                    // List stays null when no controller of that domain is a global catalog, so
                    // callers get null rather than an empty array.
                    if (sResultCollection.Count > 0)
                    {
                        List = new string[sResultCollection.Count];
                        int l = 0;
                        foreach (string sResult in sResultCollection)
                        {
                            List[l] = sResult;
                            l++;
                        }
                    }
                }
                else
                {
                    // Use the default reading of user to to determine forest GCs
                    GlobalCatalogCollection gcollection = GlobalCatalog.FindAll(new DirectoryContext(DirectoryContextType.Forest));
                    // Without credentials, every global catalog of the current forest is listed,
                    // and each fills one slot of the array.
                    int i = 0;
                    List = new string[gcollection.Count];
                    foreach (GlobalCatalog gc in gcollection)
                    {
                        if (DN)
                            List[i] = (string)gc.GetDirectoryEntry().Properties["distinguishedName"].Value;
                        else
                            List[i] = gc.Name;
                        i++;
                    }
                }
                return List;
            }
            catch (Exception ex)
            {
                m_ErrorMessage = ex.Message;
                m_iError = -1;
                return null;
            }
        }
    }

    private string GetDistinguishedNameFromPath(DirectoryEntry domainEntry)
    {
        string domainPath = domainEntry.Path;
        string ldapPrefix = "";
        if (domainPath.Contains("LDAP://"))
            ldapPrefix = "LDAP://";
        else if (domainPath.Contains("GC://"))
            ldapPrefix = "GC://";
        domainPath = domainPath.Replace(ldapPrefix, "");
        if (domainPath.Contains("/DC="))
            domainPath = domainPath.Substring(domainPath.IndexOf("/DC=", 0) + 1);
        return domainPath;
    }

    public string[] GetDomainTrusts()
    {
        TrustRelationshipInformationCollection aTrust = Domain.GetComputerDomain().GetAllTrustRelationships();
        string[] sTrust = new string[aTrust.Count];
        int i = 0;
        foreach (TrustRelationshipInformation tri in aTrust)
        {
            try
            {
                i++;
            }
            catch
            {
                i++;
            }
        }
        return sTrust;
    }

    /// <summary>
    /// Reloads objectClass and returns its last value as read. For example, top, person,
    /// organizationalPerson, user gives "user". It returns "object" when the attribute is empty or
    /// on any error.
    /// </summary>
    public string GetObjectClass()
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache(new string[] { "objectClass" });
            if (m_entry.Properties["objectClass"].Count > 0)
            {
                string[] objectClasses_tmp = new string[m_entry.Properties["objectClass"].Count];
                int i = 0;
                foreach (object objectClass in m_entry.Properties["objectClass"])
                {
                    objectClasses_tmp[i] = objectClass.ToString();
                    i++;
                }
                return objectClasses_tmp[objectClasses_tmp.Length - 1];
            }
            return "object";
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "object";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "object";
        }
    }

    /// <summary>
    /// Reloads allowedChildClasses by name and returns all its values. An empty attribute or an
    /// error gives { "" }, which is the shape IsListEmpty treats as empty.
    /// </summary>
    public string[] GetAllowedChildClasses()
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache(new string[] { "allowedChildClasses" });
            if (m_entry.Properties["allowedChildClasses"].Count > 0)
            {
                string[] ChildClasses = new string[m_entry.Properties["allowedChildClasses"].Count];
                int i = 0;
                foreach (object ChildClass in m_entry.Properties["allowedChildClasses"])
                {
                    ChildClasses[i] = ChildClass.ToString();
                    i++;
                }
                return ChildClasses;
            }
            else
            {
                string[] ChildClasses = { "" };
                return ChildClasses;
            }
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            string[] ChildClasses = { "" };
            return ChildClasses;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            string[] ChildClasses = { "" };
            return ChildClasses;
        }
    }

    /// <summary>
    /// Reloads the attribute and returns each value through ToString, so binary values appear as
    /// their type name rather than their bytes. No values, or an error, gives the single-element {
    /// "" } list.
    /// </summary>
    public string[] GetMultiValueAttributes(string Attribute)
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache(new string[] { Attribute });
            if (m_entry.Properties[Attribute].Count > 0)
            {
                string[] Values = new string[m_entry.Properties[Attribute].Count];
                int i = 0;
                foreach (object Value in m_entry.Properties[Attribute])
                {
                    Values[i] = Value.ToString();
                    i++;
                }
                return Values;
            }
            else
            {
                string[] Values = { "" };
                return Values;
            }
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            string[] Values = { "" };
            return Values;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            string[] Values = { "" };
            return Values;
        }
    }

    /// <summary>
    /// The full RefreshCache first discards pending cache edits made through SetAttributeCache or
    /// SetMultiValueAttributesToCache, so only this attribute change is committed. An empty Value
    /// removes the attribute instead of storing "". The refresh after the commit makes later cached
    /// reads show the server's stored values.
    /// </summary>
    public bool SetAttribute(string Attribute, string Value)
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache();
            if (Value == "")
                m_entry.Properties[Attribute].Clear();
            else
                m_entry.Properties[Attribute].Value = Value;
            m_entry.CommitChanges();
            m_entry.RefreshCache();
            return true;
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return false;
        }

        catch (System.UnauthorizedAccessException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = -1;
            return false;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// There is no refresh before the change here, so any edits still pending in the cache are
    /// committed together with this value.
    /// </summary>
    public bool SetAttribute(string Attribute, bool Value)
    {
        try
        {
            ResetLastError();
            m_entry.Properties[Attribute].Value = Value;
            m_entry.CommitChanges();
            m_entry.RefreshCache();
            return true;
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return false;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// True for null and for the { "" } sentinel that the list readers return when nothing was
    /// found. A genuine one-value list holding "" also counts as empty, while a zero-length array
    /// counts as not empty.
    /// </summary>
    public bool IsListEmpty(string[] List)
    {
        if (List == null)
            return true;
        else if (List.Length == 1 && List[0].Length == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Builds a separate instance with every connection setting of this one, including both
    /// security flags. Opening a group through it leaves this instance's m_entry, the object being
    /// added or removed, untouched.
    /// </summary>
    private Fadsi2 CreateConnectedInstance()
    {
        Fadsi2 fInstance = new Fadsi2();
        fInstance.SetCredentials(m_Username, m_Password);
        fInstance.SetDomainControllers(m_dc);
        fInstance.SetPort(m_Port);
        fInstance.SetSecurity(m_sealed, m_signed);
        return fInstance;
    }

    /// <summary>
    /// Changes group membership by rewriting each group's whole member list, so a concurrent change
    /// made between read and write is lost. Groups are opened with a fresh instance carrying this
    /// instance's credentials, controller, port and security settings; a group that fails to open
    /// records its error and makes the result false.
    /// </summary>
    public bool SetMemberOf(string[] RemoveValueList, string[] AddValueList)
    {
        bool bSetValues = true;
        // The member DN is taken from the open object's cache. Group membership is compared
        // against it case-insensitively.
        string distinguisedName = GetAttribute("distinguishedName");
        if (RemoveValueList != null)
        {
            foreach (string RemoveDN in RemoveValueList)
            {
                Fadsi2 fGroup = CreateConnectedInstance();
                if (fGroup.OpenObject(RemoveDN))
                {
                    // A group with no members yields { "" }, which the scan below finds no match
                    // in and IsListEmpty recognises.
                    string[] values = fGroup.GetMultiValueAttributes("member");
                    bool bUpdateNeeded = false;
                    foreach (string remoteValue in values)
                    {
                        if (remoteValue.ToLower() == distinguisedName.ToLower())
                        {
                            bUpdateNeeded = true;
                            break;
                        }
                    }
                    if (bUpdateNeeded)
                    {
                        // The member list is written back only when it held a real value, so the
                        // sentinel is never stored as a member.
                        if (!IsListEmpty(values))
                        {
                            System.Collections.ArrayList elements = new System.Collections.ArrayList(values);
                            elements.Remove(distinguisedName);
                            if (!fGroup.SetMultiValueAttributes("member", (string[])elements.ToArray(typeof(string))))
                                bSetValues = false;
                        }
                    }
                    // Each group is closed after use, because every iteration creates its own
                    // instance and binds again.
                    fGroup.CloseObject();
                }
                else
                {
                    // The group's error is copied up so GetLastError on this instance explains why
                    // the result is false; a later failure overwrites an earlier one.
                    m_ErrorMessage = fGroup.GetLastErrorMessage();
                    m_iError = fGroup.GetLastError();
                    bSetValues = false;
                }
            }
        }
        if (AddValueList != null)
        {
            foreach (string AddDN in AddValueList)
            {
                Fadsi2 fGroup = CreateConnectedInstance();
                if (fGroup.OpenObject(AddDN))
                {
                    string[] values = fGroup.GetMultiValueAttributes("member");
                    bool bUpdateNeeded = false;
                    foreach (string remoteValue in values)
                    {
                        if (remoteValue.ToLower() == distinguisedName.ToLower())
                        {
                            bUpdateNeeded = true;
                            break;
                        }
                    }
                    // A DN that is already listed is skipped, so repeated calls do not duplicate
                    // it.
                    if (!bUpdateNeeded)
                    {
                        if (!IsListEmpty(values))
                        {
                            System.Collections.ArrayList elements = new System.Collections.ArrayList(values);
                            elements.Add(distinguisedName);
                            if (!fGroup.SetMultiValueAttributes("member", (string[])elements.ToArray(typeof(string))))
                                bSetValues = false;
                        }
                        else
                        {
                            // An empty group starts a fresh list containing only this DN; building
                            // from the { "" } sentinel would also have written an empty member
                            // value.
                            System.Collections.ArrayList elements = new System.Collections.ArrayList();
                            elements.Add(distinguisedName);
                            if (!fGroup.SetMultiValueAttributes("member", (string[])elements.ToArray(typeof(string))))
                                bSetValues = false;
                        }
                    }
                    fGroup.CloseObject();
                }
                else
                {
                    m_ErrorMessage = fGroup.GetLastErrorMessage();
                    m_iError = fGroup.GetLastError();
                    bSetValues = false;
                }
            }
        }
        return bSetValues;
    }

    /// <summary>
    /// Replaces every value of the attribute with the given array; null or zero-length clears it.
    /// The initial RefreshCache drops uncommitted cache edits, so only this attribute is committed.
    /// </summary>
    public bool SetMultiValueAttributes(string Attribute, string[] Value)
    {
        try
        {
            ResetLastError();
            m_entry.RefreshCache();
            if (Value == null)
                m_entry.Properties[Attribute].Clear();
            else if (Value.Length == 0)
                m_entry.Properties[Attribute].Clear();
            else
                m_entry.Properties[Attribute].Value = Value;
            m_entry.CommitChanges();
            m_entry.RefreshCache();
            return true;
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return false;
        }

        catch (System.UnauthorizedAccessException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = -1;
            return false;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// After this call, m_entry is null, so attribute methods fail until another open. The settings
    /// flag is cleared after the try, so it is reset even when Close throws.
    /// </summary>
    public void CloseObject()
    {
        try
        {
            ResetLastError();
            if (m_entry != null)
            {
                m_entry.Close();
                m_entry = null;
            }
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
        }
        m_systemobject_open = false;
    }

    private string GetLDAPPrefix()
    {
        string LDAP = "LDAP://";
        bool bAddPrefix = false;
        if (m_dc.Count > 0)
        {
            LDAP += m_dc[0];
            bAddPrefix = true;
        }
        if (m_Port != 0)
        {
            LDAP += string.Format(":{0}", m_Port);
            bAddPrefix = true;
        }
        if (bAddPrefix)
            LDAP = LDAP + "/";
        return LDAP;
    }

    private string GetGCPrefix()
    {
        string LDAP = "GC://";
        bool bAddPrefix = false;
        if (m_gc.Count > 0)
        {
            LDAP = LDAP + m_gc[0];
            bAddPrefix = true;
        }
        else if (m_dc.Count > 0)
        {
            LDAP += m_dc[0];
            bAddPrefix = true;
        }
        if (bAddPrefix)
            LDAP = LDAP + "/";
        return LDAP;
    }

    /// <summary>
    /// Binds to rootDSE on the server chosen by the LDAP prefix and returns
    /// ConfigurationNamingContext; on any failure it returns "" with the error recorded.
    /// </summary>
    public string GetConfigurationContext()
    {
        try
        {
            ResetLastError();
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            if (m_Username != "")
            {
                fDomain.Username = m_Username;
                fDomain.Password = m_Password;
            }
            if (m_sealed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            fDomain.Path = GetLDAPPrefix() + "rootDSE";
            fDomain.RefreshCache();
            return fDomain.Properties["ConfigurationNamingContext"].Value.ToString();
        }


        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }
    }

    /// <summary>
    /// Same rootDSE read as GetConfigurationContext, returning rootDomainNamingContext.
    /// CreateSearchList roots its global catalog searches at this value.
    /// </summary>
    public string GetRootDomainName()
    {
        try
        {
            ResetLastError();
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            if (m_Username != "")
            {
                fDomain.Username = m_Username;
                fDomain.Password = m_Password;
            }
            if (m_sealed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            fDomain.Path = GetLDAPPrefix() + "rootDSE";
            fDomain.RefreshCache();
            return fDomain.Properties["rootDomainNamingContext"].Value.ToString();
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }
    }

    /// <summary>
    /// Same rootDSE read, returning defaultNamingContext, which the parameterless OpenPriroza...
    /// overloads use as the domain DN.
    /// </summary>
    public string GetCurrentDomain()
    {
        try
        {
            ResetLastError();
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            if (m_Username != "")
            {
                fDomain.Username = m_Username;
                fDomain.Password = m_Password;
            }
            if (m_sealed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            fDomain.Path = GetLDAPPrefix() + "rootDSE";
            fDomain.RefreshCache();
            return fDomain.Properties["defaultNamingContext"].Value.ToString();
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }

    }

    /// <summary>
    /// Same rootDSE read, returning schemaNamingContext, or "" with the error recorded on failure.
    /// </summary>
    public string GetSchemaContext()
    {
        try
        {
            ResetLastError();
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            if (m_Username != "")
            {
                fDomain.Username = m_Username;
                fDomain.Password = m_Password;
            }
            if (m_sealed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            fDomain.Path = GetLDAPPrefix() + "rootDSE";
            fDomain.RefreshCache();
            return fDomain.Properties["schemaNamingContext"].Value.ToString();
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }

    }

    /// <summary>
    /// Opens the EnterpriseSettings object under the Services container of the configuration naming
    /// context. The settings flag is set before the bind and stays set even when the open fails.
    /// </summary>
    public bool OpenPrirozaSystemGlobalObject()
    {
        string sConfigurationContext = GetConfigurationContext();
        string LDAP = "CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services," + sConfigurationContext;
        m_systemobject_open = true;
        if (this.OpenObject(LDAP))
        {
            return true;
        }
        return false;
    }

    public bool OpenPrirozaSystemDomainObject(string Domain)
    {
        if (Domain.Contains("LDAP://"))
            Domain = Domain.Substring(7, Domain.Length - 7); // In case the path already contains LDAP://
        // The domain-level settings object lives under the domain's System container rather than
        // the configuration partition.
        string LDAP = "CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=System," + Domain;
        m_systemobject_open = true;
        if (this.OpenObject(LDAP))
        {
            return true;
        }
        return false;
    }

    public bool OpenPrirozaSystemObject()
    {
        string sCurrentDomain = this.GetCurrentDomain();
        return OpenPrirozaSystemObject(sCurrentDomain);
    }

    /// <summary>
    /// Tries the domain-level settings object first and falls back to the one in the configuration
    /// partition. When both fail, the error fields hold the result of the second attempt.
    /// </summary>
    public bool OpenPrirozaSystemObject(string Domain)
    {
        if (Domain.Contains("LDAP://"))
            Domain = Domain.Substring(7, Domain.Length - 7); // In case the path already contains LDAP://
        string sConfigurationContext = GetConfigurationContext();
        string LDAPDomain = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=System," + Domain;
        string LDAPConfiguration = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services," + sConfigurationContext;

        m_systemobject_open = true;
        if (this.OpenObject(LDAPDomain))
        {
            return true;
        }
        else if (this.OpenObject(LDAPConfiguration))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens only the configuration-partition settings object, with no domain-level attempt.
    /// </summary>
    public bool OpenPrirozaGlobalSystemObject()
    {
        string sConfigurationContext = GetConfigurationContext();
        string LDAPConfiguration = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services," + sConfigurationContext;
        m_systemobject_open = true;
        if (this.OpenObject(LDAPConfiguration))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Accepts a DN whose settings object is named MSXEnterpriseSettings and rewrites that name.
    /// For example, "CN=MSXEnterpriseSettings,CN=X" opens "CN=EnterpriseSettings,CN=X".
    /// </summary>
    public bool OpenPrirozaDomainSystemObject(string MSXEnterpriseSettings)
    {
        if (MSXEnterpriseSettings.Contains("LDAP://"))
            MSXEnterpriseSettings = MSXEnterpriseSettings.Substring(7, MSXEnterpriseSettings.Length - 7); // In case the path already contains LDAP://
        string LDAPMSXEnterpriseSettings = "LDAP://" + MSXEnterpriseSettings.Replace("MSXEnterpriseSettings", "EnterpriseSettings");
        m_systemobject_open = true;
        if (this.OpenObject(LDAPMSXEnterpriseSettings))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same target as the first candidate of OpenPrirozaSystemObject(), built from the current
    /// domain, but with no fallback to the configuration partition.
    /// </summary>
    public bool OpenPrirozaDomainSystemObject()
    {
        string LDAPDomain = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=System," + GetCurrentDomain();
        m_systemobject_open = true;
        if (this.OpenObject(LDAPDomain))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans the cached serviceBindingInformation values of the open entry, with no refresh and no
    /// try, so a null m_entry or a non-string value throws to the caller.
    /// </summary>
    public string GetPrirozaSystemAttribute(string SystemAttribute)
    {
        // This method uses the previously (global or domain) opened EnterpriseSettings object
        ResetLastError();
        string AttributeName = SystemAttribute + "=";
        foreach (string Attribute in m_entry.Properties["serviceBindingInformation"])
        {
            // The first value that contains the name anywhere is taken, and the name's length plus
            // one character is cut from its start. For example, "Port=389" with "Port" gives
            // "389".
            if (Attribute.Contains(SystemAttribute))
            {
                return Attribute.Substring(AttributeName.Length);
            }
        }
        return "";
    }

    /// <summary>
    /// Parses a type descriptor of "##"-separated parts. "0##attr" sets the address to "" and the
    /// name to "attr". "5##CN=x,DC=y##attr" sets the address to "CN=x,DC=y" and the name to "attr".
    /// Other type numbers leave both fields unchanged, and an empty string does nothing.
    /// </summary>
    public void SetPrirozaAttributeType(string AttributeType)
    {
        ResetLastError();
        if (AttributeType.Length > 0)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric first part, and missing
            // parts throw IndexOutOfRangeException. Nothing here catches either, so both reach the
            // caller.
            string[] attrLocation = AttributeType.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
            switch (Convert.ToInt32(attrLocation[0]))
            {
                case 0: // Local system
                    m_AttributeAddress = "";
                    m_AttributeName = attrLocation[1];
                    break;

                case 5: // CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services + ifUsedCFGAddress + Microsoft Exchange##ExchangeAttributeName 
                    m_AttributeAddress = attrLocation[1];
                    m_AttributeName = attrLocation[2];
                    break;
            }
        }
    }

    public string GetPrirozaAttributeAddress()
    {
        return m_AttributeAddress;
    }

    public string GetPrirozaAttribute(string AttributeName)
    {
        ResetLastError();
        // Read and split Microsoft Exchange value chain
        string sFormerValues = "";
        // The chain is read from a separate object at m_AttributeAddress only while a Priroza
        // settings object was opened through one of the Open methods; otherwise it is read from
        // the currently open entry.
        if (m_AttributeAddress != null && m_AttributeAddress.Length > 0 && m_systemobject_open) // Attribute is retrieved from server
        {
            // The address is appended to the LDAP prefix as given, so it must be a bare DN without
            // a scheme.
            string LDAP = GetLDAPPrefix() + m_AttributeAddress;
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            try
            {
                if (m_Username != "")
                {
                    fDomain.Username = m_Username;
                    fDomain.Password = m_Password;
                }
                if (m_sealed)
                    fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
                if (m_signed)
                    fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
                fDomain.Path = LDAP;
                fDomain.RefreshCache();
                // An absent settings attribute gives a null Value. ToString then throws, and the
                // generic catch returns "" with -1.
                sFormerValues = fDomain.Properties[m_AttributeName].Value.ToString();
                fDomain.Close();
            }
            catch (System.DirectoryServices.DirectoryServicesCOMException e)
            {
                m_ErrorMessage = e.Message.ToString();
                m_iError = e.ErrorCode;
                return "";
            }

            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return "";
            }
        }
        else // retrieved from server
        {
            try
            {
                // This branch reads the open entry's cache without a refresh, so it sees the
                // values from the last load or commit.
                if (m_entry != null)
                    sFormerValues = m_entry.Properties[m_AttributeName].Value.ToString();
                else
                    return "";
            }
            catch (System.DirectoryServices.DirectoryServicesCOMException e)
            {
                m_ErrorMessage = e.Message.ToString();
                m_iError = e.ErrorCode;
                return "";
            }
            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return "";
            }
        }


        //Chek if setting already exists
        if (sFormerValues.Length > 0)
        {
            // Empty segments from doubled separators are dropped, and the first entry that begins
            // with the name wins.
            string[] SYSTEM_SETTINGS = sFormerValues.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string Setting in SYSTEM_SETTINGS)
            {
                // Settings in the chain are separated by "##", which is why SetPrirozaAttribute
                // escapes '#' in values; the escapes are undone on the returned text.
                if (Setting.StartsWith(AttributeName + "="))
                {
                    // The value is the text after "AttributeName="; for "ABC=on" it returns "on".
                    return Setting.Substring(AttributeName.Length + 1).Replace("{ESC_23}", "#").Replace("{ESC_5C}", "\\");
                }
            }
        }
        // An unknown name returns "" with no error set, the same as a setting stored with an empty
        // value.
        return "";
    }

    /// <summary>
    /// DeleteTree removes the open object together with all of its children. Only
    /// InvalidOperationException is turned into a false result, so a DirectoryServicesCOMException
    /// reaches the caller, and the error fields are not cleared first.
    /// </summary>
    public bool DeleteRecursive()
    {
        try
        {
            m_entry.DeleteTree();
        }
        catch (InvalidOperationException e)
        {

            m_ErrorMessage = e.Message.ToString();
            m_iError = 1;
            return false;
        }
        return true;
    }

    public bool SetPrirozaAttribute(string AttributeName, string Value)
    {
        // SetPrirozaAttributeType must run before this method: m_AttributeAddress.Length is read
        // outside any try, so a null address throws to the caller.
        ResetLastError();
        string sFormerValues = "";
        // '#' and '\' are escaped before storing so a value can never contain the "##" separator;
        // GetPrirozaAttribute reverses this, for example "a#b" is stored as "a{ESC_23}b".
        if (Value.Contains("#") || Value.Contains("\\"))
        {
            Value = Value.Replace("#", "{ESC_23}");
            Value = Value.Replace("\\", "{ESC_5C}");
        }
        // Read and split Microsoft Exchange value chain
        if (m_AttributeAddress.Length > 0 && m_systemobject_open) // Attribute is retrieved from server
        {
            // The chain is read through its own bind, and the write further down binds again. A
            // change stored by someone else between the two is overwritten by this write.
            string LDAP = GetLDAPPrefix() + m_AttributeAddress;
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            try
            {
                if (m_Username != "")
                {
                    fDomain.Username = m_Username;
                    fDomain.Password = m_Password;
                }
                if (m_sealed)
                    fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
                if (m_signed)
                    fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
                fDomain.Path = LDAP;
                fDomain.RefreshCache();
                // If the remote object has no settings attribute yet, ToString on the null value
                // fails and the method returns false. The first setting therefore cannot be
                // created there by this path.
                sFormerValues = fDomain.Properties[m_AttributeName].Value.ToString();
                fDomain.Close();
            }
            catch (System.DirectoryServices.DirectoryServicesCOMException e)
            {
                m_ErrorMessage = e.Message.ToString();
                m_iError = e.ErrorCode;
                return false;
            }

            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return false;
            }
        }
        else // retrieved from server
        {
            try
            {
                sFormerValues = m_entry.Properties[m_AttributeName].Value.ToString();
            }

            catch (System.DirectoryServices.DirectoryServicesCOMException e)
            {
                m_ErrorMessage = "Get former values: " + e.Message.ToString();
                m_iError = e.ErrorCode;
                return false;
            }

            catch (System.UnauthorizedAccessException e)
            {
                m_ErrorMessage = "Get former values: " + e.Message.ToString();
                m_iError = 5;
                return false;
            }
            catch (System.NullReferenceException)
            {
                // On the open entry, a missing attribute is treated as an empty chain, so the
                // first setting can be created here.
                sFormerValues = "";
            }
            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return false;
            }
        }


        //Chek if setting already exists
        if (sFormerValues.Length > 0)
        {
            string[] SYSTEM_SETTINGS = sFormerValues.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
            // A test for an entry starting with "Name=" decides whether to rebuild or append; when
            // it matches, every entry starting with "Name=" is replaced.
            if (("##" + sFormerValues).Contains("##" + AttributeName + "="))
            {
                // With the chain "A=1##B=2", setting B to 3 rebuilds it as "A=1##B=3", while
                // setting C to 4 takes the append branch and gives "A=1##B=2##C=4".
                sFormerValues = "";
                foreach (string Setting in SYSTEM_SETTINGS)
                {
                    if (Setting.StartsWith(AttributeName + "="))
                    {
                        if (sFormerValues.Length > 0)
                            sFormerValues += "##" + AttributeName + "=" + Value;
                        else
                            sFormerValues = AttributeName + "=" + Value;
                    }
                    else
                    {
                        if (sFormerValues.Length > 0)
                            sFormerValues += "##" + Setting;
                        else
                            sFormerValues = Setting;
                    }
                }
            }
            else
            {
                sFormerValues += "##" + AttributeName + "=" + Value;
            }
        }
        else
        {
            // An empty or missing chain starts with this single entry, with no leading separator.
            sFormerValues = AttributeName + "=" + Value;
        }

        //Defrag
        sFormerValues = DefragAttributes(sFormerValues);

        // Update system setting
        if (m_AttributeAddress.Length > 0 && m_systemobject_open) // Attribute is retrieved from server
        {
            // The write uses a fresh bind to the same address and replaces the whole chain. It
            // then commits and refreshes before closing.
            string LDAP = GetLDAPPrefix() + m_AttributeAddress;
            System.DirectoryServices.DirectoryEntry fDomain = new System.DirectoryServices.DirectoryEntry();
            try
            {
                if (m_Username != "")
                {
                    fDomain.Username = m_Username;
                    fDomain.Password = m_Password;
                }
                if (m_sealed)
                    fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
                if (m_signed)
                    fDomain.AuthenticationType = fDomain.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
                fDomain.Path = LDAP;
                fDomain.RefreshCache();
                fDomain.Properties[m_AttributeName].Value = sFormerValues;
                fDomain.CommitChanges();
                fDomain.RefreshCache();
                fDomain.Close();
            }
            catch (System.DirectoryServices.DirectoryServicesCOMException e)
            {
                m_ErrorMessage = e.Message.ToString();
                m_iError = e.ErrorCode;
                return false;
            }

            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return false;
            }

        }
        else // retrieved from server
        {
            try
            {
                // The refresh discards uncommitted cache edits on the open entry, so only the
                // rebuilt chain is committed.
                m_entry.RefreshCache();
                m_entry.Properties[m_AttributeName].Value = sFormerValues;
                m_entry.CommitChanges();
                m_entry.RefreshCache();
            }

            catch (System.DirectoryServices.DirectoryServicesCOMException e)
            {
                m_ErrorMessage = "Set values: " + e.Message.ToString();
                m_iError = e.ErrorCode;
                return false;
            }

            catch (System.UnauthorizedAccessException e)
            {
                m_ErrorMessage = e.Message.ToString();
                m_iError = 5;
                return false;
            }

            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Rebuilds a chain without empty segments and without any entry that contains "~D" anywhere.
    /// For example, "A=1####B~D=2##C=3" becomes "A=1##C=3". An empty input, or one where every
    /// entry is dropped, gives "".
    /// </summary>
    public string DefragAttributes(string AttributeChain)
    {
        string result = "";
        if (AttributeChain != "")
        {
            string[] Attributes = AttributeChain.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
            if (Attributes.Length > 0)
            {
                foreach (string Attribute in Attributes)
                {
                    if (!Attribute.Contains("~D"))
                    {
                        if (result != "")
                            result += "##";
                        result += Attribute;
                    }
                }
            }
        }
        return result;
    }

    public string FindSingleObject(string BaseDN, string LDAP)
    {
        return FindSingleObject(BaseDN, LDAP, "LDAP://");
    }

    /// <summary>
    /// Runs a subtree search from BaseDN and returns the path of the first match, with its scheme
    /// replaced by Prefix, or "" when nothing matches or the search fails.
    /// </summary>
    public string FindSingleObject(string BaseDN, string LDAP, string Prefix)
    {
        ResetLastError();
        string BaseObject = "";
        if (BaseDN.Contains("LDAP://"))
        {
            BaseObject = BaseDN;
        }
        else
        {
            BaseObject = "LDAP://" + BaseDN;
        }

        // In case global command structure is used
        if (m_Username != "" && m_dc.Count > 0)
        {
            BaseObject = BaseDN;
            if (BaseDN.Contains("LDAP://"))
                BaseObject = BaseDN.Substring(7); // Strip off the prefix
            BaseObject = BaseObject.Insert(0, @"/");
            BaseObject = BaseObject.Insert(0, m_dc[0]);
            BaseObject = BaseObject.Insert(0, @"LDAP://");
        }

        try
        {
            System.DirectoryServices.DirectoryEntry searchRoot = null;
            if (m_Username != "")
            {
                searchRoot = new System.DirectoryServices.DirectoryEntry(BaseObject, m_Username, m_Password);
            }
            else
            {
                searchRoot = new System.DirectoryServices.DirectoryEntry(BaseObject);
            }
            if (m_sealed)
                searchRoot.AuthenticationType = searchRoot.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                searchRoot.AuthenticationType = searchRoot.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;

            DirectorySearcher searchExc = new DirectorySearcher();
            searchExc.SearchRoot = searchRoot;
            searchExc.SearchScope = System.DirectoryServices.SearchScope.Subtree;
            searchExc.Filter = LDAP;
            // FindOne returns at most one entry; which one is returned when several match the
            // filter is up to the server.
            System.DirectoryServices.SearchResult resultExc = searchExc.FindOne();
            if (resultExc != null && resultExc.Path != null)
            {
                string s = resultExc.Path;
                if (s.Contains("LDAP://"))
                    s = s.Substring(7);
                if (s.Contains("GC://"))
                    s = s.Substring(5);
                if (Prefix.Length > 0)
                    return Prefix + s;
                return s;
            }
            else
                return "";
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            return "";
        }

        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }
    }

    public string[] CreateSearchList(string BaseDN, string LDAP, SearchScope Scope)
    {
        return CreateSearchList(BaseDN, LDAP, Scope, "LDAP://", 2000);
    }

    /// <summary>
    /// Runs a paged search and returns every match as a path with the configured prefixes removed
    /// and Prefix added. Failure gives { "" }, which IsListEmpty recognises.
    /// </summary>
    public string[] CreateSearchList(string BaseDN, string LDAP, SearchScope Scope, string Prefix, int MaximumItems)
    {
        ResetLastError();

        // Set path
        string BaseObject = "";
        System.Text.RegularExpressions.RegexOptions ExchangeAccessorOptions =
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                                System.Text.RegularExpressions.RegexOptions.Compiled;
        System.Text.RegularExpressions.Regex opXReplaceRegex = new System.Text.RegularExpressions.Regex(@"^LDAP:\/\/([^\/=]+)\/(.*)$", ExchangeAccessorOptions);
        System.Text.RegularExpressions.MatchCollection MatchResultContainer = opXReplaceRegex.Matches(BaseDN);
        // Does BaseDN contain UNC server name?
        if (MatchResultContainer.Count == 1 && MatchResultContainer[0].Groups.Count == 3)
        {
            string DN = MatchResultContainer[0].Groups[2].Value;
            BaseDN = "LDAP##__LDAPSUFFIX__##" + DN;
        }
        else
        {
            BaseDN = BaseDN.Replace("://", "##__LDAPSUFFIX__##");
        }
        if (!BaseDN.Contains(@"\/"))
            BaseDN = BaseDN.Replace(@"/", @"\/");
        BaseDN = BaseDN.Replace("##__LDAPSUFFIX__##", "://");

        // In case global command structure is used
        if (m_Username != "")
        {
            if (BaseDN.Contains("LDAP://"))
                BaseObject = GetLDAPPrefix() + BaseDN.Substring(7);
            else
                BaseObject = GetLDAPPrefix() + BaseDN;
            // A BaseDN of exactly "GC:" selects a global catalog search, whose root is replaced
            // below by the root domain naming context.
            if (BaseDN == "GC:")
                BaseObject = GetGCPrefix();
        }
        else
        {
            // Linking to local system
            if (BaseDN.Contains("LDAP://"))
                BaseObject = BaseDN;
            else
                BaseObject = "LDAP://" + BaseDN;
            if (BaseDN == "GC:")
                BaseObject = "GC://";
        }

        try
        {
            System.DirectoryServices.DirectoryEntry searchRoot = new System.DirectoryServices.DirectoryEntry(BaseObject);
            if (m_Username != "")
            {
                if (BaseDN == "GC:")
                {
                    // Have to figure out the root domain name
                    string strRootDomain = GetRootDomainName();
                    // A global catalog search with credentials is rooted at the root domain naming
                    // context on the GC prefix's server, so it covers the whole forest.
                    searchRoot = new System.DirectoryServices.DirectoryEntry(GetGCPrefix() + strRootDomain);
                }
                searchRoot.Username = m_Username;
                searchRoot.Password = m_Password;
            }
            else
            {
                // Have to figure out the root domain name for linking
                if (BaseDN == "GC:")
                {
                    string strRootDomain = GetRootDomainName();
                    searchRoot = new System.DirectoryServices.DirectoryEntry("GC://" + strRootDomain);
                }
            }
            if (m_sealed)
                searchRoot.AuthenticationType = searchRoot.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Sealing;
            if (m_signed)
                searchRoot.AuthenticationType = searchRoot.AuthenticationType | System.DirectoryServices.AuthenticationTypes.Signing;
            DirectorySearcher searchExc = new DirectorySearcher();
            searchExc.SearchRoot = searchRoot;
            searchExc.SearchScope = Scope;
            searchExc.Filter = LDAP;
            // PageSize makes the server return results in pages, and SizeLimit caps the total.
            // With the default of 2000, at most 2000 paths are returned.
            searchExc.PageSize = MaximumItems;
            searchExc.SizeLimit = MaximumItems;
            SearchResultCollection resultsExc = searchExc.FindAll();
            string[] List = new string[resultsExc.Count];
            int i = 0;
            foreach (System.DirectoryServices.SearchResult resultExc in resultsExc)
            {
                string s = resultExc.Path;
                // Configured prefixes are removed first and the bare schemes second, so a path
                // carrying this instance's own server loses its server part as well.
                s = s.Replace(GetGCPrefix(), "");
                s = s.Replace(GetLDAPPrefix(), "");
                if (s.Contains("LDAP://"))
                    s = s.Substring(7);
                if (s.Contains("GC://"))
                    s = s.Substring(5);
                if (Prefix.Length > 0)
                    List[i] = Prefix + s;
                else
                    List[i] = s;
                i++;
            }
            // The result collection holds unmanaged resources, which Dispose releases.
            resultsExc.Dispose();
            searchExc.Dispose();
            searchRoot.Dispose();
            return List;
        }

        catch (System.DirectoryServices.DirectoryServicesCOMException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = e.ErrorCode;
            string[] sl = { "" };
            return sl;
        }

        catch (Exception e)
        {
            m_ErrorMessage = e.Message;
            m_iError = -1;
            string[] sl = { "" };
            return sl;
        }
    }

    public string GetLastErrorMessage()
    {
        return m_ErrorMessage;
    }

    public int GetLastError()
    {
        return m_iError;
    }

    /// <summary>
    /// Name is the relative name with its naming attribute, for example "CN=x". Children.Add
    /// creates the child in the cache only, and committing the child writes it. Committing the
    /// parent afterwards also writes any pending edits on the open object. The error fields are not
    /// cleared first.
    /// </summary>
    public bool CreateSimpleObject(String ObjectClass, String Name)
    {
        try
        {
            DirectoryEntry newChild = m_entry.Children.Add(Name, ObjectClass);

            if (newChild != null)
            {
                newChild.CommitChanges();
                m_entry.CommitChanges();
            }

            return true;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return false;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// Loads only the listed attributes and returns one string per name in the same order, with ""
    /// for absent values. Failure gives null rather than the { "" } sentinel used by the list
    /// readers.
    /// </summary>
    public String[] GetAttributes(String[] AttributeList)
    {
        try
        {
            ResetLastError();

            String[] attributes = new String[AttributeList.Length];

            m_entry.RefreshCache(AttributeList);

            for (int i = 0; i < AttributeList.Length; i++)
            {
                if (m_entry.Properties[AttributeList[i]].Value != null)
                    attributes[i] = m_entry.Properties[AttributeList[i]].Value.ToString();
                else
                    attributes[i] = "";
            }

            return attributes;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return null;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return null;
        }
    }

    /// <summary>
    /// Like GetObjectClass it returns the last objectClass value, but an empty attribute or a
    /// failure gives "" instead of "object", because the { "" } sentinel's only element is "".
    /// </summary>
    public String GetMainObjectClass()
    {
        String MainClass = "";

        String[] ValueList = GetMultiValueAttributes("objectClass");

        if (ValueList != null && ValueList.Length > 0)
        {
            MainClass = ValueList[(ValueList.Length - 1)];
        }

        return MainClass;
    }

    /// <summary>
    /// With RefreshCache false, the values come from the current cache, including uncommitted edits
    /// made through SetMultiValueAttributesToCache or SetAttributeCache.
    /// </summary>
    public String[] GetMultiValueAttributes(String Attribute, Boolean RefreshCache)
    {
        try
        {
            ResetLastError();

            if (RefreshCache)
                m_entry.RefreshCache(new String[] { Attribute });

            if (m_entry.Properties[Attribute].Count > 0)
            {
                String[] values = new String[m_entry.Properties[Attribute].Count];

                int index = 0;

                foreach (object o in m_entry.Properties[Attribute])
                {
                    values[index] = o.ToString();
                    index++;
                }

                return values;
            }

            return new String[] { "" };
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return new String[] { "" };
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return new String[] { "" };
        }
    }

    /// <summary>
    /// Changes only the local cache; nothing reaches the server until WriteCacheToAD. A call to
    /// SetAttribute(string, string), SetMultiValueAttributes or SetPrirozaAttribute on the open
    /// entry refreshes the cache first and discards this edit.
    /// </summary>
    public Boolean SetMultiValueAttributesToCache(String Attribute, String[] Value)
    {
        try
        {
            ResetLastError();

            m_entry.Properties[Attribute].Value = Value;

            return true;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return false;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// Cache-only counterpart of SetAttribute(string, string): an empty Value clears the attribute,
    /// and the change waits for WriteCacheToAD.
    /// </summary>
    public Boolean SetAttributeCache(String Attribute, String Value)
    {
        try
        {
            ResetLastError();

            if (Value == "")
                m_entry.Properties[Attribute].Clear();
            else
                m_entry.Properties[Attribute].Value = Value;

            return true;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return false;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }

    /// <summary>
    /// Commits every pending cache edit of the open object in one write, then reloads the cache so
    /// later reads show what the server stored.
    /// </summary>
    public Boolean WriteCacheToAD()
    {
        try
        {
            ResetLastError();

            m_entry.CommitChanges();
            m_entry.RefreshCache();

            return true;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return false;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return false;
        }
    }
}
