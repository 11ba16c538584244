/*
 * Reads and writes one INI-style file through the Win32 private-profile calls, inside a current
 * section (the chapter) that OpenChapter or OpenSystemChapter must set before attribute calls.
 * GetAttribute and SetAttribute work on single keys of that section. The Priroza and raw-data
 * methods pack many NAME=value pairs, joined by "##", into one key: BasenodeData in the Basenode
 * section and GatewaynodeData in any other section. SetPrirozaAttribute writes each change at
 * once, while ResetCache, CachePrirozaAttribute and FlushCache, called in that order, edit a
 * private in-memory copy and write it back in one step.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
	public class ConfigurationPath
	{
		[DllImport("kernel32.dll",EntryPoint="GetPrivateProfileStringW",SetLastError=true,CharSet=CharSet.Unicode,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);
		[DllImport("kernel32.dll",EntryPoint="WritePrivateProfileStringA",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename); 

		private string m_path = "";
		/// <summary>
		/// Current section; while it is empty, SetAttribute and every write built on it return
		/// false.
		/// </summary>
		private string m_chapter = "";
		/// <summary>
		/// Packed pair string edited by CachePrirozaAttribute; it stays empty until ResetCache
		/// loads it, and only FlushCache writes it to the file.
		/// </summary>
		private string m_cache = "";

		public ConfigurationPath()
		{
			m_path = "";
		}

		public string GetCurrentChapter ()
		{
			return m_chapter;
		}

		public ConfigurationPath(string Path)
		{
			m_path = Path;
		}

		public string Path
		{
			set
			{
				m_path = value;
			}
			get
			{
				return m_path;
			}
		}

		public void OpenChapter(string Chapter)
		{
			m_chapter = Chapter;
		}

		public void OpenSystemChapter()
		{
			m_chapter = "Basenode";
		}

		public string GetAttribute(string Name)
		{
			try
			{
				string buffer = new string(' ',4096);
				// The "~E" default marks a missing key, because the call still returns a positive
				// count (2) when it copies that default; a zero return means an empty value and
				// falls through to "".
				if (GetPrivateProfileString(m_chapter, Name, "~E", buffer, 4096, m_path) > 0)
				{
					// The call null-terminates the value inside the 4096-character buffer, so the
					// text before the first '\0' is the value and the leftover padding is dropped.
					string [] params1 = buffer.Split('\0');
					string ret = params1[0];
					if (ret == "~E") return "";
					return ret;
				} 
			}
			catch
			{
				return "";
			}
			return "";
		}

		public bool SetAttribute(string Name, string Value)
		{
			// With no section there is nowhere to write, so this fails before touching the file; a
			// zero return from the write call also gives false.
			if (m_chapter == "") return false;
			try
			{
				if (WritePrivateProfileString(m_chapter, Name, Value, Path) > 0)
				{
					return true;
				}
			} 
			catch 
			{
				return false;
			}
			return false;
		}

		public string GetPrirozaAttribute(string Name)
		{
			string data = "";
			if (m_chapter == "Basenode") data = this.GetAttribute ("BasenodeData");
			else data = this.GetAttribute ("GatewaynodeData");

			if (data == "") return "";

			// Example: data "MSX=a##LOC=b" with Name "loc" splits into two pairs; "LOC=b" starts
			// with "LOC=", so Substring(4) returns "b". Only the requested name is upper-cased, so
			// stored names must be upper-case to be found.
			string [] params1 = data.Split (new string [] {"##"}, StringSplitOptions.RemoveEmptyEntries);
			if (params1.Length > 0)
			{
				foreach (string param in params1)
				{
					if (param.StartsWith(Name.ToUpper () + "="))
					{
						return param.Substring (Name.Length + 1);
					}
				}
			}
			// Reached when the packed key is empty or no pair starts with the name.
			return "";
		}

		public string GetRawData ()
		{
			string data = "";
			if (m_chapter == "Basenode") data = this.GetAttribute ("BasenodeData");
			else data = this.GetAttribute ("GatewaynodeData");

			return data;
		}

		public bool SetRawData(string RawData)
		{
			if (m_chapter == "Basenode") return this.SetAttribute("BasenodeData", RawData);
			else return this.SetAttribute ("GatewaynodeData", RawData);
		}

		public void ResetCache ()
		{
			m_cache = this.GetRawData ();
		}

		/// <summary>
		/// Replaces each pair starting with "AttributeName=" or appends a new pair, then writes at
		/// once. Example: "MSX=a##LOC=b" with LOC set to c becomes "MSX=a##LOC=c".
		/// </summary>
		public bool SetPrirozaAttribute(string AttributeName, string Value)
		{
			string data = this.GetRawData ();
			if (data.Length > 0)
			{
				string [] params1 = data.Split (new string [] {"##"}, StringSplitOptions.RemoveEmptyEntries);
				// The "##" prefix makes the test match only at the start of a pair, so setting LOC
				// does not treat "XLOC=..." as an existing LOC pair.
				if (("##" + data).Contains ("##" + AttributeName + "="))
				{
					// The string is rebuilt from the split pairs, so empty entries left by doubled
					// separators disappear and every pair with this name gets the new value.
					data = "";
					foreach (string param in params1)
					{
						if (param.StartsWith (AttributeName + "="))
						{
							if (data.Length > 0) data += "##" + AttributeName + "=" + Value;
							else data = AttributeName + "=" + Value;
						}
						else
						{
							if (data.Length > 0) data += "##" + param;
							else data = param;
						}
					}
				}
				else
				{
					// The name is absent, so the new pair goes on the end.
					data += "##" + AttributeName + "=" + Value;
				}
			}
			else
			{
				data = AttributeName + "=" + Value;
			}

			return this.SetRawData (data);
		}


		/// <summary>
		/// Same edit as SetPrirozaAttribute but only in memory. Call ResetCache first, otherwise
		/// FlushCache overwrites the key with just the cached pairs.
		/// </summary>
		public bool CachePrirozaAttribute (string AttributeName, string Value)
		{
			
			// Edits start from the cached copy, not the file, so they add up across calls until
			// FlushCache; the method returns true because nothing is written here.
			string data = this.m_cache;
			if (data.Length > 0)
			{
				string [] params1 = data.Split (new string [] {"##"}, StringSplitOptions.RemoveEmptyEntries);
				if (("##" + data).Contains ("##" + AttributeName + "="))
				{
					data = "";
					foreach (string param in params1)
					{
						if (param.StartsWith (AttributeName + "="))
						{
							if (data.Length > 0) data += "##" + AttributeName + "=" + Value;
							else data = AttributeName + "=" + Value;
						}
						else
						{
							if (data.Length > 0) data += "##" + param;
							else data = param;
						}
					}
				}
				else
				{
					data += "##" + AttributeName + "=" + Value;
				}
			}
			else
			{
				data = AttributeName + "=" + Value;
			
			}
			m_cache = data;
			return true;
		}

		public bool FlushCache()
		{
			// The write goes through SetRawData, so the section open at flush time decides which
			// key receives the cache.
			return this.SetRawData (m_cache);
		}

		public void DeleteChapter (string Chapter)
		{
			if (Chapter == "") return;
			try
			{
				// A null key name makes the write call remove the whole section; any exception is
				// ignored.
				WritePrivateProfileString (Chapter, null, null, Path);
			} 
			catch {}
		}

		public string [] GetChapters()
		{
			try
			{
				string buffer = new string(' ',1024);
				// Null section and key names ask for every section name, returned as
				// null-separated strings in a 1024-character buffer; a zero return (no sections)
				// or an exception gives null.
				if (GetPrivateProfileString(null, null, "", buffer, 1024, m_path) > 0)
				{
					return buffer.Split(new char [] {'\0'}, StringSplitOptions.RemoveEmptyEntries);
				}
			} 
			catch
			{
				return null;
			}
			return null;
		}
	}
}
