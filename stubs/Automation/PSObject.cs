// Stand-in for PowerShell's System.Management.Automation (PSObject, PSCredential): only the
// members this project calls. Property names are case-insensitive, as in PowerShell.
using System.Collections.Generic;
using System.Net;
using System.Security;

namespace System.Management.Automation
{
    public class PSMemberInfo
    {
        public PSMemberInfo(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; set; }
    }

    public class PSMemberInfoCollection<T> where T : PSMemberInfo
    {
        private readonly Dictionary<string, T> m_members = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
        internal void Add(T member) { m_members[member.Name] = member; }
        /// <summary>An unknown name gives null, as PowerShell does.</summary>
        public T this[string name] { get { T m; return m_members.TryGetValue(name, out m) ? m : null; } }
    }

    public class PSObject
    {
        /// <summary>
        /// In PowerShell, Members exposes the base object's properties and a null object throws.
        /// Here Members starts empty and null is accepted.
        /// </summary>
        public PSObject(object obj) { BaseObject = obj; Members = new PSMemberInfoCollection<PSMemberInfo>(); }
        public object BaseObject { get; private set; }
        public PSMemberInfoCollection<PSMemberInfo> Members { get; private set; }
        public override string ToString() { return BaseObject == null ? "" : BaseObject.ToString(); }
    }

    public sealed class PSCredential
    {
        public PSCredential(string userName, SecureString password) { UserName = userName; Password = password; }
        public string UserName { get; private set; }
        public SecureString Password { get; private set; }
        internal string PlainPassword { get { return new NetworkCredential("", Password).Password; } }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }
}
