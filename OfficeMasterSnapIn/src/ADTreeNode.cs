/*
 * Defines a tree node for directory objects that stores an address, an object class, a type label
 * and a dummy flag. SetImageAndInfo turns the stored object class into an icon index, used for
 * both normal and selected states, and a type label. The label comes from GetResourceString.
 * ObjectClass must be set before SetImageAndInfo is called, because the method reads it only once
 * and does not run again when the class later changes. GetResourceString looks a key up first in a
 * satellite resource set, then in the project's resources, and returns "<?>" only when both
 * lookups throw.
 */
using System.Resources;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class ADTreeNode : TreeNode
	{
		private string m_Address;
		private string m_ObjectClass;
		private string m_Information;
		/// <summary>
		/// Only stored and returned by the Dummy property; no other member of this class reads it.
		/// </summary>
		private bool m_dummy;

		public ADTreeNode()
		{
			m_Information	= "";
			m_Address		= "";
			m_ObjectClass	= "";
			m_dummy			= false;
		}

		public bool Dummy
		{
			get{return m_dummy;}
			set{m_dummy = value;}
		}

		public string Information
		{
			get{return m_Information;}
			set{m_Information = value;}
		}

		public string Address
		{
			get{return m_Address;}
			set{m_Address = value;}
		}

		
		/// <summary>
		/// Both managers are created again on every call; none is cached between lookups.
		/// </summary>
		public string GetResourceString(string str)
		{
			// Looks up the satellite base name inside the assembly that holds this node's runtime
			// type.
			ResourceManager rm = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
			ResourceManager rm2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

			try{
				// ResourceManager.GetString returns null for a missing key instead of throwing, so
				// the second manager is also tried when the first returns null.
				return rm.GetString(str) ?? rm2.GetString(str);
			}catch{
				// Reached when the first lookup throws, for example when its resource set cannot
				// be found. The project resources then get a second try.
				try
				{
					return rm2.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

		public string ObjectClass
		{
			get{return m_ObjectClass;}
			set{m_ObjectClass = value;}
		}

		/// <summary>
		/// The icon is first set to 1 so that every path leaves both indexes set. The checks are
		/// exact, case-sensitive matches, and each matching branch returns, so only the first match
		/// applies.
		/// </summary>
		public void SetImageAndInfo()
		{
			this.ImageIndex=1;
			this.SelectedImageIndex=1;

			if(m_ObjectClass == "group")
			{
				string T1 = this.GetResourceString("ids_group");
				// An empty resource string falls back to the raw class name. For example, an empty
				// "ids_group" leaves Information as "group".
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				ImageIndex = 7;
				SelectedImageIndex = 7;
				return;
			}

			if(m_ObjectClass == "organizationalUnit")
			{
				string T1 = this.GetResourceString("ids_orgunit");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;
					
				this.ImageIndex=13;
				this.SelectedImageIndex=13;
				return;
			}

			if(m_ObjectClass == "computer")
			{
				string T1 = this.GetResourceString("ids_computer");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=4;
				this.SelectedImageIndex=4;
				return;
			}

			if(m_ObjectClass == "user")
			{
				string T1 = this.GetResourceString("ids_user");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=14;
				this.SelectedImageIndex=14;
				return;
			}

			if(m_ObjectClass == "msExchRoutingGroupContainer")
			{
				string T1 = this.GetResourceString("ids_rgcontainer");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=1;
				this.SelectedImageIndex=1;
				return;
			}

			if(m_ObjectClass == "msExchConnectors")
			{
				string T1 = this.GetResourceString("ids_conncontainer");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=3;
				this.SelectedImageIndex=3;
				return;
			}

			if(m_ObjectClass == "msExchRoutingGroup")
			{
				string T1 = this.GetResourceString("ids_routinggroup");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=9;
				this.SelectedImageIndex=9;
				return;
			}

			if(m_ObjectClass == "msExchAdminGroup")
			{
				string T1 = this.GetResourceString("ids_admgroup");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=0;
				this.SelectedImageIndex=0;
				return;
			}

			if(m_ObjectClass == "mailGateway")
			{
				string T1 = this.GetResourceString("ids_mailgateway");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=3;
				this.SelectedImageIndex=3;
				return;
			}

			if(m_ObjectClass == "publicFolder")
			{
				string T1 = this.GetResourceString("ids_publicfolder");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				// This node uses icon 19 for publicFolder, while ADResultItem.GetImage maps the
				// same class to 11. Keep this in mind when changing either image list.
				this.ImageIndex=19;
				this.SelectedImageIndex=19;
				return;
			}

			if(m_ObjectClass == "msExchServersContainer")
			{
				string T1 = this.GetResourceString("ids_srvcontainer");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=1;
				this.SelectedImageIndex=1;
				return;
			}

			if(m_ObjectClass == "msExchExchangeServer")
			{
				string T1 = this.GetResourceString("ids_msxsrv");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=2;
				this.SelectedImageIndex=2;
				return;
			}

			if(m_ObjectClass == "container")
			{
				string T1 = this.GetResourceString("ids_container_type1");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=1;
				this.SelectedImageIndex=1;
				return;
			}

			if(m_ObjectClass == "serviceAdministrationPoint")
			{
				string T1 = this.GetResourceString("ids_adminobject");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=1;
				this.SelectedImageIndex=1;
				return;
			}

			if(m_ObjectClass == "msExchStorageGroup")
			{
				string T1 = this.GetResourceString("ids_mailboxgroup");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=10;
				this.SelectedImageIndex=10;
				return;
			}

			if(m_ObjectClass == "msExchPublicMDB")
			{
				string T1 = this.GetResourceString("ids_publicfldstore");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=11;
				this.SelectedImageIndex=11;
				return;
			}

			if(m_ObjectClass == "msExchPrivateMDB")
			{
				string T1 = this.GetResourceString("ids_mailboxstore");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=5;
				this.SelectedImageIndex=5;
				return;
			}

			if(m_ObjectClass == "domain")
			{
				string T1 = this.GetResourceString("ids_domain");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=12;
				this.SelectedImageIndex=12;
				return;
			}

			if(m_ObjectClass == "contact")
			{
				string T1 = this.GetResourceString("ids_contact");
				if(T1.Length==0)
					m_Information = m_ObjectClass;
				else
					m_Information = T1;

				this.ImageIndex=17;
				this.SelectedImageIndex=17;
				return;
			}

			// Default
			m_Information = m_ObjectClass;
			this.ImageIndex=1;
			this.SelectedImageIndex=1;
		}



		
		/// <summary>
		/// Returns the node's Text, not its Information or Address.
		/// </summary>
		public override string ToString()
		{
			return this.Text;
		}

	}
}
