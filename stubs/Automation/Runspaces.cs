// Stand-in for PowerShell's System.Management.Automation.Runspaces: only the members this project
// calls. A runspace made from WSManConnectionInfo plays the remote Exchange Online session; one made
// from InitialSessionState with the MSOnline module plays MSOnline. Both run their cmdlets against
// the JSON tenant file (see Tenant.cs).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation.Runspaces
{
    public enum AuthenticationMechanism { Default = 0, Basic = 1, Negotiate = 2, Kerberos = 5 }

    public sealed class WSManConnectionInfo
    {
        public WSManConnectionInfo(Uri uri, string shellUri, PSCredential credential)
        {
            ConnectionUri = uri; ShellUri = shellUri; Credential = credential;
        }
        public Uri ConnectionUri { get; private set; }
        public string ShellUri { get; private set; }
        public PSCredential Credential { get; private set; }
        /// <summary>
        /// These three are only stored here; Open ignores them and checks just the credential and
        /// host.
        /// </summary>
        public AuthenticationMechanism AuthenticationMechanism { get; set; }
        public int MaximumConnectionRedirectionCount { get; set; }
        public Remoting.ProxyAccessType ProxyAccessType { get; set; }
    }

    public class InitialSessionState
    {
        internal readonly List<string> Modules = new List<string>();
        public static InitialSessionState CreateDefault() { return new InitialSessionState(); }
        public void ImportPSModule(string[] name) { Modules.AddRange(name); }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(WSManConnectionInfo connectionInfo) { return new Runspace(connectionInfo, null); }
        public static Runspace CreateRunspace(InitialSessionState initialSessionState) { return new Runspace(null, initialSessionState); }
    }

    public class Runspace : IDisposable
    {
        internal readonly WSManConnectionInfo Connection;
        internal readonly InitialSessionState SessionState;
        internal bool Opened;
        internal PSCredential MsolCredential;

        internal Runspace(WSManConnectionInfo connection, InitialSessionState state) { Connection = connection; SessionState = state; }

        /// <summary>A remote session signs in here: a wrong logon fails as the service refuses it.</summary>
        public void Open()
        {
            if (Connection != null)
                Tenant.Load().CheckLogon(Connection.Credential, Connection.ConnectionUri.Host);
            Opened = true;
        }

        /// <summary>
        /// Close and Dispose only clear the flag, so the runspace can be opened again, which
        /// PowerShell does not allow.
        /// </summary>
        public void Close() { Opened = false; }
        public void Dispose() { Opened = false; }
        public Pipeline CreatePipeline() { return new Pipeline(this); }
    }

    public sealed class CommandParameter
    {
        public CommandParameter(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public sealed class CommandParameterCollection : Collection<CommandParameter>
    {
        public void Add(string name, object value) { Add(new CommandParameter(name, value)); }
    }

    public sealed class Command
    {
        public Command(string command) { CommandText = command; Parameters = new CommandParameterCollection(); }
        public string CommandText { get; private set; }
        public CommandParameterCollection Parameters { get; private set; }
    }

    public sealed class CommandCollection : Collection<Command> { }

    public sealed class PipelineReader<T>
    {
        private readonly Queue<T> m_items = new Queue<T>();
        internal void Write(T item) { m_items.Enqueue(item); }
        public int Count { get { return m_items.Count; } }
        public bool EndOfPipeline { get { return m_items.Count == 0; } }
        public T Read() { return m_items.Dequeue(); }
    }

    public class Pipeline : IDisposable
    {
        private readonly Runspace m_runspace;
        internal Pipeline(Runspace runspace) { m_runspace = runspace; Commands = new CommandCollection(); Error = new PipelineReader<object>(); }

        public CommandCollection Commands { get; private set; }
        public PipelineReader<object> Error { get; private set; }

        /// <summary>Runs each command in turn; a terminating error throws, others go to Error.</summary>
        public Collection<PSObject> Invoke()
        {
            // PowerShell throws InvalidRunspaceStateException here, and it allows a pipeline to be
            // invoked only once. This stub throws InvalidOperationException and allows repeated
            // invocation.
            if (!m_runspace.Opened)
                throw new InvalidOperationException("The runspace is not open.");
            var results = new Collection<PSObject>();
            foreach (Command command in Commands)
                foreach (PSObject o in Tenant.Load().Run(m_runspace, command, Error))
                    results.Add(o);
            return results;
        }

        /// <summary>
        /// Stop does nothing, since Invoke runs to the end before returning.
        /// </summary>
        public void Stop() { }
        public void Dispose() { }
    }
}

namespace System.Management.Automation.Remoting
{
    public enum ProxyAccessType { None = 0, IEConfig = 1, WinHttpConfig = 2, AutoDetect = 4, NoProxyServer = 8 }

    public class PSRemotingTransportException : RuntimeException
    {
        public PSRemotingTransportException(string message) : base(message) { }
    }
}
