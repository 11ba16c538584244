/*
 * Gives the core dialogs' images through the same lazily created ResourceManager pattern. This
 * manager is bound to the Core resources base name in this assembly.
 */
namespace Microsoft.ManagementConsole.OfficeMaster.Core.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images of the core dialogs.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created once and reused by every property below.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Core.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Icon Connector_BCS_small_ico {
            // This entry is read as an Icon, while the other two are read as Bitmaps; a stored
            // type that does not match throws InvalidCastException.
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("Connector_BCS_small_ico"))); }
        }
        
        internal static System.Drawing.Bitmap Connector_for_BCS {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Connector_for_BCS"))); }
        }
        
        internal static System.Drawing.Bitmap line {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("line"))); }
        }
    }
}
