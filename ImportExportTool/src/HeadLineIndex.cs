/*
 * Maps the column names of a delimited headline to their column positions. The constructor first
 * fills a fixed catalogue of entries: directory attributes, FF_ settings and proxy-address slots.
 * Each entry has an alias, a code, a display text and index -1. It then splits the headline on the
 * separator and stores each column's position in every entry whose alias equals that column name,
 * ignoring case. Lookups by alias or code return that position, or -1 when the column is absent.
 * InitList must run before MatchIndizes, because matching only updates entries that already exist.
 */
using System;
using System.Collections;

namespace      Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for HeadLineIndexer.
	/// </summary>
	internal class HeadLineIndex
	{
		/// <summary>
		/// Holds HeadLineIndexItem objects in the order InitList adds them; GetItem positions refer
		/// to this order, not to headline columns.
		/// </summary>
		private ArrayList m_list;

		/// <summary>
		/// Both defaults are replaced by the constructor arguments before they are used.
		/// </summary>
		private string m_headline = "";
		private string m_separator = ";";

		public HeadLineIndex(string Headline, string Separator)
		{
			m_list = new ArrayList();
			m_headline = Headline;
			m_separator = Separator;
			InitList();
			MatchIndizes();
		}

		/// <summary>
		/// Every InitList call passes -1, so an entry keeps -1 unless MatchIndizes finds its alias
		/// in the headline.
		/// </summary>
		private void AddEntry(string Alias, string Code, string Display, int Index)
		{
			HeadLineIndexItem item = new HeadLineIndexItem(Alias, Code, Display, Index);
			m_list.Add(item);
		}

		/// <summary>
		/// A position outside the list returns null instead of throwing, which the lookup loops
		/// below check for.
		/// </summary>
		public HeadLineIndexItem GetItem(int index)
		{
			if (index<0)
			{
				return null;
			}
			if (index>=m_list.Count)
			{
				return null;
			}
			return (HeadLineIndexItem)m_list[index];
		}

		/// <summary>
		/// Unlike MatchIndizes, this comparison is exact and case-sensitive. A matching alias whose
		/// column was not in the headline still returns -1, the same as no match at all.
		/// </summary>
		public int GetIndexByAlias(string Alias)
		{
			for (int lc=0; lc<m_list.Count; lc++)
			{
				HeadLineIndexItem item = this.GetItem(lc);
				if (item!= null)
				{
					if (item.Alias == Alias)
					{
						return item.Index;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Several entries share a code; SMTP2 and SMTP3 both use "proxyAddresses;smtp". For such
		/// codes this returns the column of the first entry added, here SMTP2.
		/// </summary>
		public int GetIndexByCode(string Code)
		{
			for (int lc=0; lc<m_list.Count; lc++)
			{
				HeadLineIndexItem item = this.GetItem(lc);
				if (item!=null)
				{
					if (item.FadsiCode == Code)
					{
						return item.Index;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the stored entry itself, not a copy, so changing its Index or other properties
		/// changes what later lookups see.
		/// </summary>
		public HeadLineIndexItem GetItemByAlias(string Alias)
		{
			for (int lc=0; lc<m_list.Count; lc++)
			{
				HeadLineIndexItem item = this.GetItem(lc);
				if (item!= null)
				{
					if (item.Alias == Alias)
					{
						return item;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// As with GetIndexByCode, a code shared by several entries yields the first entry added
		/// with that code.
		/// </summary>
		public HeadLineIndexItem GetItemByCode(string Code)
		{
			for (int lc=0; lc<m_list.Count; lc++)
			{
				HeadLineIndexItem item = this.GetItem(lc);
				if (item!=null)
				{
					if (item.FadsiCode == Code)
					{
						return item;
					}
				}
			}
			return null;
		}
		
		public int GetItemCount() 
		{
			return m_list.Count; 
		}

		#region // INITIALIZE HeadLineIndex

		/// <summary>
		/// Aliases must be distinct for alias lookups to reach every entry; codes need not be.
		/// </summary>
		private void InitList()
		{
			//AD FIELDS
			this.AddEntry("DistinguishedName","DistinguishedName","Distinguished Name",-1);
			this.AddEntry("DisplayName","Displayname","Display Name",-1);
			this.AddEntry("ObjClass","ObjectClass","Object Class",-1);
			this.AddEntry("ObjAddress","CanonicalName","Object Location",-1);
			this.AddEntry("AccountName","samAccountName","User Logon Name",-1);
			this.AddEntry("AD_SURNAME","sn","Surname",-1);
			this.AddEntry("AD_GIVENNAME","givenName","Given Name",-1);
			this.AddEntry("AD_TELEPHONE","telephoneNumber","Phone Number",-1);
			this.AddEntry("AD_PHONE","homePhone","Home Phone",-1);
			this.AddEntry("AD_PAGER","pager","Pager",-1);
			this.AddEntry("AD_MOBIL","mobile","Mobile Phone",-1);
			this.AddEntry("AD_FAX","facsimileTelephoneNumber","Fax",-1);
			this.AddEntry("AD_IP","ipPhone","IP Phone",-1);
			//FADSI FIELDS
			this.AddEntry("FF_PROFILE","USP","Default Settings",-1);
			this.AddEntry("FF_CSID","SID","CSID",-1);
			this.AddEntry("FF_CTID","STX","Fax Headline",-1);
			this.AddEntry("FF_PRINTER_IN","PRI","Incoming Document Printer",-1);
			this.AddEntry("FF_PRINTER_OUT","PRO","Outgoing Document Printer",-1);
			this.AddEntry("FF_SIGNATURE","SIT","Signature Template",-1);
			this.AddEntry("FF_COVERPAGE","CVT","Coverpage Template",-1);
			this.AddEntry("FF_DIALPREFIX","TKD","PBX Dial Prefix",-1);
			this.AddEntry("FF_BILLINGCODE","BCO","Billing Cost Settings",-1);
			this.AddEntry("FF_LANGUAGE","LAN","Language",-1);
			this.AddEntry("FF_COPYFOLDER_IN","CFI","Inbound Copy Folder",-1);
			this.AddEntry("FF_COPYFOLDER_OUT","CFO","Outbound Copy Folder",-1);
			this.AddEntry("FF_LETTER_MAIL","CPL","Coverpage Letterhead File",-1);
			this.AddEntry("FF_LETTER_MAIL_MODE","CLO","Coverpage Letterhead Mode",-1);
			this.AddEntry("FF_LETTER_ATTACH","ATL","Attachment Letterhead File",-1);
			this.AddEntry("FF_LETTER_ATTACH_MODE","ALO","Attachment Letterhead Mode",-1);
			this.AddEntry("FF_FEEDBACK_MODE","DRM","Delivery Mode",-1);
			this.AddEntry("FF_HTML_MODE","HTM","HTML Internal Layout",-1);
			this.AddEntry("FF_HTL_TEMPLATE","HTL","HTL Template File",-1);
			this.AddEntry("FF_FILEFORMAT","DFI","Inbound Fileformat",-1);
			this.AddEntry("FF_VOX_PIN","VPN","Voice PIN",-1);
			this.AddEntry("FF_VOX_AUTH1","VA1","Voice Authentication Number",-1);
			this.AddEntry("FF_VOX_AUTH2","VA2","Voice Authentication Number",-1);
			this.AddEntry("FF_VOX_AUTH3","VA3","Voice Authentication Number",-1);
			this.AddEntry("FF_VOICETREE","VPR","Voice Project Directory",-1);
			this.AddEntry("FF_VOX_LOGCALLS","VLG","Voice Logging Mode",-1);
			this.AddEntry("FF_VOX_AUDIOSELECT","VAS","Voice Audio Tree",-1);
			this.AddEntry("FF_VOX_MWI","MWI","MWI Mode",-1);
			this.AddEntry("FF_MWI_NUMBER","VIP","MWI Number",-1);
			this.AddEntry("FF_VOX_ATTACHMENT","SVA","Voice Attachment Visibility Mode",-1);
			this.AddEntry("FF_VPICTURE","VPC","Voice Picture File",-1);
			// ADDRESSING
			this.AddEntry("SMTP1","proxyAddresses;SMTP","First SMTP Proxy Address",-1);
			this.AddEntry("SMTP2","proxyAddresses;smtp","First secondary SMTP Proxy Address",-1);
			this.AddEntry("SMTP3","proxyAddresses;smtp","Second secondary SMTP Proxy Address",-1);
			this.AddEntry("EUM1","proxyAddresses;EUM","First EUM Proxy Address",-1);
			this.AddEntry("EUM2","proxyAddresses;eum","First secondary EUM Proxy Address",-1);
			this.AddEntry("EUM3","proxyAddresses;eum","Second secondary EUM Proxy Address",-1);
			this.AddEntry("FAX1","proxyAddresses;FAX","First FAX Proxy Address",-1);
			this.AddEntry("FAX2","proxyAddresses;fax","First secondary FAX Proxy Address",-1);
			this.AddEntry("FAX3","proxyAddresses;fax","Second secondary FAX Proxy Address",-1);
			this.AddEntry("VOX1","proxyAddresses;VOX","First VOX Proxy Address",-1);
			this.AddEntry("VOX2","proxyAddresses;vox","First secondary VOX Proxy Address",-1);
			this.AddEntry("VOX3","proxyAddresses;vox","Second secondary VOX Proxy Address",-1);
			this.AddEntry("SMS1","proxyAddresses;SMS","First SMS Proxy Address",-1);
			this.AddEntry("SMS2","proxyAddresses;sms","First secondary SMS Proxy Address",-1);
			this.AddEntry("SMS3","proxyAddresses;sms","Second secondary SMS Proxy Address",-1);
		}
		#endregion

		/// <summary>
		/// Splits with StringSplitOptions.None so that empty columns keep their positions. For
		/// example, headline "DisplayName;;ff_csid" with separator ";" sets DisplayName to 0 and
		/// FF_CSID to 2. If a name appears twice, the later column wins, because each match
		/// overwrites Index.
		/// </summary>
		private void MatchIndizes() 
		{
			string[] aHeadLine = m_headline.Split(new string[1]{m_separator},StringSplitOptions.None);
			for (int lc=0; lc<aHeadLine.Length; lc++)
			{
				string item = aHeadLine[lc];
				if (item!= null)
				{
					for (int lc2=0; lc2<this.GetItemCount(); lc2++)
					{
						HeadLineIndexItem hindex = this.GetItem(lc2);
						if (hindex!=null)
						{
							// Both sides are lower-cased, so a headline column "ad_surname" still
							// matches alias "AD_SURNAME".
							string tomatch = hindex.Alias.ToLower();
							if (tomatch == item.ToLower())
							{
								hindex.Index = lc;
							}
						}
					}
				}
			}
		}

	}
}
