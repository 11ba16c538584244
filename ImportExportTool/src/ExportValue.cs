using System;

namespace   Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// One pair of ExportMappingTable: the column alias and the server setting code.
	/// </summary>
	internal class ExportValue
	{
		private string m_name = "";
		private string m_value = "";

		public ExportValue(){}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}
	}
}
