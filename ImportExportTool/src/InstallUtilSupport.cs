using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.ManagementConsole;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// InstallUtil installation class. The base registers the snap-in and its Tools node
	/// extension; this adds the two values only the Tools node list reads: IconIndirect and
	/// ExtensionType ("0" puts the tool among the standard tools).
	/// </summary>
	[RunInstaller(true)]
	public class InstallUtilSupport : SnapInInstaller
	{
		private const string SnapInKey = "SOFTWARE\\Microsoft\\MMC\\SnapIns\\FX:{74b59e9e-679f-4d59-9f7e-05de8ae7aa0b}";

		/// <summary>
		/// Mono's installutil /u calls OnBeforeUninstall and then Install, so the flag keeps
		/// Install from writing the values back after the base has removed the key.
		/// </summary>
		private bool m_uninstalling = false;

		public InstallUtilSupport()
		{
		}

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			if (m_uninstalling)
			{
				return;
			}
			RegistryKey key = Registry.LocalMachine.CreateSubKey(SnapInKey);
			key.SetValue("IconIndirect", GetType().Assembly.Location + ",0");
			key.SetValue("ExtensionType", "0");
			key.Close();
		}

		protected override void OnBeforeUninstall(IDictionary savedState)
		{
			m_uninstalling = true;
			base.OnBeforeUninstall(savedState);
		}
	}
}
