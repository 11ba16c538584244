using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DSGetDCName
{
    /// <summary>
    /// Service für das Holen der DC-Informationen
    /// </summary>
    public class WinAPIDCService : object
    {
        #region Externe WIN32 API Calls

        /// <summary>
        /// DomainGuid is passed as Int32 0 so a null pointer is sent and no GUID filter is applied.
        /// </summary>
        [DllImport("Netapi32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern Int32 DsGetDcName(
            [MarshalAs(UnmanagedType.LPTStr)]
        string ComputerName,
            [MarshalAs(UnmanagedType.LPTStr)]
        string DomainName,
            [In]
        Int32 DomainGuid,
            [MarshalAs(UnmanagedType.LPTStr)]
        string SiteName,
        UInt32 Flags, out IntPtr pDOMAIN_CONTROLLER_INFO);

        [DllImport("Netapi32.dll", SetLastError = true)]
        private static extern Int32 NetApiBufferFree(IntPtr Buffer);

        #endregion

        #region Public Functions

        /// <summary>
        /// Methode, um den NetbiosDomainName anhand des DNSDomainName vom PDC zu holen.
        /// </summary>
        /// <param name="DomainDNSName"></param>
        /// <returns></returns>
        public String GetNetbiosDomainNameFromDNSName(String DomainDNSName)
        {
            try
            {
                // Asks for the flat name of the domain whose DNS name is given; on any failure, or
                // if no name comes back, the method returns an empty string.
                DOMAIN_CONTROLLER_INFO DCInfo = DsGetDCNameCS("", DomainDNSName, "", DSGETDCNAME_FLAGS.DS_RETURN_FLAT_NAME | DSGETDCNAME_FLAGS.DS_IS_DNS_NAME);
                if (DCInfo.DomainName.Length > 0)
                {
                    return DCInfo.DomainName;
                }
                else
                {
                    return "";
                }

            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gibt die Netzwerkinformationen über den lokalen NT Server bzw. den PDC des Networks zurück.
        /// </summary>
        /// <param name="ComputerName"></param>
        /// <param name="DomainName"></param>
        /// <param name="SiteName"></param>
        /// <param name="Flags"></param>
        /// <returns></returns>
        public DOMAIN_CONTROLLER_INFO DsGetDCNameCS(String ComputerName, String DomainName, String SiteName, DSGETDCNAME_FLAGS Flags)
        {
            DOMAIN_CONTROLLER_INFO RetVar;  // retVar as INFO-struct
            IntPtr pDCInfo = IntPtr.Zero;   // create pointer for return value
            try
            {
                // Empty strings are marshalled as empty, not null, pointers for the computer and
                // site names.
                Int32 result = DsGetDcName(ComputerName, DomainName, 0, SiteName, Convert.ToUInt32(Flags), out pDCInfo);
                //The method succeded : lets take the information
                if (result == 0)
                {
                    // The structure is copied into managed memory before the finally block frees
                    // the native buffer, so no pointer into it outlives this call.
                    RetVar = (DOMAIN_CONTROLLER_INFO)Marshal.PtrToStructure(pDCInfo, typeof(DOMAIN_CONTROLLER_INFO));
                }
                else //The call wasn't successful. Lets use Win32Exception to process the raised error
                {
                    // The nonzero return is itself the Win32 error code, so it is passed straight
                    // to Win32Exception rather than read from GetLastError.
                    throw new Win32Exception(result);
                }
            }
            finally
            {
                // Runs on both success and failure; on failure pDCInfo is still IntPtr.Zero unless
                // the API set it.
                NetApiBufferFree(pDCInfo);
            }
            return (RetVar);
        }

        #endregion

    }
}
