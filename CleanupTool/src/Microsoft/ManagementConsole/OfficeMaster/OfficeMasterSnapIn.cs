using System.Drawing;
using Microsoft.ManagementConsole;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Entry of the clean-up tool. It extends the standalone snap-in's root node type, which is
    /// where the Tools node looks for registered tools; the Tools node calls StartToolDialog and
    /// GetIcon by reflection, so both stay static and parameterless.
    /// </summary>
    [SnapInSettings("{8C3E2A51-6F0B-4D7E-9A14-2B5C7D9E0F31}",
      DisplayName = "Directory Clean-up",
      Description = "Finds leftover OfficeMaster objects in Active Directory, repairs or removes them")]
    [ExtendsNodeType("{4aef5690-da44-4466-886c-0108eadb8410}")]
    public class OfficeMasterSnapIn : NamespaceExtension
    {
        public OfficeMasterSnapIn()
        {
        }

        /// <summary>
        /// Opens the tool modally; the dialog scans the directory while it is being built.
        /// </summary>
        public static void StartToolDialog()
        {
            ToolDialog dialog;

            dialog = new ToolDialog();
            dialog.ShowDialog();
            dialog.Dispose();
        }

        public static Icon GetIcon()
        {
            return Properties.Resources.ToolIcon;
        }
    }
}
