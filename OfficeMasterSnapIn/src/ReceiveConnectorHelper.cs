/*
 * Installs or deletes connectors through a native library, choosing one of two P/Invoke bindings
 * at run time. Install and Delete check the processor architecture on every call. They then route
 * to JALRIBEXAD64 (jalribexad.dll) or JALRIBEXAD (jalribexad32.dll), passing a language code taken
 * from the current thread culture. Install tries the failover-connector entry point first and
 * calls the plain receive-connector one only when that call throws. Both methods return the native
 * Int32 result, or -1 when a native call throws outside that fallback.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Summary description for ReceiveConnectorHelper.
    /// </summary>
    /// 
    internal class ReceiveConnectorHelper
    {
        /// <summary>
        /// The result is whatever the first native call that does not throw returns. On the x64
        /// path, a throw from the failover call is reported in a message box before the fallback
        /// runs. On the 32-bit path the same throw is swallowed silently. Once IsX64 is true both
        /// x64 branches return, so the 32-bit binding is never reached in that case.
        /// </summary>
        public int Install(string ComponentServer, string MainServer, string InstallServer, int Port, string SvcAccount, string SvcPassword)
        {
            try
            {
                if (IsX64())
                {
                    try
                    {
                        return JALRIBEXAD64.FailoverConnectorInstall(GetLanguage(), ComponentServer, MainServer, InstallServer, Port, SvcAccount, SvcPassword);
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is shown. The dialog blocks until dismissed,
                        // and the receive-connector install still runs afterwards.
                        MessageBox.Show(ex.Message);
                    }
                    return JALRIBEXAD64.ReceiveConnectorInstall(GetLanguage(), ComponentServer, MainServer, InstallServer, Port, SvcAccount, SvcPassword);
                }
            }
            catch
            {
                // Catches a throw from the x64 fallback call, or from IsX64 or GetLanguage, and
                // turns it into -1 with no message.
                return -1;
            }

            try
            {
                try
                {
                    // A normal return, including any error code the native function reports, ends
                    // Install here. The fallback runs only on an exception, such as
                    // DllNotFoundException or EntryPointNotFoundException.
                    return JALRIBEXAD.FailoverConnectorInstall(GetLanguage(), ComponentServer, MainServer, InstallServer, Port, SvcAccount, SvcPassword);
                }
                catch
                {
                }
                // Reached only when the failover call above threw.
                return JALRIBEXAD.ReceiveConnectorInstall(1, ComponentServer, MainServer, InstallServer, Port, SvcAccount, SvcPassword);
            }
            catch { return -1; };
        }

        /// <summary>
        /// Uses the same architecture routing as Install, but with a single entry point and no
        /// fallback. The native return value is passed through unchanged, and any exception from
        /// the chosen binding becomes -1.
        /// </summary>
        public int Delete(string CommonName, string InstallServer)
        {
            try
            {
                if (IsX64())
                {
                    return JALRIBEXAD64.ReceiveConnectorDelete(GetLanguage(), CommonName, InstallServer);
                }
            }
            catch
            {
                return -1;
            }
            try
            {
                return JALRIBEXAD.ReceiveConnectorDelete(GetLanguage(), CommonName, InstallServer);
            }
            catch
            {
                return -1;
            }

        }

        /// <summary>
        /// Shows a stop dialog and returns -1 without calling the native library, and none of its
        /// parameters are read. Callers therefore cannot tell this case apart from a failed install
        /// by the return value alone.
        /// </summary>
        public int InstallEx(string ComponentServer, string MainServer, string InstallServer, int Port, string SvcAccount, string SvcPassword, string AdsUsername, string AdsPassword, string AdsDC, ushort AdsPort)
        {
            MessageBox.Show("This function is not available for remote AD connections at the moment.", "Install Receive Connector", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return -1;
        }

        /// <summary>
        /// Mirrors InstallEx for deletion: it shows a dialog and then returns -1.
        /// </summary>
        public int DeleteEx(string CommonName, string InstallServer, string AdsUsername, string AdsPassword, string AdsDC, ushort AdsPort)
        {
            MessageBox.Show("This function is not available for remote AD connections at the moment.", "Delete Receive Connector", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return -1;
        }


        /// <summary>
        /// Compares the full culture name exactly, so only de-DE maps to 1. de-AT, de-CH and every
        /// other culture give 2.
        /// </summary>
        private int GetLanguage() //1 = german, 2 = default
        {
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "de-DE")
                return 1;
            return 2; 
        }

        /// <summary>
        /// Windows sets PROCESSOR_ARCHITECTURE per process, and a 32-bit process on 64-bit Windows
        /// sees x86. This therefore tells whether the running process is 64-bit, which decides
        /// which DLL it can load. AMD64, IA64 and ARM64 contain 64 and give true; x86 or an unset
        /// variable give false.
        /// </summary>
        private bool IsX64()
        {
            string arch = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            if ((arch != null) && (arch.Contains("64")))
                return true;
            return false;
        }
    }

    /// <summary>
    /// Entry points in jalribexad.dll, used when IsX64 is true. Strings are marshalled as ANSI,
    /// so characters outside the code page are not passed through intact.
    /// </summary>
    class JALRIBEXAD64
    {
        /// <summary>
        /// These three declarations omit CharSet, but the explicit LPStr MarshalAs still marshals
        /// their strings as ANSI. Language and Port are passed as plain 32-bit integers.
        /// </summary>
        [DllImport("jalribexad.dll")]
        static public extern Int32 FailoverConnectorInstall([In] Int32 Language, [MarshalAs(UnmanagedType.LPStr)]String ComponentServer, [MarshalAs(UnmanagedType.LPStr)] String MainServer, [MarshalAs(UnmanagedType.LPStr)] String InstallServer, [In] Int32 Port, [MarshalAs(UnmanagedType.LPStr)] String SvcAccount, [MarshalAs(UnmanagedType.LPStr)] String SvcPassword);
        [DllImport("jalribexad.dll")]
        static public extern Int32 ReceiveConnectorInstall([In] Int32 Language, [MarshalAs(UnmanagedType.LPStr)]String ComponentServer, [MarshalAs(UnmanagedType.LPStr)] String MainServer, [MarshalAs(UnmanagedType.LPStr)] String InstallServer, [In] Int32 Port, [MarshalAs(UnmanagedType.LPStr)] String SvcAccount, [MarshalAs(UnmanagedType.LPStr)] String SvcPassword);
        [DllImport("jalribexad.dll")]
        static public extern Int32 ReceiveConnectorDelete([In] Int32 Language, [MarshalAs(UnmanagedType.LPStr)]String CommonName, [MarshalAs(UnmanagedType.LPStr)] String InstallServer);


        /// <summary>
        /// Boolean parameters use default marshalling, which passes a 4-byte Win32 BOOL. The
        /// StringBuilder is marshalled as a writable ANSI buffer, so text written by the native
        /// function comes back in it. The Int32 that follows the buffer is passed as a separate
        /// value.
        /// </summary>
        [DllImport("jalribexad.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 GetUserConfiguration([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, System.Text.StringBuilder ConfigurationChain, [In] Int32 ccConfigurationChain);

        [DllImport("jalribexad.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 SetUserConfiguration([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, [MarshalAs(UnmanagedType.LPStr)] String ConfigurationChain);

        /// <summary>
        /// The Ex forms add a second writable buffer with its own Int32 and a ref UInt32 the native
        /// code can set. This lets both an error text and an error code come back alongside the
        /// Int32 return.
        /// </summary>
        [DllImport("jalribexad.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 GetUserConfigurationEx([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, System.Text.StringBuilder ConfigurationChain, [In] Int32 ccConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 pErrorCode);

        [DllImport("jalribexad.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 SetUserConfigurationEx([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, [MarshalAs(UnmanagedType.LPStr)] String ConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 pErrorCode);


        /// <summary>
        /// Unlike the non-OAuth entry points, Server comes before Uri here. LogonUri, TenantId,
        /// AppId and Secret take the place of Username and Password. Arguments are matched by
        /// position, so callers must follow this order.
        /// </summary>
        [DllImport("jalribexad.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 SetUserConfigurationOAuth([MarshalAs(UnmanagedType.LPStr)] String Server, [MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String LogonUri, [MarshalAs(UnmanagedType.LPStr)] String TenantId, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String AppId, [MarshalAs(UnmanagedType.LPStr)] String Secret, [MarshalAs(UnmanagedType.LPStr)] String Address, [MarshalAs(UnmanagedType.LPStr)] String ConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 pErrorCode);

        [DllImport("jalribexad.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 GetUserConfigurationOAuth([MarshalAs(UnmanagedType.LPStr)] String Server, [MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String LogonUri, [MarshalAs(UnmanagedType.LPStr)] String TenantId, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String AppId, [MarshalAs(UnmanagedType.LPStr)] String Secret, [MarshalAs(UnmanagedType.LPStr)] String Address, System.Text.StringBuilder ConfigurationChain, [In] Int32 ccConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 pErrorCode);

    }

    /// <summary>
    /// Same signatures as JALRIBEXAD64 but bound to jalribexad32.dll; the two classes must be
    /// kept in step.
    /// </summary>
    class JALRIBEXAD
    {
        /// <summary>
        /// Parameter names in this class may differ from the 64-bit class, such as ErrorCode versus
        /// pErrorCode, without effect. Only the order and types must match the native export.
        /// </summary>
        [DllImport("jalribexad32.dll")]
        static public extern Int32 FailoverConnectorInstall([In] Int32 Language, [MarshalAs(UnmanagedType.LPStr)]String ComponentServer, [MarshalAs(UnmanagedType.LPStr)] String MainServer, [MarshalAs(UnmanagedType.LPStr)] String InstallServer, [In] Int32 Port, [MarshalAs(UnmanagedType.LPStr)] String SvcAccount, [MarshalAs(UnmanagedType.LPStr)] String SvcPassword);
        [DllImport("jalribexad32.dll")]
        static public extern Int32 ReceiveConnectorInstall([In] Int32 Language, [MarshalAs(UnmanagedType.LPStr)]String ComponentServer, [MarshalAs(UnmanagedType.LPStr)] String MainServer, [MarshalAs(UnmanagedType.LPStr)] String InstallServer, [In] Int32 Port, [MarshalAs(UnmanagedType.LPStr)] String SvcAccount, [MarshalAs(UnmanagedType.LPStr)] String SvcPassword);
        [DllImport("jalribexad32.dll")]
        static public extern Int32 ReceiveConnectorDelete([In] Int32 Language, [MarshalAs(UnmanagedType.LPStr)]String CommonName, [MarshalAs(UnmanagedType.LPStr)] String InstallServer);


        /// <summary>
        /// Same buffer and BOOL marshalling as the 64-bit GetUserConfiguration. Any change to a
        /// signature has to be made in both classes, since Install and Delete pick the class by
        /// architecture at run time.
        /// </summary>
        [DllImport("jalribexad32.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 GetUserConfiguration([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, System.Text.StringBuilder ConfigurationChain, [In] Int32 ccConfigurationChain);

        [DllImport("jalribexad32.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 SetUserConfiguration([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, [MarshalAs(UnmanagedType.LPStr)] String ConfigurationChain);

        [DllImport("jalribexad32.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 GetUserConfigurationEx([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, System.Text.StringBuilder ConfigurationChain, [In] Int32 ccConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 ErrorCode);

        [DllImport("jalribexad32.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 SetUserConfigurationEx([MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String Server, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String Username, [MarshalAs(UnmanagedType.LPStr)] String Password, [MarshalAs(UnmanagedType.LPStr)] String Address, [MarshalAs(UnmanagedType.LPStr)] String ConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 ErrorCode);


        [DllImport("jalribexad32.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 SetUserConfigurationOAuth([MarshalAs(UnmanagedType.LPStr)] String Server, [MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String LogonUri, [MarshalAs(UnmanagedType.LPStr)] String TenantId, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String AppId, [MarshalAs(UnmanagedType.LPStr)] String Secret, [MarshalAs(UnmanagedType.LPStr)] String Address, [MarshalAs(UnmanagedType.LPStr)] String ConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 pErrorCode);

        [DllImport("jalribexad32.dll", CharSet = CharSet.Ansi)]
        static public extern Int32 GetUserConfigurationOAuth([MarshalAs(UnmanagedType.LPStr)] String Server, [MarshalAs(UnmanagedType.LPStr)] String Uri, [MarshalAs(UnmanagedType.LPStr)] String LogonUri, [MarshalAs(UnmanagedType.LPStr)] String TenantId, [In] Boolean SSL, [In] Boolean IgnoreCert, [MarshalAs(UnmanagedType.LPStr)] String AppId, [MarshalAs(UnmanagedType.LPStr)] String Secret, [MarshalAs(UnmanagedType.LPStr)] String Address, System.Text.StringBuilder ConfigurationChain, [In] Int32 ccConfigurationChain, System.Text.StringBuilder ErrorText, [In] Int32 ccErrorText, ref UInt32 pErrorCode);
    }
}
