/*
 * Holds a process-wide server list and writes debug log lines. GlobalServerList keeps one shared
 * array that every caller reads and replaces. CsLog.Log prefixes a message with a local timestamp
 * and appends it to a fixed file, but only when a registry switch is positive. Any failure, from
 * the registry read to the file write, is swallowed, so logging never throws to the caller.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.DirectoryServices;
    using System.DirectoryServices.Protocols;
    using System.IO;
    using System.Management.Automation;
    using System.Net.NetworkInformation;
    using System.Resources;
    using System.Runtime.Remoting;
    using System.Security.Principal;
    using System.Windows.Forms;
    using Microsoft.ManagementConsole;
    using Microsoft.Win32;

    public static class GlobalServerList
    {
        /// <summary>
        /// Static, so it is shared by every caller in the process and stays null until first set.
        /// </summary>
        private static string[] m_global_serverlist;

        public static string[] List
        {
            get => m_global_serverlist;
            set => m_global_serverlist = value;
        }
    }

    internal class CsLog
    {
        public static void Log(string LogString)
        {
            try
            {
                RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Priroza");
                int num = 0;
                if (registryKey != null)
                {
                    // If the key exists but the value is missing or not an integer, this cast
                    // throws and the outer catch ends the call without writing anything.
                    num = (int)registryKey.GetValue("mmcdebug");
                }

                DateTime now = DateTime.Now.ToLocalTime();
                // D2 and D3 zero-pad the fields, so day 5 becomes 05 and 7 milliseconds becomes
                // 007.
                LogString = string.Format("[{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}:{5:D2}.{6:D3}] ", now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second, now.Millisecond)
                    + LogString;
                // A zero or negative value, or a missing key, leaves logging off.
                if (num > 0)
                {
                    string path = "c:\\jalribex.log";
                    try
                    {
                        // Each call opens, appends, flushes and closes the file, so no handle
                        // stays open between calls.
                        StreamWriter streamWriter = File.AppendText(path);
                        streamWriter.WriteLine(LogString);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            catch { }
        }
    }
}
