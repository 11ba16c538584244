// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. This file: an object's security descriptor (nTSecurityDescriptor) as
// ActiveDirectorySecurity with its access rules, built on System.Security.AccessControl's raw
// descriptor and ACL types. Mono's runtime maps only well-known accounts between names and SIDs:
// as .NET does for an identity the machine cannot map, rules asked for by NTAccount carry the
// SecurityIdentifier of the other accounts, and an NTAccount handed in is resolved to its SID
// through the directory (sAMAccountName / userPrincipalName to objectSid).
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    [Flags]
    public enum ActiveDirectoryRights
    {
        CreateChild = 0x1,
        DeleteChild = 0x2,
        ListChildren = 0x4,
        Self = 0x8,
        ReadProperty = 0x10,
        WriteProperty = 0x20,
        DeleteTree = 0x40,
        ListObject = 0x80,
        ExtendedRight = 0x100,
        Delete = 0x10000,
        ReadControl = 0x20000,
        GenericExecute = 0x20004,
        GenericWrite = 0x20028,
        GenericRead = 0x20094,
        WriteDacl = 0x40000,
        WriteOwner = 0x80000,
        GenericAll = 0xF01FF,
        Synchronize = 0x100000,
        AccessSystemSecurity = 0x1000000,
    }

    public enum ActiveDirectorySecurityInheritance
    {
        None = 0,
        All = 1,
        Descendents = 2,
        SelfAndChildren = 3,
        Children = 4,
    }

    public class ActiveDirectoryAccessRule : ObjectAccessRule
    {
        /// <summary>
        /// The framework's constructor keeps the identity as given. This one translates it first,
        /// and for an account the runtime cannot map it queries the directory, so it can throw
        /// IdentityNotMappedException while the rule is being built.
        /// </summary>
        public ActiveDirectoryAccessRule(IdentityReference identity, ActiveDirectoryRights adRights, AccessControlType type, ActiveDirectorySecurityInheritance inheritanceType)
            : base(Translator.Mappable(identity), (int)adRights, false, Inheritance(inheritanceType), Propagation(inheritanceType), Guid.Empty, Guid.Empty, type)
        {
        }

        internal ActiveDirectoryAccessRule(IdentityReference identity, int accessMask, AccessControlType type, Guid objectType,
            bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, Guid inheritedObjectType)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, objectType, inheritedObjectType, type)
        {
        }

        public ActiveDirectoryRights ActiveDirectoryRights => (ActiveDirectoryRights)AccessMask;

        public ActiveDirectorySecurityInheritance InheritanceType
        {
            get
            {
                if ((InheritanceFlags & InheritanceFlags.ContainerInherit) == 0)
                    return ActiveDirectorySecurityInheritance.None;
                bool inheritOnly = (PropagationFlags & PropagationFlags.InheritOnly) != 0;
                bool noPropagate = (PropagationFlags & PropagationFlags.NoPropagateInherit) != 0;
                if (inheritOnly)
                    return noPropagate ? ActiveDirectorySecurityInheritance.Children : ActiveDirectorySecurityInheritance.Descendents;
                return noPropagate ? ActiveDirectorySecurityInheritance.SelfAndChildren : ActiveDirectorySecurityInheritance.All;
            }
        }

        static InheritanceFlags Inheritance(ActiveDirectorySecurityInheritance t) =>
            t == ActiveDirectorySecurityInheritance.None ? InheritanceFlags.None : InheritanceFlags.ContainerInherit;

        static PropagationFlags Propagation(ActiveDirectorySecurityInheritance t)
        {
            switch (t)
            {
                case ActiveDirectorySecurityInheritance.Descendents: return PropagationFlags.InheritOnly;
                case ActiveDirectorySecurityInheritance.SelfAndChildren: return PropagationFlags.NoPropagateInherit;
                case ActiveDirectorySecurityInheritance.Children: return PropagationFlags.InheritOnly | PropagationFlags.NoPropagateInherit;
                default: return PropagationFlags.None;
            }
        }
    }

    /// <summary>
    /// The DACL of one object. Changes stay here until the owning entry's CommitChanges writes
    /// the DACL back (SD flags control, DACL only, so a non-owner with WRITE_DAC can do it).
    /// </summary>
    public class ActiveDirectorySecurity
    {
        /// <summary>
        /// Unlike the framework, where ActiveDirectorySecurity derives from
        /// DirectoryObjectSecurity, this class stands alone, so inherited members such as
        /// AccessRuleFactory, SetOwner or GetSecurityDescriptorSddlForm are not available here.
        /// </summary>
        RawSecurityDescriptor m_sd;
        readonly DirectoryEntry m_entry;
        internal bool Modified;

        public ActiveDirectorySecurity() : this(null, null) { }

        internal ActiveDirectorySecurity(byte[] sd, DirectoryEntry entry)
        {
            m_entry = entry;
            if (sd != null && sd.Length > 0)
                m_sd = new RawSecurityDescriptor(sd, 0);
            else
                m_sd = new RawSecurityDescriptor(ControlFlags.DiscretionaryAclPresent | ControlFlags.SelfRelative, null, null, null,
                    new RawAcl(GenericAcl.AclRevisionDS, 0));
            if (m_sd.DiscretionaryAcl == null)
                m_sd.DiscretionaryAcl = new RawAcl(GenericAcl.AclRevisionDS, 0);
        }

        RawAcl Dacl => m_sd.DiscretionaryAcl;

        public byte[] GetSecurityDescriptorBinaryForm()
        {
            byte[] b = new byte[m_sd.BinaryLength];
            m_sd.GetBinaryForm(b, 0);
            return b;
        }

        /// <summary>
        /// Any targetType other than NTAccount gives SecurityIdentifier identities here. The
        /// framework rejects a type that is neither NTAccount nor SecurityIdentifier with an
        /// ArgumentException.
        /// </summary>
        public AuthorizationRuleCollection GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType)
        {
            AuthorizationRuleCollection rules = new AuthorizationRuleCollection();
            foreach (GenericAce ace in Dacl)
            {
                bool inherited = (ace.AceFlags & AceFlags.Inherited) != 0;
                if (inherited ? !includeInherited : !includeExplicit)
                    continue;
                SecurityIdentifier sid;
                int mask;
                AccessControlType type;
                Guid objectType = Guid.Empty, inheritedObjectType = Guid.Empty;
                if (ace is CommonAce common)
                {
                    if (common.AceQualifier != AceQualifier.AccessAllowed && common.AceQualifier != AceQualifier.AccessDenied)
                        continue;
                    sid = common.SecurityIdentifier;
                    mask = common.AccessMask;
                    type = common.AceQualifier == AceQualifier.AccessAllowed ? AccessControlType.Allow : AccessControlType.Deny;
                }
                else if (ace is ObjectAce obj)
                {
                    if (obj.AceQualifier != AceQualifier.AccessAllowed && obj.AceQualifier != AceQualifier.AccessDenied)
                        continue;
                    sid = obj.SecurityIdentifier;
                    mask = obj.AccessMask;
                    type = obj.AceQualifier == AceQualifier.AccessAllowed ? AccessControlType.Allow : AccessControlType.Deny;
                    if ((obj.ObjectAceFlags & ObjectAceFlags.ObjectAceTypePresent) != 0)
                        objectType = obj.ObjectAceType;
                    if ((obj.ObjectAceFlags & ObjectAceFlags.InheritedObjectAceTypePresent) != 0)
                        inheritedObjectType = obj.InheritedObjectAceType;
                }
                else
                    continue;
                rules.AddRule(new ActiveDirectoryAccessRule(Translator.ToTarget(sid, targetType, m_entry), mask, type, objectType,
                    inherited, ace.InheritanceFlags, ace.PropagationFlags, inheritedObjectType));
            }
            return rules;
        }

        static AceFlags Flags(ObjectAccessRule rule)
        {
            AceFlags f = AceFlags.None;
            if ((rule.InheritanceFlags & InheritanceFlags.ContainerInherit) != 0) f |= AceFlags.ContainerInherit;
            if ((rule.InheritanceFlags & InheritanceFlags.ObjectInherit) != 0) f |= AceFlags.ObjectInherit;
            if ((rule.PropagationFlags & PropagationFlags.NoPropagateInherit) != 0) f |= AceFlags.NoPropagateInherit;
            if ((rule.PropagationFlags & PropagationFlags.InheritOnly) != 0) f |= AceFlags.InheritOnly;
            return f;
        }

        static bool IsObjectRule(ObjectAccessRule rule) => rule.ObjectType != Guid.Empty || rule.InheritedObjectType != Guid.Empty;

        static void AceParts(GenericAce ace, out SecurityIdentifier sid, out AceQualifier q, out Guid ot, out Guid iot)
        {
            ot = iot = Guid.Empty;
            if (ace is CommonAce c)
            {
                sid = c.SecurityIdentifier;
                q = c.AceQualifier;
            }
            else if (ace is ObjectAce o)
            {
                sid = o.SecurityIdentifier;
                q = o.AceQualifier;
                if ((o.ObjectAceFlags & ObjectAceFlags.ObjectAceTypePresent) != 0) ot = o.ObjectAceType;
                if ((o.ObjectAceFlags & ObjectAceFlags.InheritedObjectAceTypePresent) != 0) iot = o.InheritedObjectAceType;
            }
            else
            {
                sid = null;
                q = AceQualifier.SystemAudit;
            }
        }

        static GenericAce MakeAce(ActiveDirectoryAccessRule rule, SecurityIdentifier sid, int mask)
        {
            AceQualifier q = rule.AccessControlType == AccessControlType.Allow ? AceQualifier.AccessAllowed : AceQualifier.AccessDenied;
            if (!IsObjectRule(rule))
                return new CommonAce(Flags(rule), q, mask, sid, false, null);
            ObjectAceFlags of = ObjectAceFlags.None;
            if (rule.ObjectType != Guid.Empty) of |= ObjectAceFlags.ObjectAceTypePresent;
            if (rule.InheritedObjectType != Guid.Empty) of |= ObjectAceFlags.InheritedObjectAceTypePresent;
            return new ObjectAce(Flags(rule), q, mask, sid, of, rule.ObjectType, rule.InheritedObjectType, false, null);
        }

        /// <summary>Explicit ACEs of this rule's trustee, allow/deny kind, inheritance and object types.</summary>
        IEnumerable<int> Matching(ActiveDirectoryAccessRule rule, SecurityIdentifier sid, bool sameFlags)
        {
            AceQualifier q = rule.AccessControlType == AccessControlType.Allow ? AceQualifier.AccessAllowed : AceQualifier.AccessDenied;
            List<int> found = new List<int>();
            for (int i = 0; i < Dacl.Count; i++)
            {
                GenericAce ace = Dacl[i];
                if ((ace.AceFlags & AceFlags.Inherited) != 0)
                    continue;
                SecurityIdentifier s;
                AceQualifier aq;
                Guid ot, iot;
                AceParts(ace, out s, out aq, out ot, out iot);
                if (s == null || s != sid || aq != q)
                    continue;
                if (sameFlags && (ace.AceFlags != Flags(rule) || ot != rule.ObjectType || iot != rule.InheritedObjectType))
                    continue;
                found.Add(i);
            }
            return found;
        }

        /// <summary>Adds the rule in canonical order (explicit deny, explicit allow, inherited), merging with an equal ACE.</summary>
        public void AddAccessRule(ActiveDirectoryAccessRule rule)
        {
            SecurityIdentifier sid = Translator.ToSid(rule.IdentityReference, m_entry);
            int mask = (int)rule.ActiveDirectoryRights;
            foreach (int i in Matching(rule, sid, true))
            {
                GenericAce old = Dacl[i];
                int merged = ((KnownAce)old).AccessMask | mask;
                Dacl.RemoveAce(i);
                Dacl.InsertAce(i, MakeAce(rule, sid, merged));
                Modified = true;
                return;
            }
            int pos = 0;
            if (rule.AccessControlType == AccessControlType.Allow)
                while (pos < Dacl.Count && (Dacl[pos].AceFlags & AceFlags.Inherited) == 0)
                    pos++;
            Dacl.InsertAce(pos, MakeAce(rule, sid, mask));
            Modified = true;
        }

        /// <summary>Takes the rule's rights away from the trustee's matching explicit ACEs; an ACE left with no rights goes.</summary>
        public bool RemoveAccessRule(ActiveDirectoryAccessRule rule)
        {
            SecurityIdentifier sid = Translator.ToSid(rule.IdentityReference, m_entry);
            int mask = (int)rule.ActiveDirectoryRights;
            List<int> hits = new List<int>(Matching(rule, sid, true));
            hits.Reverse();
            foreach (int i in hits)
            {
                int left = ((KnownAce)Dacl[i]).AccessMask & ~mask;
                Dacl.RemoveAce(i);
                if (left != 0)
                    Dacl.InsertAce(i, MakeAce(rule, sid, left));
            }
            if (hits.Count > 0)
                Modified = true;
            return hits.Count > 0;
        }

        /// <summary>Replaces every explicit ACE of the trustee and kind (allow/deny) with this rule.</summary>
        public void SetAccessRule(ActiveDirectoryAccessRule rule)
        {
            SecurityIdentifier sid = Translator.ToSid(rule.IdentityReference, m_entry);
            List<int> hits = new List<int>(Matching(rule, sid, false));
            hits.Reverse();
            foreach (int i in hits)
                Dacl.RemoveAce(i);
            AddAccessRule(rule);
            Modified = true;
        }
    }

    /// <summary>SID and account-name translation through the directory the entry is bound to.</summary>
    internal static class Translator
    {
        static DirectoryEntry DomainRoot(DirectoryEntry entry)
        {
            AdsPath p = entry?.Parsed ?? new AdsPath();
            return new DirectoryEntry(new AdsPath { Server = p.Server, Port = p.IsGC ? 0 : p.Port }.Prefix, entry?.Username, entry?.Password);
        }

        /// <summary>The account name where the runtime maps the SID (well-known ones), else the SID.</summary>
        public static IdentityReference ToTarget(SecurityIdentifier sid, Type targetType, DirectoryEntry entry)
        {
            if (targetType != typeof(NTAccount))
                return sid;
            try
            {
                return sid.Translate(typeof(NTAccount));
            }
            catch (IdentityNotMappedException)
            {
                return sid;
            }
        }

        /// <summary>The identity as given where the runtime maps it, else its SID from the directory.</summary>
        public static IdentityReference Mappable(IdentityReference identity)
        {
            try
            {
                identity.Translate(typeof(SecurityIdentifier));
                return identity;
            }
            catch (IdentityNotMappedException)
            {
                return ToSid(identity, null);
            }
        }

        public static SecurityIdentifier ToSid(IdentityReference identity, DirectoryEntry entry)
        {
            if (identity is SecurityIdentifier sid)
                return sid;
            try
            {
                return (SecurityIdentifier)identity.Translate(typeof(SecurityIdentifier));
            }
            catch
            {
            }
            string name = identity.Value;
            string filter;
            if (name.Contains("@"))
                filter = "(userPrincipalName=" + Escape(name) + ")";
            else
                filter = "(sAMAccountName=" + Escape(name.Substring(name.IndexOf('\\') + 1)) + ")";
            DirectorySearcher ds = new DirectorySearcher(DomainRoot(entry)) { Filter = filter, SizeLimit = 1 };
            List<LdapEntry> found = ds.FindRaw("objectSid");
            LdapAttribute a = found.Count > 0 ? found[0].getAttribute("objectSid") : null;
            if (a == null)
                throw new IdentityNotMappedException("Some or all identity references could not be translated.");
            return new SecurityIdentifier(Ber.ToBytes(a.ByteValue), 0);
        }

        static string Escape(string v)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in v)
            {
                if (c == '\\' || c == '*' || c == '(' || c == ')' || c == '\0')
                    sb.Append('\\').Append(((int)c).ToString("x2"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
