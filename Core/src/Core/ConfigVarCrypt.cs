using System;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
  /// <summary>
  /// Reversibly encrypts the passwords kept in the configuration file with the platform's data
  /// protection, for this machine (LocalMachine true) or for the current user only.
  /// </summary>
  public class ConfigVarCrypt
  {
    public string Encode( string Plain, bool LocalMachine )
    {
      byte[] data = ProtectedData.Protect( Encoding.UTF8.GetBytes( Plain ), null, Scope( LocalMachine ) );
      return Convert.ToBase64String( data );
    }

    /// <summary>
    /// Throws when the text was not made by Encode with the same scope.
    /// </summary>
    public string Decode( string Encoded, bool LocalMachine )
    {
      byte[] data = ProtectedData.Unprotect( Convert.FromBase64String( Encoded ), null, Scope( LocalMachine ) );
      return Encoding.UTF8.GetString( data );
    }

    private static DataProtectionScope Scope( bool LocalMachine )
    {
      return LocalMachine ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
    }
  }
}
