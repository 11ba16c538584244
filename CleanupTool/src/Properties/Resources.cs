/*
 * Gives the tool's embedded images and its icon as typed static properties. Each property looks up
 * one named entry through a single ResourceManager bound to this assembly. That manager is created
 * on first use and reused after. A missing name gives null rather than an error.
 */
namespace Microsoft.ManagementConsole.OfficeMaster.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the clean-up tool's images and strings.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // There is no lock here, so concurrent first calls may each create a manager; the
                // last one stored is kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources name, or every lookup throws
                    // MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap info {
            // GetObject returns null for an absent name, and the cast passes null through; an
            // entry of another type throws InvalidCastException.
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("info"))); }
        }
        
        internal static System.Drawing.Bitmap warning {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("warning"))); }
        }
        
        internal static System.Drawing.Bitmap error {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("error"))); }
        }
        
        internal static System.Drawing.Bitmap conn_small {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("conn_small"))); }
        }
        
        internal static System.Drawing.Bitmap Connector_INFO_sm {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Connector_INFO_sm"))); }
        }
        
        internal static System.Drawing.Bitmap org {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("org"))); }
        }
        
        internal static System.Drawing.Bitmap Dummy {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Dummy"))); }
        }
        
        internal static System.Drawing.Icon ToolIcon {
            // Unlike the other properties, this entry is cast to Icon, so it must be stored as an
            // icon.
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("ToolIcon"))); }
        }
    }
}
