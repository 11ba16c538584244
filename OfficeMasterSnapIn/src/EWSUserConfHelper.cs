/*
 * Sends per-user configuration writes and reads to static methods on JALRIBEXAD or JALRIBEXAD64,
 * choosing between them on each call through the PROCESSOR_ARCHITECTURE check in IsX64. The calls
 * use either a username and password or an app id, secret and tenant. Each extended call gets
 * 4096-character StringBuilder buffers for settings and error text plus a ref error code, and the
 * results land in two fields that GetLastError and GetLastErrorCode report. The username/password
 * methods fall back to older calls without error outputs when the extended call throws, while the
 * OAuth methods have no fallback. An instance keeps only its latest outcome, so calls from several
 * threads on one instance overwrite each other's error state.
 */
using System;
using System.Text;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Holds no connection or settings between calls; its only state is the error code and text
    /// left by whichever method ran last.
    /// </summary>
    public class EWSUserConfHelper
    {
        /// <summary>
        /// Handed by ref to every extended and OAuth call, so those calls can change it; the
        /// fallback calls never touch it, leaving the code from an earlier call in place.
        /// </summary>
        uint m_errorcode;
        /// <summary>
        /// Starts empty, so GetLastError returns "" until some call stores text here.
        /// </summary>
        string m_errortext = "";

        /// <summary>
        /// Konfiguration im EWS setzen
        /// </summary>
        /// <param name="Uri">Uri des EWS (mybox.domain.com)</param>
        /// <param name="Server">Interner Servername</param>
        /// <param name="SSL">Ssl verwenden</param>
        /// <param name="IgnoreCert">Fehlerhaftes Zertifikat ignorieren</param>
        /// <param name="Username">Username für die Konfiguration</param>
        /// <param name="Password">Passwort für die Konfiguration</param>
        /// <param name="Address">EMail-Adresse des Benutzers dessen Einstellung gesetzt werden soll</param>
        /// <param name="ConfigurationChain">Kette aller zu setzenden Einstellungen<Code>Chain1#Wert1|Chain2#Wert2</Code></param>
        /// <returns>-1 Fehler / 0 nicht gefunden / 1 Erfolg / 2 create / 3 update</returns>
        public int SetUserProperties(string Uri, string Server, bool SSL, bool IgnoreCert, string Username, string Password, string Address, String ConfigurationChain)
        {
            // Stays 0 if the extended call throws before assigning; the fallback then overwrites
            // it.
            int ret = 0;

            try
            {
                // Picks the 64-bit or 32-bit entry points; both branches pass identical arguments.
                if (IsX64())
                {
                    // This capacity and the 4096 passed beside it must stay equal, because the
                    // callee learns how much it may write only from that number.
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    ret = JALRIBEXAD64.SetUserConfigurationEx(Uri, Server, SSL, IgnoreCert, Username, Password, Address, ConfigurationChain, errorText, 4096, ref m_errorcode);
                    // Copied even on success, so GetLastError reflects this call's buffer whether
                    // or not an error code was set.
                    m_errortext = errorText.ToString();
                }
                else
                {
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    ret = JALRIBEXAD.SetUserConfigurationEx(Uri, Server, SSL, IgnoreCert, Username, Password, Address, ConfigurationChain, errorText, 4096, ref m_errorcode);
                    m_errortext = errorText.ToString();
                }
            }
            catch (System.Exception e1)
            {
                // Any exception from the extended call, whatever its cause, sends control to the
                // older entry point that takes no error buffer and no error code.
                CsLog.Log("SetUserConfigurationEx failed:" + e1.Message);
                try
                {
                    if (IsX64())
                    {
                        // On success here m_errorcode and m_errortext keep their values from the
                        // previous call, so they may not describe this one.
                        ret = JALRIBEXAD64.SetUserConfiguration(Uri, Server, SSL, IgnoreCert, Username, Password, Address, ConfigurationChain);
                    }
                    else
                    {
                        ret = JALRIBEXAD.SetUserConfiguration(Uri, Server, SSL, IgnoreCert, Username, Password, Address, ConfigurationChain);
                    }
                }
                catch (System.Exception e2)
                {
                    // Only the fallback's exception message is kept; the first exception goes only
                    // to the log.
                    m_errortext = e2.Message;
                    // This is the same value a completed call returns for not found, so only
                    // GetLastError tells the two apart.
                    ret = 0;
                }
            }

            return ret;
        }

        /// <summary>
        /// Konfiguration im EWS setzen (OAuth)
        /// </summary>
        /// <param name="Server">Interner Servername</param>
        /// <param name="Uri">Uri des EWS (mybox.domain.com)</param>
        /// <param name="LogonUri">Uri für das Logon (logon.microsoft.com)</param>
        /// <param name="AppId">Anwendungs ID (REZ)</param>
        /// <param name="Secret">Rezeption-Passwort</param>
        /// <param name="TenantId">Tenant-Id</param>
        /// <param name="SSL">Https verwenden</param>
        /// <param name="IgnoreCert">Fehlerhaftes Zertifikat ignorieren</param>
        /// <param name="Address">EMail-Adresse des Benutzers dessen Einstellung gesetzt werden soll</param>
        /// <param name="ConfigurationChain">Kette aller zu setzenden Einstellungen<Code>Chain1#Wert1|Chain2#Wert2</Code></param>
        /// <returns>-1 Fehler / 0 nicht gefunden / 1 Erfolg / 2 create / 3 update</returns>
        public int SetUserPropertiesOauth(
            string Server, string Uri, string LogonUri,
            string AppId, string Secret, string TenantId,
            bool SSL, bool IgnoreCert,
            String Address, String ConfigurationChain
            )
        {
            // Stays 0 when the call throws; unlike SetUserProperties there is no fallback call.
            int ret = 0;

            try
            {
                if (IsX64())
                {
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    // Argument order differs from this method's parameters: TenantId moves ahead
                    // of SSL and IgnoreCert, and AppId and Secret come after them. Swapping two
                    // strings here would still compile, so match the callee's order exactly.
                    ret = JALRIBEXAD64.SetUserConfigurationOAuth(Server, Uri, LogonUri, TenantId, SSL, IgnoreCert, AppId, Secret, Address, ConfigurationChain, errorText, 4096, ref m_errorcode);
                    m_errortext = errorText.ToString();
                }
                else
                {
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    ret = JALRIBEXAD.SetUserConfigurationOAuth(Server, Uri, LogonUri, TenantId, SSL, IgnoreCert, AppId, Secret, Address, ConfigurationChain, errorText, 4096, ref m_errorcode);
                    m_errortext = errorText.ToString();
                }
            }
            catch(System.Exception e1)
            {
                // On an exception m_errortext is left untouched, so GetLastError may show text
                // from an earlier call; only the log carries this message.
                CsLog.Log("SetUserConfigurationEx failed:" + e1.Message);
                ret = 0;
            }
            
            return ret;
        }

        /// <summary>
        /// Konfiguration im EWS abfragen
        /// </summary>
        /// <param name="Uri">Uri des EWS (mybox.domain.com)</param>
        /// <param name="SSL">Ssl auf EWS verwenden</param>
        /// <param name="IgnoreCert">Zertifikatsfehler ignorieren</param>
        /// <param name="Username">Benutzename für den EWS Zugriff</param>
        /// <param name="Password">Password für den EWS Zugriff</param>
        /// <param name="Address">EMail-Adresse des Benutzers dessen Einstellungen abgefragt werden soll</param>
        /// <returns>Liste der Einstellungen<Code>Chain1#Wert1|Chain2#Wert2</Code></returns>
        public String GetUserProperties(string Uri, String Server, bool SSL, bool IgnoreCert, string Username, string Password, String Address)
        {
            // The password is never logged; every other input is, one per line.
            CsLog.Log("GetUserProperties: Retrieve platform.");

            CsLog.Log("GetUserProperties: Uri       : " + Uri);
            CsLog.Log("GetUserProperties: Server    : " + Server);
            CsLog.Log("GetUserProperties: SSL       : " + SSL.ToString());
            CsLog.Log("GetUserProperties: IgnoreCert: " + IgnoreCert.ToString());
            CsLog.Log("GetUserProperties: Username  : " + Username);
            CsLog.Log("GetUserProperties: Address   : " + Address);

            string ret = "";
            try
            {
                System.Text.StringBuilder retValue;

                if (IsX64())
                {
                    CsLog.Log("GetUserProperties: Using 64bit dll.");
                    retValue = new System.Text.StringBuilder(4096);
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    // The return value of this call is ignored; the outcome is judged only by
                    // m_errorcode and by what was written into retValue.
                    JALRIBEXAD64.GetUserConfigurationEx(Uri, Server, SSL, IgnoreCert, Username, Password, Address, retValue, 4096, errorText, 4096, ref m_errorcode);
                    // Error text is copied only for a non-zero code, so after a success
                    // m_errortext still holds the previous call's text while GetLastErrorCode
                    // reports 0.
                    if(m_errorcode != 0)
                        m_errortext = errorText.ToString();
                    ret = retValue.ToString();
                }
                else
                {
                    CsLog.Log("GetUserProperties: Using 32bit dll.");
                    retValue = new System.Text.StringBuilder(4096);
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    JALRIBEXAD.GetUserConfigurationEx(Uri, Server, SSL, IgnoreCert, Username, Password, Address, retValue, 4096, errorText, 4096, ref m_errorcode);
                    if (m_errorcode != 0)
                        m_errortext = errorText.ToString();
                    ret = retValue.ToString();
                }

            }
            catch (System.Exception e1)
            {
                // Falls back to the older entry point, which fills retValue but has no error
                // outputs.
                CsLog.Log("SetUserConfigurationEx failed: " + e1.Message);
                try
                {
                    System.Text.StringBuilder retValue;

                    if (IsX64())
                    {
                        CsLog.Log("GetUserProperties: Using 64bit dll.");
                        retValue = new System.Text.StringBuilder(4096);
                        // Its return value is discarded too; if nothing was written, the caller
                        // simply gets an empty string.
                        JALRIBEXAD64.GetUserConfiguration(Uri, Server, SSL, IgnoreCert, Username, Password, Address, retValue, 4096);
                        ret = retValue.ToString();
                    }
                    else
                    {
                        CsLog.Log("GetUserProperties: Using 32bit dll.");
                        retValue = new System.Text.StringBuilder(4096);
                        JALRIBEXAD.GetUserConfiguration(Uri, Server, SSL, IgnoreCert, Username, Password, Address, retValue, 4096);
                        ret = retValue.ToString();
                    }
                
                }
                catch (System.Exception e2)
                {
                    CsLog.Log("GetUserProperties: Error - " + e2.Message);
                    m_errortext = e2.Message;
                    // An empty string is the failure signal, which callers cannot tell from an
                    // empty settings list except through GetLastError.
                    ret = "";
                }
            }

            return ret;
        }

        /// <summary>
        /// Konfiguration im EWS abfragen (OAuth)
        /// </summary>
        /// <param name="Server">Interner Servername</param>
        /// <param name="Uri">Uri des EWS (mybox.domain.com)</param>
        /// <param name="LogonUri">Uri für das Logon (logon.microsoft.com)</param>
        /// <param name="AppId">Anwendungs ID (REZ)</param>
        /// <param name="Secret">Rezeption-Passwort</param>
        /// <param name="TenantId">Tenant-Id</param>
        /// <param name="Address">EMail-Adresse des Benutzers dessen Einstellungen abgefragt werden soll</param>
        /// <param name="SSL">Ssl auf EWS verwenden</param>
        /// <param name="IgnoreCert">Zertifikatsfehler ignorieren</param>
        /// <returns>Liste der Einstellungen<Code>Chain1#Wert1|Chain2#Wert2</Code></returns>
        public String GetUserPropertiesOAuth(
            string Server, string Uri, string LogonUri, 
            string AppId, string Secret, string TenantId, 
            String Address, bool SSL, bool IgnoreCert
            )
        {
            // The Secret is never logged; TenantId and AppId are, on top of the fields
            // GetUserProperties logs.
            CsLog.Log("GetUserProperties: Retrieve platform.");

            CsLog.Log("GetUserProperties: Uri       : " + Uri);
            CsLog.Log("GetUserProperties: Server    : " + Server);
            CsLog.Log("GetUserProperties: SSL       : " + SSL.ToString());
            CsLog.Log("GetUserProperties: IgnoreCert: " + IgnoreCert.ToString());
            CsLog.Log("GetUserProperties: TenantId  : " + TenantId);
            CsLog.Log("GetUserProperties: AppId     : " + AppId);
            CsLog.Log("GetUserProperties: Address   : " + Address);

            string ret = "";
            try
            {
                System.Text.StringBuilder retValue;

                if (IsX64())
                {
                    CsLog.Log("GetUserProperties: Using 64bit dll.");
                    retValue = new System.Text.StringBuilder(4096);
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    // Same reordering as in SetUserPropertiesOauth: TenantId precedes SSL and
                    // IgnoreCert, and AppId and Secret follow them. The two output buffers with
                    // their 4096 sizes come last.
                    JALRIBEXAD64.GetUserConfigurationOAuth(Server, Uri, LogonUri, TenantId, SSL, IgnoreCert, AppId, Secret, Address, retValue, 4096, errorText, 4096, ref m_errorcode);
                    if (m_errorcode != 0)
                        m_errortext = errorText.ToString();
                    ret = retValue.ToString();
                }
                else
                {
                    CsLog.Log("GetUserProperties: Using 32bit dll.");
                    retValue = new System.Text.StringBuilder(4096);
                    System.Text.StringBuilder errorText = new System.Text.StringBuilder(4096);
                    JALRIBEXAD.GetUserConfigurationOAuth(Server, Uri, LogonUri, TenantId, SSL, IgnoreCert, AppId, Secret, Address, retValue, 4096, errorText, 4096, ref m_errorcode);
                    if (m_errorcode != 0)
                        m_errortext = errorText.ToString();
                    ret = retValue.ToString();
                }

            }
            catch (System.Exception e1)
            {
                // No fallback exists for OAuth, and m_errortext is not set here, so only the log
                // records why the result is empty.
                CsLog.Log("GetUserConfigurationOAuth failed: " + e1.Message);
                ret = "";
            }

            return ret;
        }

        /// <summary>
        /// Letztes Ergebnis (als Text)
        /// </summary>
        /// <returns>Letztes Ergebnis</returns>
        public string GetLastError()
        {
            // Returns the text of the most recent call that stored any, which after a successful
            // Get may belong to an earlier failed call.
            return m_errortext;
        }

        /// <summary>
        /// Letzter Fehler aufgetreten?
        /// </summary>
        /// <returns>Incode der letzten Aktion</returns>
        public uint GetLastErrorCode()
        {
            // Returns the value as left by the last extended or OAuth call; the fallback paths do
            // not update it.
            return m_errorcode;
        }

        /// <summary>
        /// Prüft, ob es sich um ein 64bit Betriebssystem handelt
        /// </summary>
        /// <returns>True -> 64 / False -> 32</returns>
        private bool IsX64()
        {
            // Values such as "AMD64" or "ARM64" give true and "x86" gives false. A missing
            // variable also gives false, so the 32-bit entry points are used. Under WOW64 a 32-bit
            // process sees "x86" here, so the check follows the running process rather than the
            // operating system.
            string platform = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            if (platform != null)
            {
                // This is a case-sensitive substring test, so any value containing "64" anywhere
                // counts as 64-bit.
                if (platform.Contains("64"))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
    }
}
