/*
 * Managed declarations for calling DsGetDcName: the request flags and the DOMAIN_CONTROLLER_INFO
 * structure the call returns. Sequential layout with CharSet.Auto and LPTStr strings lines the
 * fields up with the native structure, using wide strings on Unicode systems.
 */
using System;
using System.Runtime.InteropServices;

namespace DSGetDCName
{
    /// <summary>
    /// The DsGetDcName flags the service passes.
    /// </summary>
    [Flags]
    public enum DSGETDCNAME_FLAGS : uint
    {
        /// <summary>
        /// The flags combine by bitwise OR: the first marks the domain name as a DNS name, the
        /// second asks for the flat NetBIOS name.
        /// </summary>
        DS_IS_DNS_NAME = 0x00020000,
        DS_RETURN_FLAT_NAME = 0x80000000
    }

    /// <summary>
    /// The Win32 DOMAIN_CONTROLLER_INFO that DsGetDcName returns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct DOMAIN_CONTROLLER_INFO
    {
        /// <summary>
        /// The field order must stay as in the native structure, since marshalling follows
        /// declaration order.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DomainControllerName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DomainControllerAddress;
        public uint DomainControllerAddressType;
        public Guid DomainGuid;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DomainName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DnsForestName;
        public uint Flags;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string DcSiteName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string ClientSiteName;
    }
}
