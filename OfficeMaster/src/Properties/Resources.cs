/*
 * Gives typed, read-only access to the images and icons embedded in the assembly under one
 * resource base name. A single ResourceManager is created on first use and kept in a static field,
 * and each property looks up its key through it and casts the result. ADTreeNode.GetResourceString
 * and AdvPrinterBrowser.GetString use the same manager as their fallback for strings.
 */
namespace Microsoft.ManagementConsole.OfficeMaster.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the standalone snap-in's images and strings.
    /// </summary>
    internal class Resources {
        
        /// <summary>
        /// Null until ResourceManager is first read; after that, the same instance serves every
        /// lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resources name in this assembly; if
                    // it does not, the first lookup through this manager throws
                    // MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap ConfigSmall1 {
            // GetObject returns null for an unknown key, and casting null gives null, so a missing
            // image comes back as null rather than as an exception; an entry of another type
            // throws InvalidCastException.
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ConfigSmall1"))); }
        }
        
        internal static System.Drawing.Bitmap Connector_FAX {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Connector_FAX"))); }
        }
        
        internal static System.Drawing.Bitmap M365Square_16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("M365Square_16"))); }
        }
        
        internal static System.Drawing.Bitmap adsSquare_16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("adsSquare_16"))); }
        }
        
        internal static System.Drawing.Bitmap ferrari {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ferrari"))); }
        }
        
        internal static System.Drawing.Bitmap line {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("line"))); }
        }
        
        internal static System.Drawing.Icon Error {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("Error"))); }
        }
        
        internal static System.Drawing.Icon Information {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("Information"))); }
        }
        
        internal static System.Drawing.Icon Warning {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("Warning"))); }
        }
        
        internal static System.Drawing.Icon MailboxIcon {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("MailboxIcon"))); }
        }
    }
}
