// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. This file: DirectorySearcher and its results (paths of the found objects).
using System;
using System.Collections;
using System.Collections.Generic;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    public enum SearchScope
    {
        Base = 0,
        OneLevel = 1,
        Subtree = 2,
    }

    public class DirectorySearcher : IDisposable
    {
        public DirectorySearcher() { }

        public DirectorySearcher(DirectoryEntry searchRoot)
        {
            SearchRoot = searchRoot;
        }

        /// <summary>Without a root the search starts at the current domain, as on Windows.</summary>
        public DirectoryEntry SearchRoot { get; set; }

        public string Filter { get; set; } = "(objectClass=*)";

        public SearchScope SearchScope { get; set; } = SearchScope.Subtree;

        public int PageSize { get; set; }

        public int SizeLimit { get; set; }

        public SearchResult FindOne()
        {
            List<LdapEntry> l = Run(1, new[] { "1.1" });
            return l.Count > 0 ? new SearchResult(Root.Parsed.PathFor(l[0].DN)) : null;
        }

        public SearchResultCollection FindAll()
        {
            DirectoryEntry root = Root;
            List<SearchResult> results = new List<SearchResult>();
            foreach (LdapEntry e in Run(SizeLimit, new[] { "1.1" }))
                results.Add(new SearchResult(root.Parsed.PathFor(e.DN)));
            return new SearchResultCollection(results);
        }

        DirectoryEntry Root => SearchRoot ?? (SearchRoot = new DirectoryEntry("LDAP://"));

        List<LdapEntry> Run(int sizeLimit, string[] attrs)
        {
            DirectoryEntry root = Root;
            return root.Session().Search(root.LdapDn, (int)SearchScope, Filter, attrs, sizeLimit, PageSize, null);
        }

        /// <summary>For the security translation: found entries as the LDAP library gives them.</summary>
        internal List<LdapEntry> FindRaw(params string[] attrs) => Run(SizeLimit, attrs);

        /// <summary>For the ActiveDirectory classes: found entries with the named attributes, as strings.</summary>
        internal List<KeyValuePair<string, Dictionary<string, string[]>>> FindEntries(params string[] attrs)
        {
            List<KeyValuePair<string, Dictionary<string, string[]>>> list = new List<KeyValuePair<string, Dictionary<string, string[]>>>();
            foreach (LdapEntry e in Run(SizeLimit, attrs))
            {
                Dictionary<string, string[]> d = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                foreach (LdapAttribute a in e.getAttributeSet())
                    d[a.Name] = a.StringValueArray;
                list.Add(new KeyValuePair<string, Dictionary<string, string[]>>(e.DN, d));
            }
            return list;
        }

        public void Dispose() { }
    }

    public class SearchResult
    {
        internal SearchResult(string path)
        {
            Path = path;
        }

        /// <summary>The found object's path, with the search root's scheme and server.</summary>
        public string Path { get; }
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        readonly List<SearchResult> m_results;

        internal SearchResultCollection(List<SearchResult> results)
        {
            m_results = results;
        }

        public int Count => m_results.Count;

        public SearchResult this[int index] => m_results[index];

        public IEnumerator GetEnumerator() => m_results.GetEnumerator();

        public void Dispose() { }
    }
}
