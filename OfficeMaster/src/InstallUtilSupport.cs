/*
 * Marked RunInstaller(true) so InstallUtil finds and runs this installer, which adds nothing to
 * what it inherits from SnapInInstaller.
 */
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.ManagementConsole;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	/// <summary>
	/// InstallUtil instllationclass 
	/// </summary>
	[RunInstaller(true)]
	public class InstallUtilSupport : SnapInInstaller
	{
		/// <summary>
		/// InstallUtil creates the installer through this public parameterless constructor.
		/// </summary>
		public InstallUtilSupport()
		{
		}
	}
}
