namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Encrypts the passwords kept in connector and base-node settings, for this machine.
    /// </summary>
    public class CSVarCrypt : Core.ConfigVarCrypt
    {
        public string Encode(string Plain)
        {
            return Encode(Plain, true);
        }

        /// <summary>
        /// Throws when the text was not made by Encode.
        /// </summary>
        public string Decode(string Encoded)
        {
            return Decode(Encoded, true);
        }
    }
}
