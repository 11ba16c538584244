/*
 * Keeps lists of configuration files in per-user registry values under the mmc_config key.
 * Numbered BaseConfigurationPath_n values hold plain file paths, and numbered
 * GatewayConfigurationPath_n values hold "file;chapter;server" strings. LoadValues turns those
 * values into ConfigurationPath objects in a ConfPathCollection. SaveValues and CleanReg rewrite
 * or remove the values, while AddConnectorToReg and RemoveConnectorFromReg add or drop single
 * gateway entries.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
	public class LocalConfig
	{
		ConfPathCollection m_list = null;
		public LocalConfig()
		{
			m_list = new ConfPathCollection();
		}

		public ConfPathCollection Items
		{
			get
			{
				return m_list;
			}
		}

		public bool AddConnectorToReg(string File, string Server, string Chapter)
		{
			// The stored order is file, chapter, server, and LoadValues splits the parts back in
			// that order.
			string Value = File + ";" + Chapter + ";" + Server;
			try
			{
				RegistryKey Key = Registry.CurrentUser.CreateSubKey(@"Software\Priroza\mmc_config");
				// Count covers all values on the key, base entries included, so the loop probes _1
				// to _Count+1 (at least two names). With at most Count gateway names present, one
				// probe finds a free slot. Example: _1 and _2 in use, Count 2, so it probes _1,
				// _2, _3 and writes _3.
				int Count = Key.ValueCount;
				if (Count == 0) Count = 1;
				for (int i = 0; i <= Count; i++)
				{
					string Name = string.Format ("GatewayConfigurationPath_{0}", i + 1);
					string Val = (string) Key.GetValue(Name);
					if (Val == null)
					{
						Key.SetValue(Name, Value);
						return true;
					}
					else
					{
						// An existing entry equal to the new one, ignoring case, ends the scan
						// with false, but only when it comes before the first free slot.
						if (Value.ToLower () == Val.ToLower ()) return false;
					}
				}
			} 
			catch
			{
				return false;
			}
			return false;
		}

		public bool SaveValues (bool basenode)
		{
			// Old entries are cleared first so numbering restarts at _1; with basenode false
			// nothing is written back, so the gateway entries are only removed.
			this.CleanReg (basenode);
			if (basenode)
			{
				try
				{
					RegistryKey Key = Registry.CurrentUser.CreateSubKey(@"Software\Priroza\mmc_config");
					int i = 1;
					foreach (ConfigurationPath config in this.m_list)
					{
						string Name = string.Format ("BaseConfigurationPath_{0}", i);
						Key.SetValue (Name, config.Path);
						i++;
					}
				} 
				catch
				{
					return false;
				}
			}
			return true;
		}

		private void CleanReg (bool basenode)
		{
			if (basenode)
			{
				try
				{
					RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config", true);
					int Count = Key.ValueCount;
					// Names _1 up to the total value count are deleted. DeleteValue throws on a
					// missing name, so the empty catch ends deletion at the first gap, and a
					// missing key (null from OpenSubKey) is ignored the same way.
					for (int i = 0; i < Count; i++)
					{
						string Name = string.Format ("BaseConfigurationPath_{0}", i + 1);
						Key.DeleteValue (Name);
					}
				} 
				catch {}
			}
			else
			{
				try
				{
					RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config", true);
					int Count = Key.ValueCount;
					for (int i = 0; i < Count; i++)
					{
						string Name = string.Format ("GatewayConfigurationPath_{0}", i + 1);
						Key.DeleteValue (Name);
					}
				}
				catch {}
			}
		}

		public bool RemoveConnectorFromReg(string Filename, string CommonName)
		{
			// A separate LocalConfig holds the loaded entries, so they do not land in this
			// instance's list.
			LocalConfig cfg = new LocalConfig ();
			cfg.LoadValues (false);
			this.CleanReg (false);
			foreach (ConfigurationPath path in cfg.Items)
			{
				// Survivors are rewritten from _1 in load order, keeping each entry whose Conn
				// attribute differs from CommonName; the chapter written back is that Conn value
				// and the server is the MSX pair.
				if (CommonName != path.GetAttribute ("Conn"))
				{
					this.AddConnectorToReg (path.Path, path.GetPrirozaAttribute ("MSX"), path.GetAttribute ("Conn"));
				}
			}
			return true;
		}

		public bool LoadValues (bool basenode)
		{
			if (basenode)
			{
				try
				{
					RegistryKey Key = Registry.CurrentUser.OpenSubKey (@"Software\Priroza\mmc_config");
					int Count = Key.ValueCount;
					// Names _1 to _Count are probed; missing ones read as "" and are skipped.
					// Results are appended, so calling again on the same instance adds duplicates.
					for (int i = 0; i < Count; i++)
					{
						string Name = string.Format ("BaseConfigurationPath_{0}", i + 1);
						string Val = (string) Key.GetValue (Name, "");
						if (Val != "")
						{
							ConfigurationPath config;
							config = new ConfigurationPath (Val);
							this.m_list.Add(config);
						}
					}
				} 
				catch
				{
					return false;
				}
			}
			else
			{
				try
				{
					RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Priroza\mmc_config");
					int Count = Key.ValueCount;
					for (int i = 0; i < Count; i++)
					{
						string Name = string.Format ("GatewayConfigurationPath_{0}", i + 1);
						string Val = (string) Key.GetValue (Name, "");
						if (Val != "")
						{
							string [] params1 = Val.Split (new string [] {";"}, StringSplitOptions.RemoveEmptyEntries);
							// Values that do not split into exactly three non-empty parts are
							// skipped; the server part is read but not used.
							if (params1.Length == 3)
							{
								string file = params1[0];
								string Chapter = params1[1];
								string Server = params1[2];
								ConfigurationPath config = new ConfigurationPath (file);
								config.OpenChapter (Chapter);
								this.m_list.Add (config);
							}
						}
					}
				}
				catch
				{
					return false;
				}
			}
			return true;
		}
	}


	/// <summary>
	/// Typed wrapper over CollectionBase that stores and hands out ConfigurationPath items.
	/// </summary>
	public class ConfPathCollection : CollectionBase
	{
		public ConfigurationPath this[int index]
		{
			get{return (ConfigurationPath)List[index];}
			set{List[index]=value;}
		}

		public int Add(ConfigurationPath item)
		{
			return List.Add(item);
		}
		public int IndexOf(ConfigurationPath item)
		{
			return List.IndexOf(item);
		}
		public void Insert(int index, ConfigurationPath item)
		{
			List.Insert(index,item);
		}
		public void Remove(ConfigurationPath item)
		{
			List.Remove(item);
		}
		public bool Contains(ConfigurationPath item)
		{
			return List.Contains(item);
		}
	}

}
