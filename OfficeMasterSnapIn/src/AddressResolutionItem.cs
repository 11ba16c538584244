/*
 * A list view row for a resolved address, with display text in the first column and info in a
 * second, plus a path and a domain type kept alongside. The constructor creates the second column
 * that Info writes to.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster;

internal class AddressResolutionItem : ListViewItem
{
	private string m_Path;

	private string m_Info;

	private DomainType m_domain_type = DomainType.UnknownDomain;

	public string Path
	{
		get
		{
			return m_Path;
		}
		set
		{
			m_Path = value;
		}
	}

	public string Info
	{
		get
		{
			return m_Info;
		}
		set
		{
			m_Info = value;
			// Keeps the visible column in step with the stored value; SubItems[1] exists because
			// the constructor adds it.
			base.SubItems[1].Text = value;
		}
	}

	public DomainType DomainType
	{
		get
		{
			return m_domain_type;
		}
		set
		{
			m_domain_type = value;
		}
	}

	public AddressResolutionItem(string Display, string Path, string Info, DomainType Type)
	{
		if (Type == DomainType.UnknownDomain)
		{
			base.ImageIndex = 0;
		}
		else if (Type == DomainType.TypeDomainTrust)
		{
			base.ImageIndex = 2;
		}
		else
		{
			base.ImageIndex = 1;
		}
		m_domain_type = Type;
		base.Text = Display;
		m_Path = Path;
		m_Info = Info;
		base.SubItems.Add("");
		base.SubItems[1].Text = Info;
	}
}
