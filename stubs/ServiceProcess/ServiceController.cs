// Stand-in for the framework's System.ServiceProcess.ServiceController (Windows' service manager),
// which Mono does not implement. A service stand-in (such as stubs/fmsrv for the messaging server's
// service "fmsrv") writes "<name>.pid" into the folder that FMSRV_DIR names (default
// /var/tmp/officemaster-fmsrv) while it runs; a service runs when that process is alive.
using System.IO;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, StartPending = 2, StopPending = 3, Running = 4, ContinuePending = 5, PausePending = 6, Paused = 7 }

    public class ServiceController : IDisposable
    {
        public ServiceController(string name) { ServiceName = name; }

        public string ServiceName { get; set; }

        /// <summary>Throws for a service no stand-in is installed for, as Windows does.</summary>
        public ServiceControllerStatus Status
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("FMSRV_DIR");
                string pidFile = Path.Combine(string.IsNullOrEmpty(dir) ? "/var/tmp/officemaster-fmsrv" : dir, ServiceName + ".pid");
                if (!File.Exists(pidFile)) throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                string pid = File.ReadAllText(pidFile).Trim();
                return pid != "" && Directory.Exists("/proc/" + pid) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Dispose() { }
    }
}
