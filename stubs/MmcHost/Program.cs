// Stand-in for the MMC 3.0 console, for this project: the start.
//   MmcHost.exe                         the first registered standalone snap-in
//   MmcHost.exe {guid}                  the standalone snap-in registered under SnapIns\FX:{guid}
//   MmcHost.exe assembly.dll Type.Name  a snap-in class from an assembly file
// Add --exchange to show stand-ins of the Exchange console nodes that extensions may extend.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace MmcHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            bool exchange = args.Contains("--exchange");
            List<string> rest = args.Where(a => a != "--exchange").ToList();

            SnapInBase snapIn;
            string title;
            try
            {
                if (rest.Count == 2)
                {
                    snapIn = SnapInRegistry.Create(rest[0], rest[1]);
                    title = rest[1];
                }
                else
                {
                    Guid id;
                    if (rest.Count == 1)
                        id = new Guid(rest[0]);
                    else if (SnapInRegistry.StandaloneSnapIns().Count > 0)
                        id = SnapInRegistry.StandaloneSnapIns()[0];
                    else
                        throw new InvalidOperationException("No standalone snap-in is registered (run installutil on one).");
                    snapIn = SnapInRegistry.Create(id);
                    title = SnapInRegistry.DisplayName(id);
                }
            }
            catch (Exception ex)
            {
                Exception inner = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Console.Error.WriteLine("MmcHost: " + inner);
                return 1;
            }

            if (!(snapIn is SnapIn))
            {
                Console.Error.WriteLine("MmcHost: " + snapIn.GetType().FullName + " is not a standalone snap-in.");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new ConsoleHost((SnapIn)snapIn, title, exchange));
            return 0;
        }
    }
}
