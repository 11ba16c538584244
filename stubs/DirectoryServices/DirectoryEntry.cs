// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. This file: DirectoryEntry with its property cache, children and
// security, and the enums of its settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    [Flags]
    public enum AuthenticationTypes
    {
        None = 0,
        Secure = 1,
        Encryption = 2,
        SecureSocketsLayer = 2,
        ReadonlyServer = 4,
        Anonymous = 16,
        FastBind = 32,
        Signing = 64,
        Sealing = 128,
        Delegation = 256,
        ServerBind = 512,
    }

    /// <summary>
    /// One directory object. Nothing is sent until the cache is needed: RefreshCache, the first
    /// read of Properties, CommitChanges, DeleteTree, Invoke or ObjectSecurity bind and talk to
    /// the server the path names.
    /// </summary>
    public class DirectoryEntry : IDisposable
    {
        string m_path = "";
        AdsPath m_parsed = new AdsPath();
        PropertyCollection m_properties;
        bool m_loaded;
        bool m_isNew;
        ActiveDirectorySecurity m_security;

        public DirectoryEntry() { }

        public DirectoryEntry(string path)
        {
            Path = path;
        }

        public DirectoryEntry(string path, string username, string password)
        {
            Path = path;
            Username = username;
            Password = password;
        }

        public string Path
        {
            get { return m_path; }
            set
            {
                m_path = value ?? "";
                m_parsed = AdsPath.Parse(m_path);
                m_properties = null;
                m_loaded = false;
                m_security = null;
            }
        }

        public string Username { get; set; }

        public string Password { internal get; set; }

        public AuthenticationTypes AuthenticationType { get; set; } = AuthenticationTypes.Secure;

        internal AdsPath Parsed => m_parsed;

        internal LdapSession Session() => LdapSession.Get(m_parsed, Username, Password);

        /// <summary>The object's DN on the wire: an empty LDAP DN is the default naming context, rootDSE is "".</summary>
        internal string LdapDn
        {
            get
            {
                if (m_parsed.IsRootDse)
                    return "";
                if (m_parsed.Dn.Length == 0 && !m_parsed.IsGC)
                    return Session().RootDse("defaultNamingContext") ?? "";
                return m_parsed.Dn;
            }
        }

        public PropertyCollection Properties
        {
            get
            {
                if (m_properties == null)
                    m_properties = new PropertyCollection(this);
                return m_properties;
            }
        }

        public DirectoryEntries Children => new DirectoryEntries(this);

        /// <summary>Loads every attribute of the object, discarding uncommitted changes.</summary>
        public void RefreshCache()
        {
            if (m_isNew)
                return;
            LdapSession s = Session();
            LdapEntry e = s.Read(LdapDn, new[] { "*" });
            Properties.Replace(Typed(s, e));
            m_loaded = true;
        }

        /// <summary>Loads the named attributes (constructed ones such as allowedChildClasses too).</summary>
        public void RefreshCache(string[] propertyNames)
        {
            if (m_isNew || propertyNames == null || propertyNames.Length == 0)
                return;
            LdapSession s = Session();
            LdapEntry e = s.Read(LdapDn, propertyNames);
            Dictionary<string, List<object>> values = Typed(s, e);
            foreach (string name in propertyNames)
            {
                List<object> v;
                if (!values.TryGetValue(name, out v))
                    v = new List<object>();
                Properties.Set(name, v);
            }
        }

        /// <summary>The implicit load on first use, keeping what the caller already changed.</summary>
        internal void EnsureLoaded()
        {
            if (m_loaded || m_isNew)
                return;
            LdapSession s = Session();
            LdapEntry e = s.Read(LdapDn, new[] { "*" });
            Properties.Merge(Typed(s, e));
            m_loaded = true;
        }

        Dictionary<string, List<object>> Typed(LdapSession s, LdapEntry e)
        {
            Dictionary<string, List<object>> d = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);
            if (e == null)
                return d;
            foreach (LdapAttribute a in e.getAttributeSet())
                d[a.Name] = Schema.Values(s, a, m_parsed.IsRootDse);
            return d;
        }

        /// <summary>Writes the changed properties (replace; an emptied one is removed), creates a
        /// new child, and writes the DACL when ObjectSecurity was changed.</summary>
        public void CommitChanges()
        {
            LdapSession s = Session();
            string dn = LdapDn;
            if (m_isNew)
            {
                LdapAttributeSet set = new LdapAttributeSet();
                foreach (PropertyValueCollection p in Properties.All)
                    if (p.Count > 0)
                        set.Add(Schema.ToLdap(p.PropertyName, p.Items));
                s.Run(c => c.Add(new LdapEntry(dn, set), LdapSession.Constraints()));
                m_isNew = false;
                m_loaded = false;
                Properties.ClearChanges();
            }
            else
            {
                List<LdapModification> mods = new List<LdapModification>();
                foreach (PropertyValueCollection p in Properties.All)
                    if (p.Changed)
                        mods.Add(new LdapModification(LdapModification.REPLACE, Schema.ToLdap(p.PropertyName, p.Items)));
                if (mods.Count > 0)
                {
                    s.Run(c => c.Modify(dn, mods.ToArray(), LdapSession.Constraints()));
                    Properties.ClearChanges();
                }
            }
            if (m_security != null && m_security.Modified)
            {
                byte[] sd = m_security.GetSecurityDescriptorBinaryForm();
                LdapModification mod = new LdapModification(LdapModification.REPLACE, new LdapAttribute("nTSecurityDescriptor", Ber.ToSbytes(sd)));
                s.Run(c => c.Modify(dn, mod, LdapSession.Constraints(Ber.SdFlags(4))));
                m_security.Modified = false;
            }
        }

        /// <summary>Deletes the object and everything below it (tree delete control, or leaf by leaf).</summary>
        public void DeleteTree()
        {
            if (m_isNew)
                throw new InvalidOperationException("The object has not been created in the directory.");
            LdapSession s = Session();
            string dn = LdapDn;
            try
            {
                s.Run(c => c.Delete(dn, LdapSession.Constraints(new LdapControl(LdapSession.OidTreeDelete, true, null))));
            }
            catch (DirectoryServicesCOMException e) when (e.InnerException is LdapException le &&
                (le.ResultCode == LdapException.UNAVAILABLE_CRITICAL_EXTENSION || le.ResultCode == LdapException.NOT_ALLOWED_ON_NONLEAF
                 || le.ResultCode == LdapException.UNWILLING_TO_PERFORM))
            {
                List<LdapEntry> all = s.Search(dn, LdapConnection.SCOPE_SUB, "(objectClass=*)", new[] { "1.1" }, 0, 500, null);
                all.Sort((a, b) => b.DN.Length.CompareTo(a.DN.Length));
                foreach (LdapEntry e2 in all)
                    s.Run(c => c.Delete(e2.DN, LdapSession.Constraints()));
            }
        }

        /// <summary>
        /// The ADSI methods the code calls: "SetPassword" (writes unicodePwd over LDAPS, which the
        /// server requires for passwords). Errors come wrapped in TargetInvocationException, as
        /// they do through the COM dispatch on Windows.
        /// </summary>
        public object Invoke(string methodName, params object[] args)
        {
            try
            {
                if (string.Equals(methodName, "SetPassword", StringComparison.OrdinalIgnoreCase))
                {
                    object arg = args != null && args.Length > 0 ? args[0] : null;
                    if (arg is object[] inner && inner.Length > 0)
                        arg = inner[0];
                    LdapsPassword.Set(m_parsed.Host, Username, Password, LdapDn, arg?.ToString() ?? "");
                    return null;
                }
                // Every method name except SetPassword fails here with NotSupportedException,
                // wrapped as below. The framework forwards any name to the bound ADSI object.
                throw new NotSupportedException("The stand-in directory does not implement the ADSI method " + methodName + ".");
            }
            catch (Exception e)
            {
                throw new TargetInvocationException(e);
            }
        }

        /// <summary>The object's security descriptor (owner, group and DACL), read once; changes go out with CommitChanges.</summary>
        public ActiveDirectorySecurity ObjectSecurity
        {
            get
            {
                if (m_security == null)
                {
                    byte[] sd = null;
                    if (!m_isNew)
                    {
                        LdapSession s = Session();
                        LdapEntry e = s.Read(LdapDn, new[] { "nTSecurityDescriptor" }, Ber.SdFlags(7));
                        LdapAttribute a = e?.getAttribute("nTSecurityDescriptor");
                        if (a != null)
                            sd = Ber.ToBytes(a.ByteValue);
                    }
                    m_security = new ActiveDirectorySecurity(sd, this);
                }
                return m_security;
            }
        }

        internal static DirectoryEntry NewChild(DirectoryEntry parent, string name, string schemaClassName)
        {
            string dn = name + (parent.LdapDn.Length > 0 ? "," + parent.LdapDn : "");
            DirectoryEntry child = new DirectoryEntry(parent.m_parsed.PathFor(dn), parent.Username, parent.Password);
            child.AuthenticationType = parent.AuthenticationType;
            child.m_isNew = true;
            child.Properties["objectClass"].Value = schemaClassName;
            return child;
        }

        /// <summary>
        /// This body is empty, whereas the framework's Close releases the bound ADSI object.
        /// Sessions obtained through LdapSession.Get are left as they are.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Dispose only calls Close. DirectoryEntry here implements IDisposable directly and is not
        /// a Component as it is in the framework.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>The children of an entry; Add makes a new child that CommitChanges creates.</summary>
    public class DirectoryEntries
    {
        readonly DirectoryEntry m_parent;

        internal DirectoryEntries(DirectoryEntry parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// Add is the only member of this DirectoryEntries. The framework's class also enumerates
        /// children and offers Find and Remove.
        /// </summary>
        public DirectoryEntry Add(string name, string schemaClassName) => DirectoryEntry.NewChild(m_parent, name, schemaClassName);
    }

    /// <summary>The property cache of an entry; names are case-insensitive.</summary>
    public class PropertyCollection
    {
        /// <summary>
        /// The indexer is the only public member here. The framework's PropertyCollection also has
        /// Count, PropertyNames, Values and Contains.
        /// </summary>
        readonly DirectoryEntry m_entry;
        readonly Dictionary<string, PropertyValueCollection> m_values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal PropertyCollection(DirectoryEntry entry)
        {
            m_entry = entry;
        }

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection p;
                if (m_values.TryGetValue(propertyName, out p))
                    return p;
                m_entry.EnsureLoaded();
                if (!m_values.TryGetValue(propertyName, out p))
                {
                    p = new PropertyValueCollection(propertyName, new List<object>());
                    m_values[propertyName] = p;
                }
                return p;
            }
        }

        internal IEnumerable<PropertyValueCollection> All => m_values.Values;

        internal void Replace(Dictionary<string, List<object>> values)
        {
            m_values.Clear();
            foreach (KeyValuePair<string, List<object>> kv in values)
                m_values[kv.Key] = new PropertyValueCollection(kv.Key, kv.Value);
        }

        internal void Merge(Dictionary<string, List<object>> values)
        {
            foreach (KeyValuePair<string, List<object>> kv in values)
                if (!m_values.ContainsKey(kv.Key))
                    m_values[kv.Key] = new PropertyValueCollection(kv.Key, kv.Value);
        }

        internal void Set(string name, List<object> values) => m_values[name] = new PropertyValueCollection(name, values);

        internal void ClearChanges()
        {
            foreach (PropertyValueCollection p in m_values.Values)
                p.Changed = false;
        }
    }

    /// <summary>The values of one property: Value is null, the single value, or object[] for several.</summary>
    public class PropertyValueCollection : IEnumerable
    {
        /// <summary>
        /// The framework's PropertyValueCollection derives from CollectionBase and also offers
        /// Remove, Insert, Contains and AddRange. This one has only the indexer, Value, Add, Clear
        /// and enumeration.
        /// </summary>
        readonly List<object> m_items;

        internal PropertyValueCollection(string name, List<object> items)
        {
            PropertyName = name;
            m_items = items;
        }

        public string PropertyName { get; }

        internal bool Changed { get; set; }

        internal List<object> Items => m_items;

        public int Count => m_items.Count;

        public object this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; Changed = true; }
        }

        public object Value
        {
            get
            {
                if (m_items.Count == 0) return null;
                if (m_items.Count == 1) return m_items[0];
                return m_items.ToArray();
            }
            set
            {
                m_items.Clear();
                if (value is IEnumerable many && !(value is string) && !(value is byte[]))
                {
                    foreach (object o in many)
                        if (o != null)
                            m_items.Add(o);
                }
                else if (value != null)
                    m_items.Add(value);
                Changed = true;
            }
        }

        public int Add(object value)
        {
            m_items.Add(value);
            Changed = true;
            return m_items.Count - 1;
        }

        public void Clear()
        {
            m_items.Clear();
            Changed = true;
        }

        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }
}
