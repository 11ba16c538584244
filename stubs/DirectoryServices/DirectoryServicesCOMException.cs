// Stand-in for the framework's System.DirectoryServices for this project, speaking LDAP through
// Novell.Directory.Ldap. This file: the exception LDAP errors are raised as, with the HRESULT
// Windows gives (ErrorCode, e.g. 0x80072030 no such object, 0x8007052E bad logon) and the
// server's own diagnostic (ExtendedError, ExtendedErrorMessage).
using System;
using System.Runtime.InteropServices;

namespace System.DirectoryServices
{
    [Serializable]
    public class DirectoryServicesCOMException : COMException
    {
        public DirectoryServicesCOMException() { }

        public DirectoryServicesCOMException(string message) : base(message) { }

        public DirectoryServicesCOMException(string message, Exception inner) : base(message, inner) { }

        internal DirectoryServicesCOMException(string message, int hresult, int extendedError, string extendedErrorMessage, Exception inner)
            : base(message, inner)
        {
            HResult = hresult;
            ExtendedError = extendedError;
            ExtendedErrorMessage = extendedErrorMessage;
        }

        public int ExtendedError { get; }

        public string ExtendedErrorMessage { get; }
    }
}
