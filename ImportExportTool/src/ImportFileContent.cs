/*
 * Collects text lines in the order they are added. It gives them back one at a time by position,
 * or all at once as a new array.
 */
using System;
using System.Collections;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for ImportFileContent.
	/// </summary>
	internal class ImportFileContent
	{
		private ArrayList m_list;

		public ImportFileContent()
		{
			m_list = new ArrayList();
		}

		public void AddLine(string Line)
		{
			m_list.Add(Line);
		}

		public int GetLineCount() { return m_list.Count;}

		/// <summary>
		/// Any position outside 0..count-1 returns null instead of throwing.
		/// </summary>
		public string GetLine(int index)
		{
			if (index >= m_list.Count) 
			{
				return null;
			}
			if (index<0)
			{
				return null;
			}
			return (string)m_list[index];
		}

		/// <summary>
		/// Builds a new array on each call, so changing the returned array leaves the stored list
		/// as it is.
		/// </summary>
		public string[] GetContent()
		{
			int Count = this.GetLineCount();
			string[] sContent = new String[Count];
			for (int lc=0; lc<Count; lc++)
			{
				sContent[lc] = this.GetLine(lc);
			}
			return sContent;
		}
	}
}
