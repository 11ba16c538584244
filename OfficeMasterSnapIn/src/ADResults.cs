using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for ADResultItem.
	/// </summary>
	public class ADResultItem : ListViewItem
	{
		private string m_DisplayText;
		private string m_FullPath;
		private string m_Path;
		private string m_ObjectClass;
		private int m_image; 
		private string m_username="";
		private string m_password="";
		/// <summary>
		/// Replaced by the caller's list in the credentialed constructor; the other constructors
		/// keep this empty collection.
		/// </summary>
		private	StringCollection m_dc_list = new StringCollection();
		private bool m_gc;

		public ADResultItem()
		{
			m_DisplayText	= "";
			m_FullPath		= "";
			m_Path			= "";
			m_ObjectClass	= "";
			m_image			= 0; 
			m_gc			= false;
		}


		/// <summary>
		/// Credentials and the domain controller list reach Fadsi2 only when Username is not empty.
		/// With an empty Username the object is opened without them.
		/// </summary>
		public ADResultItem(string FullPath, string Username, string Password, StringCollection DCList)
		{
			m_DisplayText	= "";
			m_FullPath		= "";
			m_Path			= "";
			m_ObjectClass	= "";
			m_image			= 0; 
			m_gc			= false;
			m_username		= Username;
			m_password		= Password;
			m_dc_list		= DCList;


			Fadsi2 ldap = new Fadsi2();

			// Set credentials
			if(m_username!="")
			{
				ldap.SetCredentials(m_username, m_password);
				ldap.SetDomainControllers(m_dc_list);
			}

			m_FullPath = FullPath;
			if(FullPath.Contains("GC://")) m_gc = true;

			// When OpenObject returns false, the item keeps the empty values set above: no text,
			// no columns and image 0.
			if(ldap.OpenObject(m_FullPath))
			{
				string[] objectClasses = ldap.GetMultiValueAttributes("objectClass");
				string canonicalPath = ldap.GetAttributeRefreshed("canonicalName");
				string description = ldap.GetAttributeRefreshed("description");
				m_DisplayText = ldap.GetAttribute("cn");

				// objectClass holds several values, and the last one is taken as the class. For
				// example, top, person, organizationalPerson, user gives "user".
				if(objectClasses!=null && objectClasses.Length>0)
					m_ObjectClass = objectClasses[objectClasses.Length-1];

				m_Path = this.NormalizePath(m_FullPath); 
				
				m_image = this.GetImage(m_ObjectClass); 
				this.ImageIndex = m_image;
				this.Text = m_DisplayText;

				// Column order: the first subitem after the main text is the description, the
				// second the canonical name.
				SubItems.Add(description);
				SubItems.Add(canonicalPath);
			}

		}

		/// <summary>
		/// No credentials are passed here. The field initializer leaves m_username as "", so the
		/// SetCredentials branch is always skipped.
		/// </summary>
		public ADResultItem(string FullPath)
		{
			Fadsi2 ldap = new Fadsi2();

			// Set credentials
			if(m_username!="")
			{
				ldap.SetCredentials(m_username, m_password);
				ldap.SetDomainControllers(m_dc_list);
			}

			m_FullPath = FullPath;
			if(FullPath.Contains("GC://")) m_gc = true;

			if(ldap.OpenObject(m_FullPath))
			{
				string[] objectClasses = ldap.GetMultiValueAttributes("objectClass");
				string canonicalPath = ldap.GetAttributeRefreshed("canonicalName");
				string description = ldap.GetAttributeRefreshed("description");
				m_DisplayText = ldap.GetAttribute("cn");

				if(objectClasses!=null && objectClasses.Length>0)
					m_ObjectClass = objectClasses[objectClasses.Length-1];

				m_Path = this.NormalizePath(m_FullPath); 
				
				m_image = this.GetImage(m_ObjectClass); 
				this.ImageIndex = m_image;
				this.Text = m_DisplayText;

				SubItems.Add(description);
				SubItems.Add(canonicalPath);
			}

		}

		private string NormalizePath(string DN)
		{
			string s=DN;
			if(DN.Contains("LDAP://"))
				s = DN.Substring(7);
			else if(DN.Contains("GC://"))
				s = DN.Substring(5);

			return s;
		}

		/// <summary>
		/// Maps an objectClass name to an image list index with exact, case-sensitive matches.
		/// Several classes share an index, and any class not listed, including the empty string,
		/// gets 1.
		/// </summary>
		private int GetImage(string ObjectClass)
		{

			if(ObjectClass=="group") return 7; // group
			if(ObjectClass=="organizationalUnit") return 13; // organizational unit
			if(ObjectClass=="computer") return 4; // computer
			if(ObjectClass=="user") return 14; // user
			if(ObjectClass=="contact") return 17; // contact

			if(ObjectClass=="msExchRoutingGroupContainer") return 1;
			if(ObjectClass=="msExchConnectors") return 3;
			if(ObjectClass=="msExchRoutingGroup") return 9;
			if(ObjectClass=="msExchAdminGroup") return 0;
			if(ObjectClass=="mailGateway") return 3;
			if(ObjectClass=="publicFolder") return 11;
			if(ObjectClass=="msExchServersContainer") return 1;
			if(ObjectClass=="msExchExchangeServer") return 2;
			if(ObjectClass=="container") return 1;
			if(ObjectClass=="serviceAdministrationPoint") return 1; 
			if(ObjectClass=="msExchStorageGroup") return 10;
			if(ObjectClass=="msExchPublicMDB") return 11;
			if(ObjectClass=="msExchPrivateMDB") return 5;
			if(ObjectClass=="domain") return 12;

			return 1;
		}



		public string DisplayText
		{
			set{m_DisplayText = value;}
			get{return m_DisplayText;}
		}

		public string FullPath
		{
			get{return m_FullPath;}
		}

		public string Path
		{
			get{return m_Path;}
		}

		public string ObjectClass
		{
			get{return m_ObjectClass;}
		}

		public bool GC
		{
			get{return m_gc;}
		}

		public override string ToString()
		{
			return m_DisplayText;
		}

	}

	/// <summary>
	/// Summary description for ADScopeItem.
	/// </summary>
	public class ADScopeItem
	{
		private string m_DisplayText;
		private string m_Value;
		private string m_fontface;
		private bool m_gc;
		private int m_image;

		/// <summary>
		/// 12 is the default icon index, and the GC setter changes it.
		/// </summary>
		public ADScopeItem()
		{
			m_DisplayText	= "";
			m_Value			= "";
			m_gc			= false;
			m_image			= 12;
			m_fontface		= "Tahoma";
		}

		public ADScopeItem(string Path)
		{
			m_DisplayText	= this.GetFqdn(Path);
			m_Value			= Path;
			m_gc			= false;
			m_image			= 12;
			m_fontface		= "Tahoma";
		}

		public string DisplayText
		{
			set{m_DisplayText = value;}
			get{return m_DisplayText;}
		}

		public string Path
		{
			set{m_Value = value;}
			get{return m_Value;}
		}

		public string FontFace
		{
			set{m_fontface = value;}
			get{return m_fontface;}
		}

		/// <summary>
		/// Any assignment, true or false, switches the icon to 8; the icon never goes back to 12.
		/// </summary>
		public bool GC
		{
			set{m_gc = value; m_image = 8;}
			get{return m_gc;}
		}

		public int ImageIndex
		{
			get{return m_image;}
		}

		private string GetFqdn(string Address)
		{
			string s = Address;

			if(s.Contains("LDAP://"))
				s = s.Substring(7);

			if(s.Contains("GC://"))
				s = s.Substring(5);
		

			string[] arrstring = s.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);	
			s = "";
			foreach (String dc in arrstring)
			{
				string[] dc2 = dc.Split(new char[]{'='},StringSplitOptions.RemoveEmptyEntries);				
				if(dc2.Length > 1)
				{
					if(s.Length > 0)
						s = s + "." + dc2[1];
					else
						s = dc2[1];
				}
			}
			return s;
		}

		public override string ToString()
		{
			return m_DisplayText;
		}


	}
}
