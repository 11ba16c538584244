/*
 * Exposes the assembly's embedded images, one icon and the shared ResourceManager as static
 * properties. Each property looks up a resource by a fixed name through the one cached
 * ResourceManager and casts the result to Bitmap or Icon. The tool dialog reads the log icons,
 * separator line and headline picture from here, OfficeMasterSnapIn.GetIcon returns the tool icon,
 * and the string helpers in ADTreeNode and ToolDialog use ResourceManager as their second lookup.
 */
namespace Microsoft.ManagementConsole.OfficeMaster.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the import/export tool's images and strings.
    /// </summary>
    internal class Resources {
        
        /// <summary>
        /// Cached manager. It stays null until ResourceManager is first read, and every getter
        /// below goes through that property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Built on first access and reused afterwards. The base name must match the embedded
        /// resources name, or each GetObject and GetString call throws
        /// MissingManifestResourceException.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap ad_domain {
            // GetObject returns null when the resource set exists but lacks the name, and casting
            // null gives null, so a missing image arrives as a null Bitmap rather than an
            // exception.
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ad_domain"))); }
        }
        
        internal static System.Drawing.Bitmap adm {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("adm"))); }
        }
        
        internal static System.Drawing.Bitmap computer {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("computer"))); }
        }
        
        internal static System.Drawing.Bitmap conn_small {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("conn_small"))); }
        }
        
        internal static System.Drawing.Bitmap contact {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("contact"))); }
        }
        
        internal static System.Drawing.Bitmap distgroup {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("distgroup"))); }
        }
        
        internal static System.Drawing.Bitmap domain {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("domain"))); }
        }
        
        /// <summary>
        /// Index 3 of the dialog's log image list, used for empty spacer rows so they show no
        /// symbol.
        /// </summary>
        internal static System.Drawing.Bitmap empty {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("empty"))); }
        }
        
        /// <summary>
        /// Index 2 of the dialog's log image list, matching LogType.LogTypeError.
        /// </summary>
        internal static System.Drawing.Bitmap error {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("error"))); }
        }
        
        internal static System.Drawing.Bitmap folder {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder"))); }
        }
        
        internal static System.Drawing.Bitmap group {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group"))); }
        }
        
        /// <summary>
        /// Shown as the headline picture on both the export and the import tab.
        /// </summary>
        internal static System.Drawing.Bitmap import {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("import"))); }
        }
        
        /// <summary>
        /// Index 0 of the dialog's log image list, matching LogType.LogTypeInfo.
        /// </summary>
        internal static System.Drawing.Bitmap info {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("info"))); }
        }
        
        /// <summary>
        /// Used by every separator picture box on both tabs.
        /// </summary>
        internal static System.Drawing.Bitmap line {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("line"))); }
        }
        
        internal static System.Drawing.Bitmap mailbox {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("mailbox"))); }
        }
        
        internal static System.Drawing.Bitmap org {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("org"))); }
        }
        
        internal static System.Drawing.Bitmap ou {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ou"))); }
        }
        
        internal static System.Drawing.Bitmap priv {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("priv"))); }
        }
        
        internal static System.Drawing.Bitmap pub {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("pub"))); }
        }
        
        internal static System.Drawing.Bitmap public_folder {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("public_folder"))); }
        }
        
        internal static System.Drawing.Bitmap recipient {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("recipient"))); }
        }
        
        internal static System.Drawing.Bitmap rg {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rg"))); }
        }
        
        internal static System.Drawing.Bitmap serversmallpic {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("serversmallpic"))); }
        }
        
        internal static System.Drawing.Bitmap storegroup {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("storegroup"))); }
        }
        
        internal static System.Drawing.Bitmap user {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("user"))); }
        }
        
        /// <summary>
        /// Index 1 of the dialog's log image list, matching LogType.LogTypeWarning.
        /// </summary>
        internal static System.Drawing.Bitmap warning {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("warning"))); }
        }
        
        /// <summary>
        /// The only Icon here; all the others are Bitmaps. OfficeMasterSnapIn.GetIcon returns it
        /// for the Tools node list.
        /// </summary>
        internal static System.Drawing.Icon tool {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("tool"))); }
        }
    }
}
