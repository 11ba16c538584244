using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// The tool's entry: registered as an extension of the standalone snap-in's Tools node, whose
    /// list loads this assembly and calls the static GetIcon and StartToolDialog by reflection. It
    /// adds no nodes of its own.
    /// </summary>
    [SnapInSettings("{74B59E9E-679F-4D59-9F7E-05DE8AE7AA0B}",
      DisplayName = "CSV Import/Export",
      Description = "Exports recipients and their settings to a CSV file and imports them back")]
    [ExtendsNodeType("{4aef5690-da44-4466-886c-0108eadb8410}")]
    public class OfficeMasterSnapIn : NamespaceExtension
    {
        public OfficeMasterSnapIn()
        {
        }

        /// <summary>
        /// Opens the import/export dialog and returns when it is closed.
        /// </summary>
        public static void StartToolDialog()
        {
            ToolDialog dialog = new ToolDialog();
            dialog.ShowDialog();
            dialog.Dispose();
        }

        /// <summary>
        /// The icon the Tools node shows beside the tool's name.
        /// </summary>
        public static Icon GetIcon()
        {
            return Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.tool;
        }
    }
}
