/*
 * Wraps one current directory entry (m_entry) so callers can bind to Active Directory objects over
 * LDAP or GC paths, read and write their attributes, create children, delete subtrees and run
 * searches. Callers may set credentials first, then open an object, either by path or through the
 * helpers that build the fixed settings-container paths, and then work on that entry. A write
 * either commits at once or is staged in the property cache until WriteCacheToAD. Failures are not
 * thrown: each guarded call stores a message and code in shared fields and returns a fallback
 * value (false, 0, "", null or a one-element array holding ""). Some values are packed as
 * "name=value" entries joined by "##", and SetPrirozaAttributeType chooses which attribute, and
 * optionally which separate object, holds that packed string.
 */
using System;
using System.Linq;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

/// <summary>
/// Instances keep mutable state between calls (the open entry, credentials, the packed-attribute
/// selection and the last error), so one instance serves one ordered sequence of calls.
/// </summary>
public class Fadsi2
{
    /// <summary>
    /// The object that every attribute, create, commit and delete method works on. Until an open
    /// call sets it, those calls fail; the guarded ones land in their generic catch and report code
    /// -1.
    /// </summary>
    private System.DirectoryServices.DirectoryEntry m_entry;
    /// <summary>
    /// Last error text: empty after ResetLastError, the exception message for directory failures,
    /// or a fixed text otherwise.
    /// </summary>
    private String m_ErrorMessage;
    /// <summary>
    /// Applied only to entries created by OpenObject. The rootDSE, search and separate-address
    /// entries are built without these credentials.
    /// </summary>
    private String m_Password;
    private String m_Username;
    /// <summary>
    /// Name of the attribute holding the "##"-packed string, as chosen by SetPrirozaAttributeType.
    /// </summary>
    private String m_AttributeName;
    /// <summary>
    /// Distinguished name of a separate object holding the packed attribute. Empty means the packed
    /// value lives on m_entry.
    /// </summary>
    private String m_AttributeAddress;
    /// <summary>
    /// Last error code: 0 after a reset, the COM error code for DirectoryServicesCOMException, -1
    /// for any other exception, and 1 for every DeleteRecursive failure.
    /// </summary>
    private int m_iError;
    /// <summary>
    /// Set to true by the settings-container open helpers before their open attempt and cleared by
    /// CloseObject. Together with a non-empty address, it sends the packed reads and writes to the
    /// separate object.
    /// </summary>
    private Boolean m_systemobject_open;

    /// <summary>
    /// Called at the start of most operations, so a success that follows a failure reports code 0
    /// and an empty message.
    /// </summary>
    private void ResetLastError()
    {
        m_iError = 0;
        m_ErrorMessage = "";
    }

    /// <summary>
    /// An empty username leaves any earlier credentials in place. The values take effect on the
    /// next OpenObject and do not change an entry that is already open.
    /// </summary>
    public void setCredentials(String Username, String Password)
    {
        if (Username.Length > 0)
        {
            m_Username = Username;
            m_Password = Password;
        }
    }


    /// <summary>
    /// Adds a child under m_entry, with Name as the relative name (for example "CN=Item") and
    /// ObjectClass as its class. It commits the child first and then the parent. It does not reset
    /// the error fields, so on success they keep their earlier values.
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

    public bool OpenObject(String Path)
    {
        if (!Path.Contains("LDAP://") && !Path.Contains("GC://"))
        {
            Path = "LDAP://" + Path;
        }

        m_entry = new DirectoryEntry();

        if (!String.IsNullOrEmpty(m_Username))
        {
            m_entry.Username = m_Username;
            m_entry.Password = m_Password;
        }

        try
        {
            // DirectoryEntry binds lazily. The RefreshCache call forces the bind and loads the
            // default attributes, so a bad path or bad credentials fail here and return false
            // instead of failing on a later read.
            m_entry.Path = Path;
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

    /// <summary>
    /// Refreshes just this attribute and casts its single value to int. A missing value, several
    /// values or a non-integer value all end in the generic catch with code -1 and a return of 0.
    /// Because 0 can also be a real value, callers should check GetLastError.
    /// </summary>
    public int GetIntegerAttribute(String Attribute)
    {
        try
        {
            ResetLastError();

            m_entry.RefreshCache(new String[] { Attribute });
            return (int)m_entry.Properties[Attribute].Value;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return 0;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return 0;
        }
    }

    public String GetAttributeRefreshed(String Attribute)
    {
        try
        {
            ResetLastError();

            // Refreshing only the named attribute also fetches constructed or operational
            // attributes that the default refresh leaves out. A missing attribute has a null
            // Value, which ends in the generic catch and returns "".
            m_entry.RefreshCache(new String[] { Attribute });
            return m_entry.Properties[Attribute].Value.ToString();
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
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
    /// Reads from the property cache without contacting the server. The value reflects the last
    /// refresh plus any changes staged since then.
    /// </summary>
    public String GetAttribute(String Attribute)
    {
        try
        {
            ResetLastError();

            return m_entry.Properties[Attribute].Value.ToString();
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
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
    /// One round trip refreshes every requested attribute. The result keeps the input order, a
    /// missing attribute yields "" at its position rather than an error, and only a failure returns
    /// null.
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
    /// The computer's site is looked up outside any try block, so a failure there propagates to the
    /// caller and the error fields are not touched.
    /// </summary>
    public String[] GetDomains()
    {
        ActiveDirectorySite site = ActiveDirectorySite.GetComputerSite();

        String[] domains = new String[site.Domains.Count];
        int index = 0;

        foreach (Domain domain in site.Domains)
        {
            // Uses each domain's distinguished name when its entry can be bound and read.
            // Otherwise it falls back to the domain's DNS name, so the array can mix both forms.
            try
            {
                DirectoryEntry de = domain.GetDirectoryEntry();
                domains[index] = de.Properties["distinguishedName"].Value.ToString();
                index++;
            }
            catch
            {
                domains[index] = domain.Name;
                index++;
            }
        }

        return domains;
    }

	/// <summary>
	/// allowedChildClasses is computed by the server on request, so it has to be named in the
	/// refresh. No values and a failure both return a single "".
	/// </summary>
	public String[] GetAllowedChildClasses()
	{
		try
		{
			ResetLastError();

			m_entry.RefreshCache(new String[] { "allowedChildClasses" });

			if (m_entry.Properties["allowedChildClasses"].Count > 0)
			{
				String[] values = new String[m_entry.Properties["allowedChildClasses"].Count];

				int index = 0;

				foreach (object o in m_entry.Properties["allowedChildClasses"])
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
	/// Takes the last objectClass value. For example, values
	/// {"top","person","organizationalPerson","user"} yield "user". When the attribute is empty or
	/// the lookup fails, the helper returns {""}, so the result here is also "".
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
    /// Copies every value of the attribute as a string, in the order the property collection
    /// enumerates them. No values and a failure both give {""}, so only GetLastError tells the two
    /// apart.
    /// </summary>
    public String[] GetMultiValueAttributes(String Attribute)
    {
        try
        {
            ResetLastError();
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

    public String[] GetMultiValueAttributes(String Attribute, Boolean RefreshCache)
    {
        try
        {
            ResetLastError();

            // Passing false reads whatever is in the cache, including values staged by
            // SetMultiValueAttributesToCache that have not yet been written with WriteCacheToAD.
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
    /// An empty Value removes all values of the attribute instead of writing an empty string. The
    /// change is committed at once and followed by a full refresh, so later cache reads show the
    /// server's state.
    /// </summary>
    public Boolean SetAttribute(String Attribute, String Value)
    {
        try
        {
            ResetLastError();

            if (Value == "")
                m_entry.Properties[Attribute].Clear();
            else
                m_entry.Properties[Attribute].Value = Value;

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

    public Boolean SetMultiValueAttributes(String Attribute, String[] Value)
    {
        try
        {
            ResetLastError();

            // Assigning the array replaces every existing value. The commit also sends any other
            // changes already staged on m_entry.
            m_entry.Properties[Attribute].Value = Value;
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

    /// <summary>
    /// Only stages the new values in the cache. Nothing reaches the directory until WriteCacheToAD
    /// or another committing call on m_entry.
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
    /// Single-value staging counterpart of SetAttribute, with the same rule that "" clears the
    /// attribute. It does not commit.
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
    /// Sends every staged change on m_entry in one commit, then reloads the cache so reads match
    /// the server.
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

    /// <summary>
    /// The flag is cleared after the try/catch, so it resets even when Close throws. m_entry itself
    /// is not set to null.
    /// </summary>
    public void CloseObject()
    {
        try
        {
            ResetLastError();
            m_entry.Close();
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
        }
        m_systemobject_open = false;
    }

    /// <summary>
    /// Binds to rootDSE on the default server, without the stored credentials, and reads the
    /// configuration naming context, for example "CN=Configuration,DC=a,DC=b".
    /// </summary>
    public String GetConfigurationContext()
    {
        try
        {
            ResetLastError();
            DirectoryEntry rootentry = new DirectoryEntry();
            rootentry.Path = "LDAP://rootDSE";
            rootentry.RefreshCache();

            return rootentry.Properties["ConfigurationNamingContext"].Value.ToString();
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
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
	/// Same rootDSE lookup, returning the forest root domain's naming context. CreateSearchList
	/// uses it to root global catalog searches.
	/// </summary>
	public String GetRootDomainName()
	{
		try
		{
			ResetLastError();

			DirectoryEntry rootentry = new DirectoryEntry();
			rootentry.Path = "LDAP://rootDSE";
			rootentry.RefreshCache();

			return rootentry.Properties["rootDomainNamingContext"].Value.ToString();
		}
		catch (DirectoryServicesCOMException ex)
		{
			m_ErrorMessage = ex.Message.ToString();
			m_iError = ex.ErrorCode;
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
	/// Same rootDSE lookup, returning the default naming context of the domain this process binds
	/// to, for example "DC=a,DC=b".
	/// </summary>
	public String GetCurrentDomain()
	{
		try
		{
			ResetLastError();

			DirectoryEntry rootentry = new DirectoryEntry();
			rootentry.Path = "LDAP://rootDSE";
			rootentry.RefreshCache();

			return rootentry.Properties["defaultNamingContext"].Value.ToString();
		}
		catch (DirectoryServicesCOMException ex)
		{
			m_ErrorMessage = ex.Message.ToString();
			m_iError = ex.ErrorCode;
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
    /// Same rootDSE lookup, returning the schema naming context.
    /// </summary>
    public String GetSchemaContext()
    {
        try
        {
            ResetLastError();
            DirectoryEntry rootentry = new DirectoryEntry();
            rootentry.Path = "LDAP://rootDSE";
            rootentry.RefreshCache();

            return rootentry.Properties["schemaNamingContext"].Value.ToString();
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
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
    /// Builds the settings object's DN under the Services container of the configuration naming
    /// context. The flag is set before the open, so it stays true even when the open fails.
    /// </summary>
    public Boolean OpenPrirozaSystemGlobalObject()
    {
        String ConfigurationContext = GetConfigurationContext();

        String FadContext = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services," + ConfigurationContext;

        m_systemobject_open = true;

        if (OpenObject(FadContext))
            return true;

        return false;

    }

    public Boolean OpenPrirozaSystemDomainObject(String Domain)
    {
        if (Domain.Contains("LDAP://"))
            Domain = Domain.Substring(7, Domain.Length - 7);

        String FadContext = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=System," + Domain;

        m_systemobject_open = true;

        if (OpenObject(FadContext))
            return true;

        return false;
    }

    public Boolean OpenPrirozaSystemObject()
    {
        // Looks up the current domain's naming context and defers to the overload that takes a
        // domain.
        String Domain = GetCurrentDomain();
        return OpenPrirozaSystemObject(Domain);
    }

    /// <summary>
    /// Tries two locations for the settings object in order: first under the given domain's System
    /// container, then under the configuration partition's Services container.
    /// </summary>
    public Boolean OpenPrirozaSystemObject(String Domain)
    {
        if (Domain.Contains("LDAP://"))
            Domain = Domain.Substring(7, Domain.Length - 7);

        String ConfigurationContext = GetConfigurationContext();

        String FadContext = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=System," + Domain;

        String FadContext2 = "LDAP://CN=EnterpriseSettings,CN=Priroza electronic UMS,CN=Microsoft Exchange,CN=Services," + ConfigurationContext;

        m_systemobject_open = true;

        if (OpenObject(FadContext))
            return true;

        // Reached only when the domain-level open fails. A second failure overwrites the error
        // fields set by the first.
        if (OpenObject(FadContext2))
            return true;

        return false;
    }

    /// <summary>
    /// Reads serviceBindingInformation from the cache without a refresh or try block. It returns
    /// the text after "name=" from the first value that contains the name; for example, "Server"
    /// with a value "Server=dc01" returns "dc01". It returns "" when no value matches.
    /// </summary>
    public String GetPrirozaSystemAttribute(String SystemAttribute)
    {
        ResetLastError();
        String value = "";

        String bindingInfo = SystemAttribute + "=";

        foreach (String attribute in m_entry.Properties["serviceBindingInformation"])
        {
            if (attribute.Contains(SystemAttribute))
                return attribute.Substring(bindingInfo.Length);
        }
        return value;
    }

    /// <summary>
    /// Parses a "##"-separated type descriptor, with empty pieces dropped. Type 0, as in "0##attr",
    /// reads the packed value from m_entry. Type 5, as in "5##CN=Obj,DC=a##attr", reads it from
    /// that separate object. An empty input or any other type number leaves both fields unchanged.
    /// </summary>
    public void SetPrirozaAttributeType(String AttributeType)
    {
        ResetLastError();

        if (AttributeType.Length > 0)
        {
            String[] saro = AttributeType.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            switch (Convert.ToInt32(saro[0]))
            {
                case 0:
                    m_AttributeAddress = "";
                    m_AttributeName = saro[1];
                    break;

                case 5:
                    m_AttributeAddress = saro[1];
                    m_AttributeName = saro[2];
                    break;

            }
        }
    }

    public String GetPrirozaAttributeAddress()
    {
        return m_AttributeAddress;
    }

    /// <summary>
    /// Reads the packed value named by SetPrirozaAttributeType, then returns the part of the
    /// "##"-separated entry that contains AttributeName followed by "=".
    /// </summary>
    public String GetPrirozaAttribute(String AttributeName)
    {
        ResetLastError();
        String returnvalue = "";

        // The separate object is used only when an address is set and a settings-container open
        // has run. Otherwise the packed value comes from m_entry's cache without a refresh.
        if (m_AttributeAddress.Length > 0 && m_systemobject_open == true)
        {
            String address = "LDAP://" + m_AttributeAddress;

            // A short-lived entry is bound to the separate object, read and then closed, leaving
            // m_entry untouched.
            DirectoryEntry entry = new DirectoryEntry();

            try
            {
                entry.Path = address;
                entry.RefreshCache();
                returnvalue = entry.Properties[m_AttributeName].Value.ToString();
                entry.Close();
            }
            catch (DirectoryServicesCOMException ex)
            {
                m_ErrorMessage = ex.Message.ToString();
                m_iError = ex.ErrorCode;
                return "";
            }
            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return "";
            }
        }
        else
        {
            try
            {
                returnvalue = m_entry.Properties[m_AttributeName].Value.ToString();
            }
            catch (DirectoryServicesCOMException ex)
            {
                m_ErrorMessage = ex.Message.ToString();
                m_iError = ex.ErrorCode;
                return "";
            }
            catch
            {
                m_ErrorMessage = "An unknown error occured.";
                m_iError = -1;
                return "";
            }
        }

        if (returnvalue.Length > 0)
        {
            // Matches on the name followed by "=", so "Mode" does not match "ModeOld=2". The first
            // match wins; for example, "Mode=1##Path=abc" with "Path" returns "abc".
            String[] saro = returnvalue.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < saro.Length; i++)
            {
                if (saro[i].StartsWith(AttributeName + "="))
                    return saro[i].Substring(AttributeName.Length + 1);
            }
        }

        return "";
    }

    /// <summary>
    /// DeleteTree removes the object and all of its descendants. Every failure sets code 1 and
    /// returns false. A DirectoryServicesCOMException is not one of the two named types, so it gets
    /// the fixed message. The error fields are not reset on success.
    /// </summary>
    public Boolean DeleteRecursive()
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
        catch (UnauthorizedAccessException e)
        {
            m_ErrorMessage = e.Message.ToString();
            m_iError = 1;
            return false;
        }
        catch
        {
            m_ErrorMessage = "Object deletion failed.";
            m_iError = 1;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Performs a read-modify-write on the packed string, using the same source choice as
    /// GetPrirozaAttribute. The attribute must already hold a value; otherwise the read fails with
    /// code -1 and nothing is written.
    /// </summary>
    public Boolean SetPrirozaAttribute(String AttributeName, String Value)
    {
        ResetLastError();
        String returnvalue = "";

        if (m_AttributeAddress.Length > 0 && m_systemobject_open == true)
        {
            String address = "LDAP://" + m_AttributeAddress;

            DirectoryEntry entry = new DirectoryEntry();

            try
            {
                entry.Path = address;
                entry.RefreshCache();
                returnvalue = entry.Properties[m_AttributeName].Value.ToString();
                entry.Close();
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
        else
        {
            try
            {
                returnvalue = m_entry.Properties[m_AttributeName].Value.ToString();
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

        if (returnvalue.Length > 0)
        {
            String[] saro = returnvalue.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            // If the name is present, every entry with that name is rewritten in place and the
            // others keep their order. For example, "A=1##B=2" with B=9 becomes "A=1##B=9".
            // Because the split drops empty pieces, a doubled "##" does not survive the rebuild.
            if (saro.Any(s => s.StartsWith(AttributeName + "=")))
            {

                returnvalue = "";

                for (int i = 0; i < saro.Length; i++)
                {
                    if (saro[i].StartsWith(AttributeName + "="))
                    {
                        if (returnvalue.Length > 0)
                            returnvalue += "##" + AttributeName + "=" + Value;
                        else
                            returnvalue = AttributeName + "=" + Value;
                    }
                    else
                    {
                        if (returnvalue.Length > 0)
                            returnvalue += "##" + saro[i];
                        else
                            returnvalue = saro[i];
                    }
                }
            }
            else
            {
                // If the name is absent, the entry is appended. For example, "A=1##B=2" with C=3
                // becomes "A=1##B=2##C=3".
                returnvalue += "##" + AttributeName + "=" + Value;
            }
        }
        else
        {
            // An empty stored value becomes just "name=value".
            returnvalue = AttributeName + "=" + Value;
        }

        // Writes back to the same object the value was read from. The separate entry is rebound,
        // the value is staged and committed, and then the entry is closed.
        if (m_AttributeAddress.Length > 0 && m_systemobject_open == true)
        {
            String address = "LDAP://" + m_AttributeAddress;

            DirectoryEntry entry = new DirectoryEntry();

            try
            {
                entry.Path = address;

                entry.Properties[m_AttributeName].Value = returnvalue;

                entry.CommitChanges();
                entry.RefreshCache();
                entry.Close();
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
        else
        {
            try
            {
                m_entry.Properties[m_AttributeName].Value = returnvalue;

                m_entry.CommitChanges();
                m_entry.RefreshCache();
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

        return true;
    }

    public String FindSingleObject(String BaseDN, String LDAP)
    {
        return FindSingleObject(BaseDN, LDAP, "LDAP://");
    }

    /// <summary>
    /// Searches the subtree under BaseDN and returns the first match's path. When nothing matches,
    /// FindOne returns null, so the next step fails and the method returns "" with code -1.
    /// </summary>
    public String FindSingleObject(String BaseDN, String LDAP, String Prefix)
    {
        ResetLastError();
        String SearchContext = "";

        if (BaseDN.Contains("LDAP://"))
            SearchContext = BaseDN;
        else
            SearchContext = "LDAP://" + BaseDN;

        try
        {
            DirectoryEntry loadentry = new DirectoryEntry(SearchContext);
            String finalentry;
            DirectorySearcher loadsearcher = new DirectorySearcher(loadentry);

            loadsearcher.SearchScope = SearchScope.Subtree;
            loadsearcher.Filter = LDAP;

            SearchResult loadresult = loadsearcher.FindOne();
            
            finalentry = loadresult.Path;

            if (finalentry.Contains("LDAP://"))
            {
                finalentry = finalentry.Substring(7);
            }

            if (finalentry.Contains("GC://"))
            {
                finalentry = finalentry.Substring(5);
            }

            if (Prefix.Length > 0)
                return Prefix + finalentry;

            return finalentry;
        }
        catch (DirectoryServicesCOMException ex)
        {
            m_ErrorMessage = ex.Message.ToString();
            m_iError = ex.ErrorCode;
            return "";
        }
        catch
        {
            m_ErrorMessage = "An unknown error occured.";
            m_iError = -1;
            return "";
        }
    }

    public String[] CreateSearchList(String BaseDN, String LDAP, SearchScope Scope)
    {
        return CreateSearchList(BaseDN, LDAP, Scope, "LDAP://");
    }

    /// <summary>
    /// Like FindSingleObject, but returns every match with a caller-chosen scope. No matches give
    /// an empty array, while a failure gives {""}.
    /// </summary>
    public String[] CreateSearchList(String BaseDN, String LDAP, SearchScope Scope, String Prefix)
    {
        ResetLastError();
        String SearchContext = "";

        if (BaseDN.Contains("LDAP://"))
            SearchContext = BaseDN;
        else
            SearchContext = "LDAP://" + BaseDN;

		if (BaseDN == "GC:")
			SearchContext = "GC://";

        try
        {
            DirectoryEntry loadentry = new DirectoryEntry(SearchContext);
			
            String[] returnlist;
            String finalentry;

			if (BaseDN == "GC:")
			{
				String RootDomain = GetRootDomainName();
				loadentry = new DirectoryEntry("GC://" + RootDomain);
			}

			DirectorySearcher loadsearcher = new DirectorySearcher(loadentry);

            loadsearcher.SearchScope = Scope;
            loadsearcher.Filter = LDAP;

            SearchResultCollection loadcolresult = loadsearcher.FindAll();

            // The array is sized from the result count and filled in enumeration order, with the
            // provider prefix stripped from each path before Prefix is applied.
            returnlist = new String[loadcolresult.Count];

            Int32 counter = 0;

            foreach (SearchResult loadresult in loadcolresult)
            {
                finalentry = loadresult.Path;

                if (finalentry.Contains("LDAP://"))
                {
                    finalentry = finalentry.Substring(7);
                }

                if (finalentry.Contains("GC://"))
                {
                    finalentry = finalentry.Substring(5);
                }

                if (Prefix.Length > 0)
                    returnlist[counter] = Prefix + finalentry;
                else
                    returnlist[counter] = finalentry;

                counter++;
            }

            // SearchResultCollection holds unmanaged resources, so it is disposed along with the
            // searcher and entry once the paths have been copied out.
            loadcolresult.Dispose();
            loadsearcher.Dispose();
            loadentry.Dispose();
            return returnlist;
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
    /// Removes line breaks so the message prints on one line. The stored message is changed in
    /// place.
    /// </summary>
    public String GetLastErrorMessage()
    {
        m_ErrorMessage = m_ErrorMessage.Replace("\n","");
        m_ErrorMessage = m_ErrorMessage.Replace("\r", "");
        return m_ErrorMessage;
    }

    /// <summary>
    /// 0 means the last reset call succeeded. Any other value is the code stored by the most recent
    /// failure.
    /// </summary>
    public int GetLastError()
    {
        return m_iError;
    }

}
