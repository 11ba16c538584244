/*
 * A list view row parsed from an address space entry string into type, address and cost columns.
 * The setters update both the stored value and its column, and those columns exist because the
 * constructor adds two subitems first.
 */
using System;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster;

internal class AddressSpaceItem : ListViewItem
{
	private AddressSpaceType m_Type;

	private string m_AddressType;

	private string m_Address;

	private int m_Cost;

	public AddressSpaceType Type => m_Type;

	public string Address
	{
		get
		{
			return m_Address;
		}
		set
		{
			m_Address = value;
			base.SubItems[1].Text = value;
		}
	}

	public string AddressType
	{
		get
		{
			return m_AddressType;
		}
		set
		{
			m_AddressType = value;
			base.Text = value;
		}
	}

	public int Cost
	{
		get
		{
			return m_Cost;
		}
		set
		{
			m_Cost = value;
			base.SubItems[2].Text = value.ToString();
		}
	}

	public AddressSpaceItem(string Entry)
	{
		base.SubItems.Add("");
		base.SubItems.Add("");
		string text = "";
		// Entries containing "local:" count as routing-group scoped and have their first six
		// characters removed before parsing.
		if (Entry.ToLower().Contains("local:"))
		{
			m_Type = AddressSpaceType.AddrTypeRoutinggroup;
			text = Entry.Substring(6);
		}
		else
		{
			m_Type = AddressSpaceType.AddrTypeOrganization;
			text = Entry;
		}
		// Empty pieces are dropped, so a missing type, address or cost makes the parsing
		// below throw.
		string[] array = text.Split(new string[1] { ":" }, StringSplitOptions.RemoveEmptyEntries);
		m_AddressType = array[0];
		// The last semicolon separates the address from the cost, so "SMTP:a;b;10" gives type
		// "SMTP", address "a;b" and cost 10.
		int num = array[1].LastIndexOf(';');
		m_Address = array[1].Substring(0, num);
		m_Cost = Convert.ToInt32(array[1].Substring(num + 1));
		base.Text = m_AddressType;
		base.SubItems[1].Text = m_Address;
		base.SubItems[2].Text = m_Cost.ToString();
	}
}
