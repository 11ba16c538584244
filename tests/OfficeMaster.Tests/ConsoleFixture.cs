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

    /// <summary>Runs the answer on the first visible form that matches, as soon as it is open.</summary>
    public static void WhenOpen(Func<Form, bool> match, Action<Form> answer)
    {
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
            if (form == null) return;
            timer.Stop();
            answer(form);
        };
        timer.Start();
    }

    /// <summary>Types the file name into the next file dialog and presses its Open/Save button.</summary>
    public static void AnswerFileDialog(string path)
    {
        WhenOpen(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", form =>
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var owner = (FileDialog)form.GetType().GetField("owner", flags).GetValue(form);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(owner)).Text = path;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", flags).Invoke(owner, new object[] { null, EventArgs.Empty });
        });
    }

    /// <summary>Runs an ldap-utils command against the directory stand-in as its admin account; "exit code:output".</summary>
    public static string Ldap(string tool, string arguments, string input = null)
    {
        string realm = (Environment.GetEnvironmentVariable("AD_REALM") ?? "OFFICEMASTER.TEST").ToLowerInvariant();
        string bind = " -x -H ldap://" + (Environment.GetEnvironmentVariable("AD_SERVER") ?? "127.0.0.1") + " -D Administrator@" + realm + " -w " + (Environment.GetEnvironmentVariable("AD_ADMIN_PASSWORD") ?? "OfficeMaster-Adm1n") + " ";
        var info = new ProcessStartInfo(tool, bind + arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using (var p = Process.Start(info))
        {
            if (input != null) p.StandardInput.Write(input);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode + ":" + output;
        }
    }

    public void Dispose()
    {
        Host.Close();
        Host.Dispose();
        File.Delete(ConfigFile);
    }
}
