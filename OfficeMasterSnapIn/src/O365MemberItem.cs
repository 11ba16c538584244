/*
 * Builds a list-view row for one member alias. With a connection, it looks the object up once and
 * derives the icon, shown name and e-mail address in separate guarded steps, so a failure in one
 * step leaves only that value at its default.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ManagementConsole.Internal;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	internal class O365MemberItem : ListViewItem
	{
		private string m_displayname;
		private string m_alias;
		private string m_address;

		public O365MemberItem(string Alias,ref O365Connection conn)
		{
			m_displayname="unknown";
			m_address="";
			m_alias=Alias;
			if (conn!=null)
			{
				System.Management.Automation.PSObject o=conn.GetObjectInfo(Alias);	
				

				ImageIndex=0;
				try
				{
					// The last ObjectClass entry, lowercased, picks the icon: for example [top,
					// person, user] ends in user and gives index 1; publicfolder gives 2; group or
					// anything else gives 0.
					string[] cls=conn.GetMultivalueAttribute(o.Members["ObjectClass"].Value,"");
					string      lcls=cls[cls.Length-1]; lcls=lcls.ToLower();
					if (lcls=="group") ImageIndex=0;
					else
					if (lcls=="user") ImageIndex=1;
					else
					if (lcls=="publicfolder") ImageIndex=2;
					else
						ImageIndex=0;
				}
				catch
				{
				}

				try
				{
					string      dn=o.Members["DisplayName"].Value.ToString();
					string      nm=o.Members["Name"].Value.ToString();
					// An empty DisplayName falls back to Name.
					if (dn!="")
					{
						m_displayname=dn;
					}
					else
					{
						m_displayname=nm;
					}
				}
				catch
				{
				}
				try
				{
					string addr=o.Members["WindowsEmailAddress"].Value.ToString();
					m_address=addr;
				}
				catch
				{}
			}
			Text=m_displayname;
			// Adds an empty second column next to the display name.
			SubItems.Add("");
		}

		public string Address
		{
			get
			{
				return m_address;
			}
			set
			{
				m_address=value;
			}
		}
	}
}
