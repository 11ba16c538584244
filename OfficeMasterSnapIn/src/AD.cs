/*
 * Builds a DomainList of the forest's domains. Each entry holds a distinguished name, a dotted
 * name, an availability flag and a root flag. When a username was given, GetDomainList walks the
 * directory through Fadsi2 with those credentials and domain controllers: first the root domain,
 * then the domainDNS objects found one level under the global catalog. Otherwise it enumerates the
 * current forest and probes each domain on a worker thread. That thread reports back through
 * SetDomavResult, and IsDomainAvailable aborts it if it is still running when the timeout ends.
 */
using System;
using System.IO;
using System.Threading;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster { 

	internal class ADDomainEx {
		private string	m_username = "";
		private string	m_password = "";
		private StringCollection m_dc = new StringCollection();
		
		///////////////////////////////////////////////////////////////////////
		public	ADDomainEx()
		{
		}
	
		///////////////////////////////////////////////////////////////////////
		public	ADDomainEx(string Username, string Password, StringCollection DC) 
		{
			// An empty username leaves all three fields at their defaults and ignores Password and
			// DC, so GetDomainList takes the current-forest path.
			if (Username != "") {
				m_username = Username;
				m_password = Password;
				m_dc = DC;
			}
		}
		
		 
		///////////////////////////////////////////////////////////////////////
		private string GetDistinguishedNameFromPath(DirectoryEntry domainEntry)
		{
			string	d_path = domainEntry.Path;
			string	k = "";
			
			if (d_path.Contains("LDAP://")) {
				k = "LDAP://";
			} else if (d_path.Contains("GC://")) {
				k = "GC://";
			}
			
			d_path = d_path.Replace(k, "");
			
			// Only a DC part that follows a slash is trimmed; a path with no server part passes
			// through unchanged.
			if (d_path.Contains("/DC=")) {
				d_path = d_path.Substring(d_path.IndexOf("/DC=", 0) + 1);
			}
			return d_path;
		}
		
		///////////////////////////////////////////////////////////////////////
		private int GetTimeoutValue()
		{
			try {
				RegistryKey 	rk_conf, regk;
				string 			l_p;
				
				// mmc_config
				rk_conf = Registry.CurrentUser;
				l_p = @"Software\Priroza\mmc_config";
				regk = rk_conf.OpenSubKey(l_p);

				// Reads TimeoutSec from the mmc_config key under the current user's Software hive.
				// A value outside 1..60 becomes 10, so 0 or 90 gives 10, while 30 stays 30.
				int	iTimeout = (int)regk.GetValue("TimeoutSec");
			
				if (iTimeout <= 0 || iTimeout > 60) {
					iTimeout = 10;
				}

				return iTimeout;
			
			} catch {
				// Any failure gives 2 seconds, such as a missing key (regk is null) or a value
				// that is not an int.
				return 2;
			}
		}
	
		///////////////////////////////////////////////////////////////////////
		bool m_domav_result;
		/// <summary>
		/// Shared with the worker: the callback writes m_domav_result through SetDomavResult, so
		/// concurrent probes on one instance would overwrite each other's state.
		/// </summary>
		Thread m_domav_worker;
		
		/// <summary>
		/// Runs domav_worker_threadproc on a new thread and waits up to the given number of
		/// seconds. It returns the flag the worker set, or false when the wait timed out and Abort
		/// succeeded.
		/// </summary>
		private bool IsDomainAvailable(Domain dom, int InternalDomainTimeoutSec)
		{
			// Reset before each probe because the worker only ever reports true; a probe that
			// throws or never finishes must read as unavailable.
			m_domav_result = false;
			bool	aborted = false;
			
			DomainAvailabilityParameter	parameter = new DomainAvailabilityParameter(dom, InternalDomainTimeoutSec, new ResultCallback(SetDomavResult));
			
			m_domav_worker = new Thread(new ParameterizedThreadStart(ADDomainEx.domav_worker_threadproc));
			
			m_domav_worker.Start(parameter);
			
			// Join takes milliseconds, so 10 seconds becomes 10000. If Abort throws, the exception
			// is logged, aborted stays false, and the result is whatever the worker reported by
			// then.
			if (!m_domav_worker.Join(InternalDomainTimeoutSec * 1000)) {
				try {
					m_domav_worker.Abort();
					aborted = true;
				} catch (Exception ex) {
					CsLog.Log("IsDomainAvailable: " + dom.ToString());
					CsLog.Log("IsDomainAvailable: " + ex.Message);
				}
			}
			
			if (aborted) {
				return false;
			} else {
				return m_domav_result;
			}
		}
		
		///////////////////////////////////////////////////////////////////////
		private void SetDomavResult(bool Result)
		{
			m_domav_result = Result;
		}
			
		///////////////////////////////////////////////////////////////////////
		public static void domav_worker_threadproc(object argument)
		{
			// Reading Domain.Children is the probe: if it returns a non-null value without
			// throwing, true is reported through the callback. The method is static, so it depends
			// only on the parameter object.
			DomainAvailabilityParameter parameter = (DomainAvailabilityParameter)argument;
			if (parameter.Domain != null) {
				try {
					if (parameter.Domain.Children != null) {
						if (Thread.CurrentThread.ThreadState == System.Threading.ThreadState.Running) {
							if (parameter.ResultCallback != null) {
								parameter.ResultCallback(true);
							}
						}
					}
				} catch {}
			}
		}

		///////////////////////////////////////////////////////////////////////
		private string GetSimpleFQDN(string Path)
		{
			// Joins the comma-separated parts of a DN with dots after dropping each part's first
			// three characters, so DC=corp,DC=example gives corp.example.
			string SimpleFQDN = "";
			// A part shorter than three characters makes Substring throw, and the catch returns
			// whatever was built so far.
			try {
				foreach (string s in Path.Split(new string[] {","}, StringSplitOptions.None) ) {
					if (SimpleFQDN.Length > 0) {
						SimpleFQDN += ".";
					} 
					SimpleFQDN += s.Substring(3);
				}
			} catch {}
			return SimpleFQDN;
		}

		///////////////////////////////////////////////////////////////////////
		public DomainList GetDomainList(int InternalDomainTimeoutSec)
		{
			CsLog.Log("GetDomainList: Begin listing domains.");

			// get forest
			Forest 	forest = null;
			
			DomainList domList = new DomainList();
			
			// listing domains using Fadsi
			if (m_username != "") {
				// Any exception in this branch is swallowed. Because forest stays null, the items
				// added before the failure are returned as the whole result.
				try {
					Fadsi2	fadsi = new Fadsi2();
					
					fadsi.SetCredentials(m_username, m_password);
					fadsi.SetDomainControllers(m_dc);
					
					string	root = fadsi.GetRootDomainName();
					string[] ls = new string[0];
					// If the root cannot be opened through the global catalog, ls stays empty and
					// only the root is listed.
					if (fadsi.OpenObjectViaGC(root)) {
						string filter = "(|(objectClass=domainDNS))";
						ls = fadsi.CreateSearchList("GC:", filter, SearchScope.OneLevel, "", 100);
					}
					// The root is placed first, ahead of the search results, and the loop marks
					// entries equal to it as the root domain.
					string[] lsall = new string[1 + ls.Length]; 
					lsall[0] = root;
					int i = 1;
					foreach (string e in ls) {
						lsall[i] = e;
						i++;
					}
					foreach (string path in lsall) {
						string	d_path = "";
						string 	fqdn = "";
						bool	available = false;
						bool	domain = false;
						
						// check root domain
						if (path == root) {
							domain = true;
						}
						d_path = path;
						
						// open domain object
						Fadsi2	fadsi2 = new Fadsi2();
						
						fadsi2.SetCredentials(m_username, m_password);
						fadsi2.SetDomainControllers(m_dc);
						
						// Each path is opened with a fresh Fadsi2 that has the same credentials.
						// Whether it opens decides availability, and a successful open is closed
						// at once. The dotted name is built the same way in both cases.
						if (fadsi2.OpenObject(d_path)) {
							fqdn = GetSimpleFQDN(d_path);
							fadsi2.CloseObject();
							available = true;
						} else {
							fqdn = GetSimpleFQDN(d_path);
							available = false;
						}
						DomainListItem	dliAdd = new DomainListItem(d_path, fqdn, available, domain);
						domList.Add(dliAdd);
					}
					return domList;
				} catch {
				}
			} else {
				// Without credentials, the forest of the current security context is used.
				forest = Forest.GetCurrentForest();
			}
			
			if (forest != null) {
				Domain 			roDomain = forest.RootDomain;
				DomainCollection domains = null;
				
				try {
					// enumerate domains
					domains = forest.Domains;
				} catch (Exception ex) {
					// A failure while enumerating domains is logged, and the list comes back
					// empty.
					CsLog.Log("GetDomainList: " + ex.Message);
				}
				
				if (domains != null && domains.Count > 0) {
					CsLog.Log("GetDomainList: Enumerating domains.");
					
					foreach (Domain dom in domains) {
						
						try {
							CsLog.Log(string.Format("GetDomainList: Retrieve info about '{0}'.", dom.ToString()));
						
							// An available domain takes its DN from its directory entry's path.
							// The root flag compares its name with the forest root's name.
							if (IsDomainAvailable(dom, InternalDomainTimeoutSec) == true) {
								DirectoryEntry domainEntry = dom.GetDirectoryEntry();
								DomainListItem	dliAdd = new DomainListItem(GetDistinguishedNameFromPath(domainEntry), dom.Name, true, (dom.Name == roDomain.Name ? true : false));					
								
								domList.Add(dliAdd);
								CsLog.Log(string.Format("GetDomainList: Added '{0}' as ACTIVE.", dom.ToString()));
							} else {
								// Unavailability is raised as an exception so that it shares the
								// catch below with real errors; there the domain is added as
								// disabled.
								throw new Exception("Domain is not available.");
							}
						
						} catch {
							// Disabled entries build their DN from dom.ToString() through SimpleDN
							// rather than from a directory entry.
							DomainListItem	dliAdd = new DomainListItem(SimpleDN(dom.ToString()), dom.ToString(), false, (dom.Name == roDomain.Name ? true : false));
							
							domList.Add(dliAdd);
							CsLog.Log(string.Format("GetDomainList: Added '{0}' disabled.", dom.ToString()));
						}
					}
				}
			}
			
			CsLog.Log("GetDomainList: Listing domains end.");
			
			return domList;
		}
		
		///////////////////////////////////////////////////////////////////////
		private string SimpleDN(string FQDN)
		{
			// Replaces every dot, so corp.example becomes DC=corp,DC=example.
			string S = "DC=" + FQDN.Replace(".", ",DC=");
			return S;
		}

	}



	////////////////////////////////////////////////////////////////////////////
	public class DomainAvailabilityParameter {
		/// <summary>
		/// Bundles the domain, timeout and callback into one object, because
		/// ParameterizedThreadStart passes a single argument to the worker.
		/// </summary>
		private Domain	m_domainItem;
		private ResultCallback m_callback;
		private int m_timeout_sec = 15;
		
		public DomainAvailabilityParameter(Domain domain, int TimeOutSec, ResultCallback ResultCallback)
		{
			m_domainItem = domain;
			m_timeout_sec = TimeOutSec;
			m_callback = ResultCallback;
		}
		
		public Domain Domain {
			get {
				return m_domainItem;
			}
		}
		
		public int Timeout {
			get {
				return m_timeout_sec;
			}
		}
		
		public ResultCallback ResultCallback {
			get {
				return m_callback;
			}
		}
	}
	
	////////////////////////////////////////////////////////////////////////////
	public class DomainListItem {
		/// <summary>
		/// As filled by GetDomainList, Name holds the distinguished name and FQDN the dotted name.
		/// </summary>
		private bool 		m_available = false;
		private bool		m_root_domain = false;
		private string		m_name = "";
		private string		m_fqdn = "";
		
		public DomainListItem() {
		}
		
		public DomainListItem(string DomainName, string DomainFQDN, bool Availability, bool RootDomain) {
			m_fqdn = DomainFQDN;
			m_name = DomainName;
			m_available = Availability;
			m_root_domain = RootDomain;
		}

		public string Name {
			get {
				return m_name;
			}
		}

		public string FQDN {
			get {
				return m_fqdn;
			}
		}
		
		public bool Available {
			get {
				return m_available;
			}
		}
		
		public bool RootDomain {
			get {
				return m_root_domain;
			}
		}
	}

	////////////////////////////////////////////////////////////////////////////
	public class DomainList : System.Collections.CollectionBase {
		public DomainListItem this[int index] {
			get {
				return (DomainListItem)this.List[index];
			}
			set{
				this.List[index] = value;
			}
		}
		
		public int Add(DomainListItem item) {
			return(this.List.Add(item));
		}
		
		public int IndexOf(DomainListItem item) {
			return(this.List.IndexOf(item));
		}

		public void Insert(int index, DomainListItem item) {
			this.List.Insert(index, item);
		}

		public void Remove(DomainListItem item) {
			this.List.Remove(item);
		}

		public bool Contains(DomainListItem item) {
			return(this.List.Contains(item));
		}
		
		public string[] GetDomainFqdnArray() {
			// Returns null rather than an empty array when the list is empty; otherwise values
			// keep list order.
			if (this.List.Count > 0) {
				string[] StrArray = new string[this.List.Count];
				for (int i = 0; i < this.List.Count; i++) {
					DomainListItem item = (DomainListItem)List[i];
					StrArray[i] = item.FQDN; 
				}
				return StrArray;
			} else {
				return null;
			}
		}
		
		/// <summary>
		/// Returns the Name values, which GetDomainList fills with distinguished names.
		/// </summary>
		public string[] GetDistinguishedNameArray() {
			if (this.List.Count > 0) {
				string[] StrArray = new string[this.List.Count];
				for (int i = 0; i < this.List.Count; i++) {
					DomainListItem item = (DomainListItem)List[i];
					StrArray[i] = item.Name; 
				}
				return StrArray;
			} else {
				return null;
			}
		}
	}
}
