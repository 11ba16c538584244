/*
 * Holds a fixed, ordered list of pairs that map aliases beginning with FF_ to three-letter codes,
 * and fills it once in the constructor. Callers read a pair by its position, or look up a code by
 * alias. The alias match ignores case and returns the first hit. An alias that is not in the list
 * yields an empty string.
 */
using System;
using System.Collections;

namespace   Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for ExportMappingTable.
	/// </summary>
	internal class ExportMappingTable
	{
		/// <summary>
		/// Each element is an ExportValue with Name and Value set by AddAttrToList. Positions
		/// follow the order of the calls in InitializeList and stay the same for the life of an
		/// instance.
		/// </summary>
		private ArrayList m_list;

		public ExportMappingTable()
		{
			m_list = new ArrayList();
			// Must run after m_list is created, because AddAttrToList appends to it.
			this.InitializeList();
		}

		public int GetListCount() {return m_list.Count;}
		/// <summary>
		/// The index is not range-checked here, so an index outside 0..GetListCount()-1 raises the
		/// ArrayList's ArgumentOutOfRangeException rather than returning an empty string.
		/// </summary>
		public string GetName(int index)
		{
			if (m_list[index]!= null)
			{
				return ((ExportValue)m_list[index]).Name;
			}
			else
			{
				return "";
			}
		}

		public string GetValue(int index)
		{
			if (m_list[index]!= null)
			{
				return ((ExportValue)m_list[index]).Value;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Finds the position through GetItem. For example, "ff_csid" upper-cases to match
		/// "FF_CSID" at position 1, so this returns "SID"; an unknown alias gives -1 and so "".
		/// </summary>
		public string GetValue(string Name)
		{
			int index = this.GetItem(Name);
			if (index != -1)
			{
				ExportValue ev = null;
				if (m_list[index]!= null)
				{
					ev=(ExportValue)m_list[index];
				}
				return ev.Value;
			}
			else
			{
				return "";
			}
		}

		private void AddAttrToList(string Name, string Value)
		{
			ExportValue av  = new ExportValue();
			av.Name = Name;
			av.Value = Value;
			m_list.Add(av);		
		}

		/// <summary>
		/// Both sides are upper-cased before comparing, so the search ignores case. It returns the
		/// first matching position, or -1 when the list is empty or nothing matches.
		/// </summary>
		private int GetItem(string Name)
		{
			if (m_list == null) 
			{
				return -1;
			}
			if (m_list.Count == 0)
			{
				return -1;
			}
			for (int lc=0; lc<m_list.Count;lc++)
			{
				string toSearch = Name.ToUpper();
				string inHere = ((ExportValue)m_list[lc]).Name.ToUpper();
				if (toSearch == inHere)
				{
					return lc;
				}
			}
			return -1;
		}

		/// <summary>
		/// The order of these calls fixes each entry's position as read by GetName and
		/// GetValue(int). The return value is always 1.
		/// </summary>
		private int  InitializeList()
		{
			this.AddAttrToList("FF_PROFILE", "USP");
			this.AddAttrToList("FF_CSID", "SID");
			this.AddAttrToList("FF_CTID", "STX");
			this.AddAttrToList("FF_PRINTER_IN", "PRI");
			this.AddAttrToList("FF_PRINTER_OUT", "PRO");
			this.AddAttrToList("FF_SIGNATURE", "SIT");
			this.AddAttrToList("FF_COVERPAGE", "CVT");
			this.AddAttrToList("FF_DIALPREFIX", "TKD");
			this.AddAttrToList("FF_BILLINGCODE", "BCO");
			this.AddAttrToList("FF_LANGUAGE", "LAN");
			this.AddAttrToList("FF_COPYFOLDER_IN", "CFI");
			this.AddAttrToList("FF_COPYFOLDER_OUT", "CFO");
			this.AddAttrToList("FF_LETTER_MAIL", "CPL");
			this.AddAttrToList("FF_LETTER_MAIL_MODE", "CLO");
			this.AddAttrToList("FF_LETTER_ATTACH", "ATL");
			this.AddAttrToList("FF_LETTER_ATTACH_MODE", "ALO");
			this.AddAttrToList("FF_FEEDBACK_MODE", "DRM");
			this.AddAttrToList("FF_HTML_MODE", "HTM");
			this.AddAttrToList("FF_HTL_TEMPLATE", "HTL");
			this.AddAttrToList("FF_FILEFORMAT", "DFI");
			this.AddAttrToList("FF_VOX_PIN", "VPN");
			this.AddAttrToList("FF_VOX_AUTH1", "VA1");
			this.AddAttrToList("FF_VOX_AUTH2", "VA2");
			this.AddAttrToList("FF_VOX_AUTH3", "VA3");
			this.AddAttrToList("FF_VOICETREE", "VPR");
			this.AddAttrToList("FF_VOX_LOGCALLS", "VLG");
			this.AddAttrToList("FF_VOX_AUDIOSELECT", "VAS");
			this.AddAttrToList("FF_VOX_MWI", "MWI");
			this.AddAttrToList("FF_MWI_NUMBER", "VIP");
			this.AddAttrToList("FF_VOX_ATTACHMENT", "SVA");
			this.AddAttrToList("FF_VPICTURE", "VPC");
			return 1;
		}
	}
}
