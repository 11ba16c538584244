/*
 * Splits a line into fields on a separator, but keeps separators that lie between a pair of
 * delimiters as part of the field. ReplaceSeparatorBetweenDelimiters first masks those inner
 * separators, and any escaped delimiters, with placeholder tokens. The text is then split on the
 * separator, and the tokens are turned back into the real characters in each field.
 * RetrieveSeparator picks a separator by looking at a line.
 */
using System;

namespace          Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// Summary description for ParserHelper.
	/// </summary>
	public class ParserHelper
	{
		private string m_delimiter = "";
		private string m_separator = "";

		/// <summary>
		/// When a field is split, any text that already contains these tokens also turns into the
		/// separator or delimiter.
		/// </summary>
		private string m_del_alias = "[DELIMITER]";
		private string m_sep_alias = "[SEPARATOR]";
		private string m_emp_alias = "EMPTY";


		public ParserHelper(string Separator, string Delimiter)
		{
			m_delimiter = Delimiter;
			m_separator = Separator;
		}

		public string Separator
		{
			get
			{
				return m_separator;
			}
			set
			{
				m_separator = value;
			}
		}

		public string Delimiter
		{
			get
			{
				return m_delimiter;
			}
			set
			{
				m_delimiter = value;
			}
		}

		public string EmptyAlias
		{
			get
			{
				return m_emp_alias;
			}
			set
			{
				m_emp_alias = value;
			}
		}

		/// <summary>
		/// Returns the first comma, semicolon or colon found in the line, so "a:b;c" gives ":".
		/// Returns null when none of them occurs.
		/// </summary>
		public string RetrieveSeparator(string Line) 
		{
			string tosplit = Line;
			for (int lc=0; lc<tosplit.Length; lc++)
			{
				switch (tosplit[lc])
				{
					case ',':
						return ",";
					case ';':
						return ";";
					case ':':
						return ":";
				}
			}
			return null;
		}

		public string[] Split(string Source)
		{
			return Split(Source, false);
		}

		/// <summary>
		/// Trace with separator ";" and delimiter a double quote: a;"b;c";d is masked to
		/// a;b[SEPARATOR]c;d and then splits into "a", "b;c" and "d". With Trim, each field also
		/// loses surrounding whitespace and then any leading apostrophes.
		/// </summary>
		public string[] Split(string Source, bool Trim)
		{
			string[] Result = ReplaceSeparatorBetweenDelimiters(Source).Split(new string[1]{m_separator},StringSplitOptions.None);
            for (int lc = 0; lc < Result.Length; lc++)
            {
                if (Result[lc] == null)
                {
                    Result[lc] = m_emp_alias; ;
                }
                else
                {
						Result[lc] = Result[lc].Replace(m_sep_alias, m_separator);
						Result[lc] = Result[lc].Replace(m_del_alias, m_delimiter);
						if (Trim)
						{
							Result[lc] = Result[lc].Trim();
							Result[lc] = Result[lc].TrimStart(new char[1]{'\''});
						}				

					}
			}
			return Result;
		}



		/// <summary>
		/// A backslash followed by the delimiter becomes the delimiter token first, so it neither
		/// opens nor closes a pair. After splitting on the delimiter, the odd-numbered parts lie
		/// outside pairs and the even-numbered parts lie inside, where separators are masked. The
		/// delimiter characters themselves are dropped.
		/// </summary>
		private string ReplaceSeparatorBetweenDelimiters(string Source)
		{
			string Text = Source;
            string sResult = "";
            int _cntr = 0;
			string[] _parts = Text.Replace("\\" + Delimiter, m_del_alias).Split(new string[1] { Delimiter }, StringSplitOptions.None);
			foreach (string _part in _parts)
			{
                _cntr++;
                if (_cntr%2 != 0)
                {
                    sResult += _part;
                }
                else
                {
                    sResult += _part.Replace(Separator, m_sep_alias);
                }
            }
            return sResult;
		}
	}
}
