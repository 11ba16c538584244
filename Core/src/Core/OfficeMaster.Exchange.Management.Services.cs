/*
 * Exchanges JSON over HTTPS with a server. FmsrvConnection keeps host, credentials and port; Login
 * posts the credentials to /login and keeps the returned session token, which later calls such as
 * GetRegisteredComponents send as a cookie. SendRequest builds a fresh HttpClient per call, blocks
 * until the reply arrives, and turns any exception into a small JSON object with success false and
 * the exception message. Each public call stores a reformatted copy of the reply in Result, and
 * the remaining classes are shapes that Newtonsoft.Json fills from those replies.
 */
using System;
using System.Linq;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Net.Security;

namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
  public class FmsrvConnection
  {
    private string m_servername = "";
    private string m_username = "";
    private string m_password = "";
    private string m_result = "";
    private string m_access_token = "";
    /// <summary>
    /// Default port, also used when the string form of SetConnectionParameter cannot parse its
    /// port.
    /// </summary>
    private short m_port = 3216;
    public FmsrvConnection()
    {

      // OR-ing into the process-wide setting adds these TLS versions without removing protocols
      // already enabled, and it affects every connection in the process.
      ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; ;
    }
    public FmsrvConnection( string Servername )
    {
      ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; ;
      m_servername = Servername;
    }
    public FmsrvConnection( string Servername, string Username, string Password )
    {
      ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; ;
      m_servername = Servername;
      m_username = Username;
      m_password = Password;
    }

    public void SetConnectionParameter( string Servername, string Username, string Password, short Port )
    {
      m_servername = Servername;
      m_username = Username;
      m_password = Password;
      m_port = Port;
    }

    /// <summary>
    /// Text that fails to parse or lies outside the Int16 range, such as "70000", sets the port
    /// back to 3216.
    /// </summary>
    public void SetConnectionParameter( string Servername, string Username, string Password, string Port )
    {
      m_servername = Servername;
      m_username = Username;
      m_password = Password;
      try
      {
        m_port = Convert.ToInt16( Port );
      }
      catch( Exception )
      {
        m_port = 3216;
      }
    }

    public void Disconnect()
    {
    }

    /// <summary>
    /// A server certificate passes only when the platform reported no policy errors at all.
    /// </summary>
    private static bool CertHandler( Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors error )
    {
      return error == SslPolicyErrors.None;
    }

    private string SendRequest( string url, string JsonPayload, HttpMethod type )
    {
      string Result = "";
      try
      {
        // This callback is process-wide and replaces any callback installed elsewhere before each
        // request.
        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback( CertHandler );
        var handler = new HttpClientHandler();
        var httpClient = new HttpClient( handler );
        var container = new CookieContainer();
        handler.CookieContainer = container;

        httpClient.Timeout = new TimeSpan( 0, 1, 0 );
        httpClient.BaseAddress = new Uri( "https://" + m_servername + ":" + m_port.ToString() + url );
        httpClient.DefaultRequestHeaders.Accept.Clear();
        httpClient.DefaultRequestHeaders.Accept.Add( new MediaTypeWithQualityHeaderValue( "application/json" ) );
        var request = new HttpRequestMessage( type, httpClient.BaseAddress );
        request.Content = new StringContent( JsonPayload, Encoding.UTF8, "application/json" );

        // The token is attached only after a login has stored one, so requests made before Login
        // carry no session cookie.
        if( m_access_token != "" )
        {
          container.Add( httpClient.BaseAddress, new Cookie( "oms.sid", m_access_token ) );
        }

        // Wait blocks the calling thread, and a failure arrives as an AggregateException whose
        // Message the catch below embeds.
        var response = httpClient.SendAsync( request );
        response.Wait();
        var result = response.Result.Content.ReadAsStringAsync();
        result.Wait();

        Result = result.Result;
      }
      catch( Exception exp )
      {
        // The fallback uses the success/message shape that Login deserializes, so callers can read
        // errors the same way they read replies.
        Result = "";
        Result += "{\r\n";
        Result += "\"success\": false,\r\n";
        Result += "\"message\": \"" + exp.Message + "\"\r\n";
        Result += "}\r\n";
      }

      return Result;
    }

    public FmsrvConnectionLoginMessage Login()
    {
      return Login( m_username, m_password );
    }

    /// <summary>
    /// The token is cleared first so the login request carries no old cookie, and it stays empty if
    /// login fails.
    /// </summary>
    public FmsrvConnectionLoginMessage Login( string Username, string Password )
    {
      FmsrvConnectionLoginMessage Data = new FmsrvConnectionLoginMessage();

      try
      {
        StringBuilder sb = new StringBuilder();
        var w = new JsonTextWriter( new StringWriter( sb ) );
        m_access_token = "";

        w.Formatting = Newtonsoft.Json.Formatting.Indented;
        w.WriteStartObject();
        w.WritePropertyName( "username" );
        w.WriteValue( Username );
        w.WritePropertyName( "password" );
        w.WriteValue( Password );
        w.WriteEndObject();
        string result = SendRequest( "/login", sb.ToString(), HttpMethod.Post );
        m_result = result;
        // Re-serializing only reformats the reply for Result; a reply that is not JSON throws here
        // and goes to the catch.
        m_result = JsonConvert.SerializeObject( JsonConvert.DeserializeObject( m_result ), Newtonsoft.Json.Formatting.Indented );
        Data = JsonConvert.DeserializeObject<FmsrvConnectionLoginMessage>( result ) ?? new FmsrvConnectionLoginMessage();
        // When the reply has no info object, as with SendRequest's failure reply, this line
        // throws, and the catch sets success to false and the message to that exception's message.
        m_access_token = Data.info.sessionToken;
      }
      catch( Exception exp )
      {
        Data.success = false;
        Data.message = exp.Message;

        m_result = "";
        m_result += "{\r\n";
        m_result += "\"success\": false,\r\n";
        m_result += "\"message\": \"" + exp.Message + "\"\r\n";
        m_result += "}\r\n";
      }

      return Data;
    }

    public FmsrvConnectionRegCompMessage GetRegisteredComponents()
    {
      return GetRegisteredComponents( null );
    }

    /// <summary>
    /// Sends {ReqType, Component, Call:{MsgType, RegListFilter}} to /api/cfg. The filter array is
    /// omitted when the list is null or empty. A Result of 999 marks failures produced on this side
    /// rather than by the server.
    /// </summary>
    public FmsrvConnectionRegCompMessage GetRegisteredComponents( string[] RequestedTypes )
    {
      FmsrvConnectionRegCompMessage Data = new FmsrvConnectionRegCompMessage();

      try
      {
        StringBuilder sb = new StringBuilder();
        var w = new JsonTextWriter( new StringWriter( sb ) );
        w.Formatting = Newtonsoft.Json.Formatting.Indented;
        w.WriteStartObject();
        w.WritePropertyName( "ReqType" ); w.WriteValue( "ProxyReq" );
        w.WritePropertyName( "Component" ); w.WriteValue( "CTRL" );
        w.WritePropertyName( "Call" ); w.WriteStartObject();
        w.WritePropertyName( "MsgType" ); w.WriteValue( "RegListReq" );
        if( RequestedTypes != null && RequestedTypes.Length > 0 )
        {
          w.WritePropertyName( "RegListFilter" );
          w.WriteStartArray();
          foreach( string Entry in RequestedTypes ) { w.WriteValue( Entry ); }
          w.WriteEndArray();
        }
        w.WriteEndObject();
        w.WriteEndObject();
        string result = SendRequest( "/api/cfg", sb.ToString(), HttpMethod.Post );
        m_result = result;
        // A reply without "{" cannot be JSON, so it skips parsing and becomes an error with the
        // raw text as ErrText.
        if( m_result.Contains( "{" ) )
        {
          m_result = JsonConvert.SerializeObject( JsonConvert.DeserializeObject( m_result ), Newtonsoft.Json.Formatting.Indented );
          Data = JsonConvert.DeserializeObject<FmsrvConnectionRegCompMessage>( result );
          // SendRequest's own failure reply carries neither Response nor ErrText.
          if( Data.Response == null && Data.ErrText == null )
          {
            Data.Response = new FmsrvConnectionRegCompMessageRespose();
            Data.Response.Result = 999;
            Data.ErrText = m_result;
          }
        }
        else
        {
          Data.Response = new FmsrvConnectionRegCompMessageRespose();
          Data.Response.Result = 999;
          Data.ErrText = m_result;
        }
      }
      catch( Exception exp )
      {
        // Exceptions use the same 999 marker, with the exception message as ErrText, so callers
        // need only one check.
        Data.Response = new FmsrvConnectionRegCompMessageRespose();
        Data.Response.Result = 999;
        Data.ErrText = exp.Message;

        m_result = "";
        m_result += "{\r\n";
        m_result += "\"success\": false,\r\n";
        m_result += "\"message\": \"" + exp.Message + "\"\r\n";
        m_result += "}\r\n";
      }

      return Data;
    }

    /// <summary>
    /// Holds the last reply or synthesized error JSON; each call overwrites it.
    /// </summary>
    public string Result
    {
      get { return m_result; }
    }
  }

  /// <summary>
  /// Newtonsoft.Json fills these by name; fields missing from a reply stay null or 0.
  /// </summary>
  public class FmsrvNestedMessage
  {
    public string MsgType;
    public int Result;
    public string ErrText;
    public string sessionToken;
    public int Port;
    public string Addr;
    public string Component;
    public string ReqType;
  }

  public class FmsrvNestedMessageResponse
  {
    public string MsgType;
    public int Result;
  }

  public class FmsrvConnectionLoginMessage
  {
    public bool success;
    public string message;
    public FmsrvConnectionLoginInfo info;
  }

  /// <summary>
  /// Inheriting the nested message fields is what lets Login read sessionToken from the info
  /// object.
  /// </summary>
  public class FmsrvConnectionLoginInfo : FmsrvNestedMessage
  {
    public int FeatRev;
    public FmsrvConnectionLoginData data;
  }

  public class FmsrvConnectionLoginData
  {
    public string Name;
    public string DisplayName;
    public string Mail;
    public string Phone;
    public bool Disabled;
    public int NeedPasswordChange;
    public string UsedAuthMethod;
    public string Roles;
    public string Rights;
    public FmsrvConnectionLoginPermissions Permissions;
    public FmsrvConnectionLoginClientOptions ClientOptions;
  }

  public class FmsrvConnectionLoginPermissions
  {
    public int CertManagement;
    public int ComponentMonitor;
    public int Components;
    public int Configuration;
    public int FileSystem;
    public int FullAccess;
    public int JobMonitor;
    public int JobRouting;
    public int LicenseManagement;
    public int LogFiles;
    public int SystemSettings;
    public int UserManagement;
  }

  public class FmsrvConnectionLoginClientOptions
  {
    public int Configuration;
  }

  public class FmsrvConnectionRegCompMessage : FmsrvNestedMessage
  {
    public FmsrvConnectionRegCompMessageRespose Response;
  }

  /// <summary>
  /// RegListComp stays null when the server sends no component list, including on the 999 error
  /// paths.
  /// </summary>
  public class FmsrvConnectionRegCompMessageRespose : FmsrvNestedMessageResponse
  {
    public FmsrvConnectionRegCompMessageComponent[] RegListComp;
  }

  public class FmsrvConnectionRegCompMessageComponent
  {
    public string RegType;
    public string RegName;
    public string RegVersionString;
    public int RegVersion;
    public string RegComputer;
    public int RegListCredit;
  }
}
