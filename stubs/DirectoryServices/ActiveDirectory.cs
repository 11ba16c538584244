// Stand-in for the framework's System.DirectoryServices.ActiveDirectory for this project, speaking
// LDAP through Novell.Directory.Ldap. Forest, domains, domain controllers, global catalogs, the
// computer's site and trusts, read from the directory: rootDSE, crossRef objects in
// CN=Partitions, server and nTDSDSA objects under CN=Sites, trustedDomain objects in CN=System.
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;

namespace System.DirectoryServices.ActiveDirectory
{
    public enum DirectoryContextType
    {
        Domain = 0,
        Forest = 1,
        DirectoryServer = 2,
        ConfigurationSet = 3,
        ApplicationPartition = 4,
    }

    public enum TrustType
    {
        TreeRoot = 0,
        ParentChild = 1,
        CrossLink = 2,
        External = 3,
        Forest = 4,
        Kerberos = 5,
        Unknown = 6,
    }

    public enum TrustDirection
    {
        Inbound = 1,
        Outbound = 2,
        Bidirectional = 3,
    }

    /// <summary>Which forest, domain or server to ask, and as whom (no user name: the current user, see Settings).</summary>
    public class DirectoryContext
    {
        /// <summary>
        /// This constructor accepts any context type, whereas the framework's DirectoryContext
        /// constructor without a name throws an ArgumentException unless the type is Domain or
        /// Forest.
        /// </summary>
        public DirectoryContext(DirectoryContextType contextType) : this(contextType, null, null, null) { }

        public DirectoryContext(DirectoryContextType contextType, string name) : this(contextType, name, null, null) { }

        public DirectoryContext(DirectoryContextType contextType, string username, string password) : this(contextType, null, username, password) { }

        public DirectoryContext(DirectoryContextType contextType, string name, string username, string password)
        {
            ContextType = contextType;
            // A null or empty name is quietly treated as no name here; the framework's constructor
            // that takes a name throws when that name is null or empty.
            Name = string.IsNullOrEmpty(name) ? null : name;
            UserName = string.IsNullOrEmpty(username) ? null : username;
            Password = password;
        }

        public DirectoryContextType ContextType { get; }

        public string Name { get; }

        public string UserName { get; }

        internal string Password { get; }
    }

    [Serializable]
    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException() { }

        public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }

        public ActiveDirectoryObjectNotFoundException(string message, Type type, string name) : base(message)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; }

        public string Name { get; }
    }

    /// <summary>A server (null: the settings' server) and the account to read it with.</summary>
    internal sealed class Ctx
    {
        public readonly string Server;
        public readonly string User;
        public readonly string Password;

        public Ctx(string server, string user, string password)
        {
            Server = server;
            User = user;
            Password = password;
        }

        public Ctx At(string server) => new Ctx(server, User, Password);

        public static Ctx From(DirectoryContext c) => new Ctx(c.Name, c.UserName, c.Password);

        public string Path(string dn) => "LDAP://" + (Server != null ? Server + "/" : "") + dn.Replace("/", "\\/");

        public DirectoryEntry Entry(string dn) => new DirectoryEntry(Path(dn), User, Password);

        public string RootDse(string attribute)
        {
            DirectoryEntry e = Entry("rootDSE");
            try
            {
                e.RefreshCache(new[] { attribute });
            }
            catch (DirectoryServicesCOMException ex) when (ex.ErrorCode == unchecked((int)0x8007203A))
            {
                throw new ActiveDirectoryObjectNotFoundException("The specified directory (" + (Server ?? Settings.Server) + ") does not exist or cannot be contacted.", typeof(Domain), Server);
            }
            return e.Properties[attribute].Value as string;
        }

        public List<KeyValuePair<string, Dictionary<string, string[]>>> Search(string baseDn, SearchScope scope, string filter, params string[] attrs)
        {
            DirectorySearcher s = new DirectorySearcher(Entry(baseDn)) { SearchScope = scope, Filter = filter, PageSize = 500 };
            return s.FindEntries(attrs);
        }

        static string First(Dictionary<string, string[]> d, string name) =>
            d.TryGetValue(name, out string[] v) && v.Length > 0 ? v[0] : null;

        /// <summary>The forest's domains: crossRef objects that carry a NetBIOS name.</summary>
        public List<CrossRef> CrossRefs()
        {
            string config = RootDse("configurationNamingContext");
            List<CrossRef> list = new List<CrossRef>();
            foreach (var e in Search("CN=Partitions," + config, SearchScope.OneLevel, "(&(objectClass=crossRef)(nETBIOSName=*))", "nCName", "dnsRoot", "nETBIOSName"))
                list.Add(new CrossRef { NcName = First(e.Value, "nCName"), DnsRoot = First(e.Value, "dnsRoot"), NetBios = First(e.Value, "nETBIOSName") });
            return list;
        }

        /// <summary>The forest's directory servers (nTDSDSA objects and their server objects).</summary>
        public List<Dsa> Dsas()
        {
            string sites = "CN=Sites," + RootDse("configurationNamingContext");
            Dictionary<string, string> hostNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var e in Search(sites, SearchScope.Subtree, "(objectClass=server)", "dNSHostName"))
                hostNames[e.Key] = First(e.Value, "dNSHostName");
            List<Dsa> list = new List<Dsa>();
            foreach (var e in Search(sites, SearchScope.Subtree, "(objectClass=nTDSDSA)", "options", "hasMasterNCs", "msDS-hasMasterNCs"))
            {
                Dsa d = new Dsa { ServerDn = Dn.Parent(e.Key) };
                string host;
                d.Name = hostNames.TryGetValue(d.ServerDn, out host) && host != null ? host : Dn.RdnValue(d.ServerDn);
                int options;
                d.IsGC = int.TryParse(First(e.Value, "options"), out options) && (options & 1) != 0;
                foreach (string attr in new[] { "hasMasterNCs", "msDS-hasMasterNCs" })
                    if (e.Value.TryGetValue(attr, out string[] ncs))
                        d.NamingContexts.AddRange(ncs);
                list.Add(d);
            }
            return list;
        }
    }

    internal sealed class CrossRef
    {
        public string NcName, DnsRoot, NetBios;
    }

    internal sealed class Dsa
    {
        public string Name, ServerDn;
        public bool IsGC;
        public List<string> NamingContexts = new List<string>();

        public bool Hosts(string dn) => NamingContexts.Exists(nc => Dn.Same(nc, dn));
    }

    public class Forest : IDisposable
    {
        readonly Ctx m_ctx;
        readonly string m_rootDn;

        Forest(Ctx ctx, string rootDn)
        {
            m_ctx = ctx;
            m_rootDn = rootDn;
        }

        public static Forest GetForest(DirectoryContext context)
        {
            if (context.ContextType != DirectoryContextType.Forest && context.ContextType != DirectoryContextType.DirectoryServer)
                throw new ArgumentException("The context type must be Forest or DirectoryServer.", nameof(context));
            Ctx ctx = Ctx.From(context);
            string root = ctx.RootDse("rootDomainNamingContext");
            if (root == null)
                throw new ActiveDirectoryObjectNotFoundException("The specified forest does not exist or cannot be contacted.", typeof(Forest), context.Name);
            return new Forest(ctx, root);
        }

        public static Forest GetCurrentForest() => GetForest(new DirectoryContext(DirectoryContextType.Forest));

        public string Name => Dn.ToDns(m_rootDn);

        public DomainCollection Domains
        {
            get
            {
                DomainCollection list = new DomainCollection();
                foreach (CrossRef cr in m_ctx.CrossRefs())
                    list.Add(new Domain(m_ctx.At(m_ctx.Server ?? cr.DnsRoot), cr.NcName, cr.DnsRoot));
                return list;
            }
        }

        public Domain RootDomain => new Domain(m_ctx, m_rootDn, Dn.ToDns(m_rootDn));

        public override string ToString() => Name;

        /// <summary>
        /// Dispose does nothing in this stub, unlike the framework's Forest, Domain and
        /// DomainController, which release the directory bindings they hold.
        /// </summary>
        public void Dispose() { }
    }

    public class Domain : IDisposable
    {
        readonly Ctx m_ctx;
        readonly string m_dn;

        internal Domain(Ctx ctx, string dn, string name)
        {
            m_ctx = ctx;
            m_dn = dn;
            Name = string.IsNullOrEmpty(name) ? Dn.ToDns(dn) : name;
        }

        /// <summary>A domain by DNS or NetBIOS name (Domain context), or the domain a server holds (DirectoryServer context).</summary>
        public static Domain GetDomain(DirectoryContext context)
        {
            Ctx ctx = Ctx.From(context);
            switch (context.ContextType)
            {
                case DirectoryContextType.Domain:
                    if (context.Name == null)
                        return ServerDomain(ctx);
                    foreach (CrossRef cr in ctx.CrossRefs())
                        if (string.Equals(cr.DnsRoot, context.Name, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(cr.NetBios, context.Name, StringComparison.OrdinalIgnoreCase))
                            return new Domain(ctx, cr.NcName, cr.DnsRoot);
                    throw new ActiveDirectoryObjectNotFoundException("The specified domain does not exist or cannot be contacted.", typeof(Domain), context.Name);
                case DirectoryContextType.DirectoryServer:
                    return ServerDomain(ctx);
                default:
                    throw new ArgumentException("The context type must be Domain or DirectoryServer.", nameof(context));
            }
        }

        static Domain ServerDomain(Ctx ctx)
        {
            string dn = ctx.RootDse("defaultNamingContext");
            if (dn == null)
                throw new ActiveDirectoryObjectNotFoundException("The specified domain does not exist or cannot be contacted.", typeof(Domain), ctx.Server);
            return new Domain(ctx, dn, null);
        }

        /// <summary>The domain of this computer: the one the settings' server holds.</summary>
        public static Domain GetComputerDomain() => ServerDomain(new Ctx(null, null, null));

        public string Name { get; }

        public DomainControllerCollection DomainControllers
        {
            get
            {
                DomainControllerCollection list = new DomainControllerCollection();
                foreach (Dsa d in m_ctx.Dsas())
                    if (d.Hosts(m_dn))
                        list.Add(new DomainController(m_ctx.At(d.Name), d));
                return list;
            }
        }

        /// <summary>The domains directly below this one.</summary>
        public DomainCollection Children
        {
            get
            {
                DomainCollection list = new DomainCollection();
                foreach (CrossRef cr in m_ctx.CrossRefs())
                    if (cr.NcName != null && Dn.Same(Dn.Parent(cr.NcName), m_dn))
                        list.Add(new Domain(m_ctx.At(cr.DnsRoot), cr.NcName, cr.DnsRoot));
                return list;
            }
        }

        /// <summary>The domain's head object, at LDAP://&lt;server&gt;/&lt;domain DN&gt;.</summary>
        public DirectoryEntry GetDirectoryEntry() => m_ctx.At(m_ctx.Server ?? Name).Entry(m_dn);

        public TrustRelationshipInformationCollection GetAllTrustRelationships()
        {
            TrustRelationshipInformationCollection list = new TrustRelationshipInformationCollection();
            foreach (var e in m_ctx.Search("CN=System," + m_dn, SearchScope.OneLevel, "(objectClass=trustedDomain)",
                "trustPartner", "trustDirection", "trustType", "trustAttributes"))
            {
                string partner = e.Value.TryGetValue("trustPartner", out string[] p) && p.Length > 0 ? p[0] : Dn.RdnValue(e.Key);
                int direction = Int(e.Value, "trustDirection"), type = Int(e.Value, "trustType"), attributes = Int(e.Value, "trustAttributes");
                TrustType t;
                // Trusts within the forest come out only as ParentChild or TreeRoot, and this stub
                // never gives CrossLink or Unknown; the framework reports shortcut trusts within a
                // forest as CrossLink.
                if ((attributes & 0x20) != 0)
                    t = partner.EndsWith("." + Name, StringComparison.OrdinalIgnoreCase) || Name.EndsWith("." + partner, StringComparison.OrdinalIgnoreCase)
                        ? TrustType.ParentChild : TrustType.TreeRoot;
                else if ((attributes & 0x8) != 0)
                    t = TrustType.Forest;
                else if (type == 3)
                    t = TrustType.Kerberos;
                else
                    t = TrustType.External;
                list.Add(new TrustRelationshipInformation(Name, partner, t, (TrustDirection)direction));
            }
            return list;
        }

        static int Int(Dictionary<string, string[]> d, string name) =>
            d.TryGetValue(name, out string[] v) && v.Length > 0 && int.TryParse(v[0], out int i) ? i : 0;

        public override string ToString() => Name;

        public void Dispose() { }
    }

    public class DomainController : IDisposable
    {
        internal readonly Ctx m_ctx;
        readonly Dsa m_dsa;

        internal DomainController(Ctx ctx, Dsa dsa)
        {
            m_ctx = ctx;
            m_dsa = dsa;
        }

        /// <summary>The server's DNS host name.</summary>
        public string Name => m_dsa.Name;

        public bool IsGlobalCatalog() => m_dsa.IsGC;

        /// <summary>The server object in the configuration partition.</summary>
        public DirectoryEntry GetDirectoryEntry() => m_ctx.Entry(m_dsa.ServerDn);

        public override string ToString() => Name;

        public void Dispose() { }
    }

    public class GlobalCatalog : DomainController
    {
        internal GlobalCatalog(Ctx ctx, Dsa dsa) : base(ctx, dsa) { }

        public static GlobalCatalogCollection FindAll(DirectoryContext context)
        {
            Ctx ctx = Ctx.From(context);
            GlobalCatalogCollection list = new GlobalCatalogCollection();
            foreach (Dsa d in ctx.Dsas())
                if (d.IsGC)
                    list.Add(new GlobalCatalog(ctx.At(d.Name), d));
            return list;
        }
    }

    public class ActiveDirectorySite : IDisposable
    {
        readonly Ctx m_ctx;
        readonly string m_siteDn;

        ActiveDirectorySite(Ctx ctx, string siteDn)
        {
            m_ctx = ctx;
            m_siteDn = siteDn;
        }

        /// <summary>The site of the settings' server (the computer's own DC).</summary>
        public static ActiveDirectorySite GetComputerSite()
        {
            // The framework asks the local computer for its own site, whereas this stub takes the
            // site holding the server object named by the settings' server's rootDSE serverName.
            Ctx ctx = new Ctx(null, null, null);
            string server = ctx.RootDse("serverName");
            if (server == null)
                throw new ActiveDirectoryObjectNotFoundException("The computer's site could not be found.", typeof(ActiveDirectorySite), null);
            return new ActiveDirectorySite(ctx, Dn.Parent(Dn.Parent(server)));
        }

        public string Name => Dn.RdnValue(m_siteDn);

        /// <summary>The domains whose directory servers are in this site.</summary>
        public DomainCollection Domains
        {
            get
            {
                List<Dsa> dsas = m_ctx.Dsas().FindAll(d => d.ServerDn.EndsWith(m_siteDn, StringComparison.OrdinalIgnoreCase));
                DomainCollection list = new DomainCollection();
                foreach (CrossRef cr in m_ctx.CrossRefs())
                    if (dsas.Exists(d => d.Hosts(cr.NcName)))
                        list.Add(new Domain(m_ctx.At(m_ctx.Server ?? cr.DnsRoot), cr.NcName, cr.DnsRoot));
                return list;
            }
        }

        public override string ToString() => Name;

        public void Dispose() { }
    }

    public class TrustRelationshipInformation
    {
        internal TrustRelationshipInformation(string source, string target, TrustType type, TrustDirection direction)
        {
            SourceName = source;
            TargetName = target;
            TrustType = type;
            TrustDirection = direction;
        }

        public string SourceName { get; }

        public string TargetName { get; }

        public TrustType TrustType { get; }

        public TrustDirection TrustDirection { get; }
    }

    /// <summary>
    /// Only an indexer and Count are offered on these collections here, while the framework's
    /// versions also have Contains, IndexOf and CopyTo.
    /// </summary>
    public class DomainCollection : ReadOnlyCollectionBase
    {
        internal DomainCollection() { }

        internal void Add(Domain d) => InnerList.Add(d);

        public Domain this[int index] => (Domain)InnerList[index];
    }

    public class DomainControllerCollection : ReadOnlyCollectionBase
    {
        internal DomainControllerCollection() { }

        internal void Add(DomainController d) => InnerList.Add(d);

        public DomainController this[int index] => (DomainController)InnerList[index];
    }

    public class GlobalCatalogCollection : ReadOnlyCollectionBase
    {
        internal GlobalCatalogCollection() { }

        internal void Add(GlobalCatalog g) => InnerList.Add(g);

        public GlobalCatalog this[int index] => (GlobalCatalog)InnerList[index];
    }

    public class TrustRelationshipInformationCollection : ReadOnlyCollectionBase
    {
        internal TrustRelationshipInformationCollection() { }

        internal void Add(TrustRelationshipInformation t) => InnerList.Add(t);

        public TrustRelationshipInformation this[int index] => (TrustRelationshipInformation)InnerList[index];
    }
}
