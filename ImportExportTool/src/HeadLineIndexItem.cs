/*
 * Describes one headline column: an alias, a code, a display text and the column position, which
 * stays -1 until a headline match sets it. All four values are plain read-write properties with no
 * checks.
 */
using System;

namespace   Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for HeadLineIndexItem.
	/// </summary>
	internal class HeadLineIndexItem
	{
		private string m_item_alias = "";
		private string m_item_code = "";
		private string m_item_display = "";
		/// <summary>
		/// -1 means no column; HeadLineIndex returns this value unchanged from its index lookups.
		/// </summary>
		private int m_item_h_index = -1;


		public HeadLineIndexItem(){}

		public HeadLineIndexItem(string Alias, string Code, string Display, int index)
		{
			m_item_alias = Alias;
			m_item_code = Code;
			m_item_display = Display;
			m_item_h_index = index;
		}

		public string Alias
		{
			get
			{
				return m_item_alias;
			}
			set
			{
				m_item_alias = value;
			}
		}

		public string FadsiCode
		{
			get
			{
				return m_item_code;
			}
			set
			{
				m_item_code = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return m_item_display;
			}
			set
			{
				m_item_display = value;
			}
		}

		public int Index
		{
			get
			{
				return m_item_h_index;
			}
			set
			{
				m_item_h_index = value;
			}
		}
	}
}
