/*
 * Holds one directory object in the browser tree: its address, its object class and a readable
 * type label, with an icon picked from the class. The browser form sets Address, ObjectClass and
 * Text, then calls SetImageAndInfo, which fills Information and both image indexes from the class.
 * Dummy marks a placeholder child that stands in for children not yet loaded. Labels come from
 * GetResourceString, which tries two resource managers in turn before falling back to "<?>".
 */
using System;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Resources;
using System.Security.Principal;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class ADTreeNode : System.Windows.Forms.TreeNode
	{
		/// <summary>
		/// Directory path used to open this object and as the search base for its children; stays
		/// empty on placeholder nodes.
		/// </summary>
		private string m_Address;
		/// <summary>
		/// Class name that SetImageAndInfo compares exactly and case-sensitively, so "Domain" and
		/// "domain" lead to different branches.
		/// </summary>
		private string m_ObjectClass;
		private string m_Information;

		/// <summary>
		/// True only on the placeholder child that the browser checks before it loads a level.
		/// </summary>
		private bool m_dummy;

		/// <summary>
		/// Empty strings rather than null, so the Length checks and == comparisons in
		/// SetImageAndInfo never meet null; with an empty class that method reaches its final
		/// default branch.
		/// </summary>
		public ADTreeNode()
		{
			this.m_Information = "";
			this.m_Address = "";
			this.m_ObjectClass = "";
			m_dummy = false;
		}

		public bool Dummy
		{
			get
			{
				return m_dummy;
			}
			set
			{
				m_dummy = value;
			}
		}

		public string Information
		{
			get
			{
				return m_Information;
			}
			set
			{
				m_Information = value;
			}
		}

		public string Address
		{
			get
			{
				return m_Address;
			}
			set
			{
				m_Address = value;
			}
		}

		/// <summary>
		/// Looks the key up in the satellite resource set first; the ?? chain moves to the
		/// project's own resources when a lookup gives null and ends with "&lt;?&gt;". If the
		/// satellite lookup throws, for instance because that resource set is not embedded, only
		/// the project resources are tried, and "&lt;?&gt;" is returned if they throw too.
		/// </summary>
		public string GetResourceString(String str)
		{
			ResourceManager RM = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);

			ResourceManager our_RM = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			try
			{
				return (RM.GetString(str) ?? our_RM.GetString(str) ?? "<?>");
			}
			catch
			{
				try
				{
					return (our_RM.GetString(str));
				}
				catch
				{
					return "<?>";
				}
			}
		}

		public string ObjectClass
		{
			set
			{
				m_ObjectClass = value;
			}
			get
			{
				return m_ObjectClass;
			}
		}

		/// <summary>
		/// Checks ObjectClass against fixed class names, one after another; the first match sets
		/// Information and the image indexes, then returns. The indexes point into the image list
		/// the browser builds, in the order it adds images: 7 is the group image, 13 the OU image,
		/// 14 the user image. For example "user" gets the ids_user label and image 14.
		/// </summary>
		public void SetImageAndInfo()
		{
			// some default values
			ImageIndex = 1;
			SelectedImageIndex = 1;

			if (m_ObjectClass == "group")
			{
				string group = GetResourceString("ids_group");
				// An empty label falls back to the raw class name; "<?>" for a missing key is not
				// empty, so it is shown as it is.
				if (group.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = group;
				}
				ImageIndex = 7;
				SelectedImageIndex = 7;
				return;
			}

			if (m_ObjectClass == "domainDNS")
			{
				// This branch uses a fixed English label and does no resource lookup.
				string subdomain = "Subdomain";
				if (subdomain.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = subdomain;
				}
				ImageIndex = 12;
				SelectedImageIndex = 12;
				return;
			}

			if (m_ObjectClass == "organizationalUnit")
			{
				string orgunit = GetResourceString("ids_orgunit");
				if (orgunit.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = orgunit;
				}
				ImageIndex = 13;
				SelectedImageIndex = 13;
				return;
			}

			if (m_ObjectClass == "computer")
			{
				string computer = GetResourceString("ids_computer");
				if (computer.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = computer;
				}
				ImageIndex = 4;
				SelectedImageIndex = 4;
				return;
			}

			if (m_ObjectClass == "user")
			{
				string user = GetResourceString("ids_user");
				if (user.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = user;
				}
				ImageIndex = 14;
				SelectedImageIndex = 14;
				return;
			}

			if (m_ObjectClass == "msExchRoutingGroupContainer")
			{
				string rgc = GetResourceString("ids_rgcontainer");
				if (rgc.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = rgc;
				}
				ImageIndex = 1;
				SelectedImageIndex = 1;
				return;
			}

			if (m_ObjectClass == "msExchConnectors")
			{
				string conncontainer = GetResourceString("ids_conncontainer");
				if (conncontainer.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = conncontainer;
				}
				ImageIndex = 3;
				SelectedImageIndex = 3;
				return;
			}

			if (m_ObjectClass == "msExchRoutingGroup")
			{
				string rg = GetResourceString("ids_routinggroup");
				if (rg.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = rg;
				}
				ImageIndex = 9;
				SelectedImageIndex = 9;
				return;
			}

			if (m_ObjectClass == "msExchAdminGroup")
			{
				string ag = GetResourceString("ids_admgroup");
				if (ag.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = ag;
				}
				ImageIndex = 0;
				SelectedImageIndex = 0;
				return;
			}

			if (m_ObjectClass == "mailGateway")
			{
				string mailgateway = GetResourceString("ids_mailgateway");
				if (mailgateway.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = mailgateway;
				}
				ImageIndex = 3;
				SelectedImageIndex = 3;
				return;
			}

			if (m_ObjectClass == "publicFolder")
			{
				string publicfolder = GetResourceString("ids_publicfolder");
				if (publicfolder.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = publicfolder;
				}
				ImageIndex = 19;
				SelectedImageIndex = 19;
				return;
			}

			if (m_ObjectClass == "msExchServersContainer")
			{
				string sc = GetResourceString("ids_srvcontainer");
				if (sc.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = sc;
				}
				ImageIndex = 1;
				SelectedImageIndex = 1;
				return;
			}

			if (m_ObjectClass == "msExchExchangeServer")
			{
				string msxsrv = GetResourceString("ids_msxsrv");
				if (msxsrv.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = msxsrv;
				}
				ImageIndex = 2;
				SelectedImageIndex = 2;
				return;
			}

			if (m_ObjectClass == "container")
			{
				string c = GetResourceString("ids_container_type1");
				if (c.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = c;
				}
				ImageIndex = 1;
				SelectedImageIndex = 1;
				return;
			}

			if (m_ObjectClass == "serviceAdministrationPoint")
			{
				string ao = GetResourceString("ids_adminobject");
				if (ao.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = ao;
				}
				ImageIndex = 1;
				SelectedImageIndex = 1;
				return;
			}

			if (m_ObjectClass == "msExchStorageGroup")
			{
				string sg = GetResourceString("ids_mailboxgroup");
				if (sg.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = sg;
				}
				ImageIndex = 10;
				SelectedImageIndex = 10;
				return;
			}

			if (m_ObjectClass == "msExchPublicMDB")
			{
				string mstorepub = GetResourceString("ids_publicfldstore");
				if (mstorepub.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = mstorepub;
				}
				ImageIndex = 11;
				SelectedImageIndex = 11;
				return;
			}

			if (m_ObjectClass == "msExchPrivateMDB")
			{
				string mstorepriv = GetResourceString("ids_mailboxstore");
				if (mstorepriv.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = mstorepriv;
				}
				ImageIndex = 5;
				SelectedImageIndex = 5;
				return;
			}

			if (m_ObjectClass == "domain")
			{
				string dom = GetResourceString("ids_domain");
				if (dom.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = dom;
				}
				// Shares image 12 with domainDNS and with the browser's root node.
				ImageIndex = 12;
				SelectedImageIndex = 12;
				return;
			}

			if (m_ObjectClass == "contact")
			{
				string con = GetResourceString("ids_contact");
				if (con.Length == 0)
				{
					m_Information = m_ObjectClass;
				}
				else
				{
					m_Information = con;
				}
				ImageIndex = 17;
				SelectedImageIndex = 17;
				return;
			}
			// Any class not matched above shows its raw class name with the folder image, index 1.
			m_Information = m_ObjectClass;
			ImageIndex = 1;
			SelectedImageIndex = 1;
		}

		/// <summary>
		/// Returns only the display text instead of TreeNode's default "TreeNode: ..." form, so the
		/// node reads as its name wherever it is turned into a string.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}


	}
}
