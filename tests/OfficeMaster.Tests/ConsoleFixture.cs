using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using MmcHost;

/// <summary>
/// Opens the standalone snap-in in the console host, as the start command does, on a tenant
/// configuration the test writes beside the assemblies.
/// </summary>
public sealed class Console : IDisposable
{
    public static readonly string ConfigFile = Path.Combine(Path.GetDirectoryName(typeof(Configuration).Assembly.Location), Configuration.CONFIGURATION_FILE);
    public readonly BaseOfficeMasterSnapIn SnapIn = new BaseOfficeMasterSnapIn();
    public readonly ConsoleHost Host;

    public Console(Configuration config)
    {
        config.Save(ConfigFile);
        Host = new ConsoleHost(SnapIn);
        Host.Show();
        Pump();
    }

    public BaseOfficeMasterDialog Dialog { get { return (BaseOfficeMasterDialog)Host.ResultControl; } }

    public string[] Tree { get { return Host.GetChildren("OfficeMaster"); } }

    public static Configuration Saved()
    {
        var config = new Configuration();
        config.Load(ConfigFile);
        return config;
    }

    public static void Pump(int ms = 300)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
    }

    /// <summary>A private field of the first commit's forms, such as a tool strip button.</summary>
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    /// <summary>Raises a control's event as a user's click does.</summary>
    public static void Click(Control control)
    {
        Invoke(control, "OnClick", EventArgs.Empty);
    }

    public static void Invoke(Control control, string method, EventArgs args)
    {
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
    }

    public static T Find<T>(Control owner, string name) where T : Control
    {
        return (T)owner.Controls.Find(name, true).Single();
    }

    /// <summary>Runs the answer on the modal dialog of type T as soon as it is open.</summary>
    public static void WhenOpen<T>(Action<T> answer) where T : Form
    {
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (form == null || !form.Visible) return;
            timer.Stop();
            answer(form);
        };
        timer.Start();
    }

    public void Dispose()
    {
        Host.Close();
        Host.Dispose();
        File.Delete(ConfigFile);
    }
}
