using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

/// <summary>
/// This namespace wraps up the SHBrowseForPrinter dialog.
/// </summary>
namespace SHBrowseForPrinter
{
    /// <summary>
    /// Shows the Windows shell dialog for browsing the printers folder.
    /// </summary>
    public class PrinterBrowser
    {
        /// <summary>
        /// All dialog state lives in this inner CommonDialog; the outer class only forwards calls
        /// to it.
        /// </summary>
        private InternalFolderBrowser m_InternalFolderBrowser;
        
        /// <summary>
        /// Constructor for internal FolderBrowser object.
        /// </summary>
        public PrinterBrowser()
        {
            m_InternalFolderBrowser = new InternalFolderBrowser();
        }

        /// <summary>
        /// Shows the Folder Browser dialog box with no owner window.
        /// </summary>
        public DialogResult ShowDialog()
        {
            // A null owner lets CommonDialog choose the owner window itself.
            return ShowDialog(null);
        }
        
        /// <summary>
        /// Shows the Folder Browser dialog box with the specified owner window.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return m_InternalFolderBrowser.ShowDialog(owner);
        }

        /// <summary>
        /// Gets the path of the folder the user selected in the dialog box.
        /// </summary>
        public string SelectedPath
        {
            // Empty after a cancelled dialog if Reset has run; null if the dialog has never
            // completed.
            get { return m_InternalFolderBrowser.SelectedPath; }
        }

        /// <summary>
        /// Gets or sets the descriptive text displayed above the tree view control
        /// in the dialog box.
        /// </summary>
        public string Description
        {
            get { return m_InternalFolderBrowser.Description; }
            set { m_InternalFolderBrowser.Description = value; }
        }
        
        /// <summary>
        /// Encapsulates the Win32 API details for dealing with this
        /// SHBrowseForPrinters dialog
        /// </summary>
        private class Win32API
        {
            /// <summary>
            /// The real SHBrowseForFolder API function
            /// </summary>
            [DllImport("shell32.dll", CharSet=CharSet.Auto)]
            public static extern IntPtr SHBrowseForFolder([In] BROWSEINFO lpbi);
            /// <summary>
            /// Wrapping the getting of the SHMalloc interface.
            /// </summary>
            [DllImport("shell32.dll")]
            public static extern int SHGetMalloc([Out, MarshalAs(UnmanagedType.LPArray, SizeConst=1)] IMalloc[] ppMalloc);
            /// <summary>
            /// Wrapping the SHGetPathFromIDList API Call
            /// </summary>
            [DllImport("shell32.dll", CharSet=CharSet.Auto)]
            public static extern bool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);
            /// <summary>
            /// Wrapping the SHGetSpecialFolderLocation API call
            /// </summary>
            [DllImport("shell32.dll")]
            public static extern int SHGetSpecialFolderLocation( 
                IntPtr hwnd, 
                int csidl, 
                ref IntPtr ppidl);
            /// <summary>
            /// Sends a message with a string parameter to a window.
            /// </summary>
            [DllImport("user32.dll", CharSet=CharSet.Auto)]
            public static extern IntPtr SendMessage( 
                HandleRef hWnd, 
                int msg, 
                int wParam, 
                string lParam);
            /// <summary>
            /// Same SendMessage entry point, but with an integer lParam for messages that take a
            /// number instead of a string.
            /// </summary>
            [DllImport("user32.dll", EntryPoint="SendMessage", CharSet=CharSet.Auto)]
            public static extern IntPtr SendMessage2( 
                HandleRef hWnd, 
                int msg, 
                int wParam, 
                int lParam);
            [DllImport("user32.dll")] 
            public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
            /// <summary>
            /// Reads the text of a window.
            /// </summary>
            [DllImport("user32")]
            public static extern int GetWindowText(int hWnd, System.Text.StringBuilder text, int count);
            /// <summary>
            /// Finds a top-level window by class name and window name.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowThreadProcessId(IntPtr hwnd, IntPtr lpdwProcessId);
            [DllImport("user32.dll")]
            public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, 
                string lpszClass, string lpszWindow);

            /// <summary>
            /// Holds only declarations; the instance is never used.
            /// </summary>
            public Win32API(){}
            
            /// <summary>
            /// Contains information that the SHBrowseForFolder function 
            /// uses to display the dialog box.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
            [ComVisible(false)]
            public class BROWSEINFO
            {
                /// <summary>
                /// Handle to the owner window for the dialog box.
                /// </summary>
                public IntPtr hwndOwner;
                /// <summary>
                /// Pointer to an item identifier list that specifies the location of the 
                /// root folder from which to browse. 
                /// </summary>
                public IntPtr pidlRoot;
                /// <summary>
                /// Address of a buffer to receive the display name of the folder selected 
                /// by the user.
                /// </summary>
                public IntPtr pszDisplayName;
                /// <summary>
                /// Address of a null-terminated string that is displayed above the tree 
                /// view control in the dialog box.
                /// </summary>
                public string lpszTitle;
                /// <summary>
                /// Flags specifying the options for the dialog box.
                /// </summary>
                public uint ulFlags;
                /// <summary>
                /// Address of an application-defined function that the dialog box calls 
                /// when an event occurs.
                /// </summary>
                public BrowseCallbackProc lpfn;
                /// <summary>
                /// Application-defined value that the dialog box passes to the 
                /// callback function.
                /// </summary>
                public IntPtr lParam;
                /// <summary>
                /// Variable to receive the image associated with the selected folder.
                /// </summary>
                public int iImage;
            }

            /// <summary>
            /// Callback method.  We're not actually implementing one so this is just a placeholder
            /// </summary>
            public delegate int BrowseCallbackProc(IntPtr hwnd, int msg, IntPtr lParam, IntPtr lpData);
            
            /// <summary>
            /// Need the SHMalloc interface.
            /// </summary>
            [ComImport, Guid("00000002-0000-0000-c000-000000000046"), 
            InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
            SuppressUnmanagedCodeSecurity]
            public interface IMalloc
            {
                //useless placeholder, we don't use this, but it is the way to get the right value pointer into the Free method
                IntPtr Alloc(int cb);
                /// <summary>
                /// Only Free is called, but every method must stay declared in this order so that
                /// Free sits at the right vtable slot of the shell allocator.
                /// </summary>
                void Free(IntPtr pv);
                //useless placeholder, we don't use this, but it is the way to get the right value pointer into the Free method
                IntPtr Realloc(IntPtr pv, int cb);
                //useless placeholder, we don't use this, but it is the way to get the right value pointer into the Free method
                int GetSize(IntPtr pv);
                //useless placeholder, we don't use this, but it is the way to get the right value pointer into the Free method
                int DidAlloc(IntPtr pv);
                //useless placeholder, we don't use this, but it is the way to get the right value pointer into the Free method
                void HeapMinimize();
            }
        }
        
        /// <summary>
        /// Internal windows based Folder Browser dialog. This guy does the work
        /// of managing the Win32API calls and maintains the state.
        /// </summary>
        private class InternalFolderBrowser : CommonDialog
        {
            private String m_selectedPath;
            private String m_descriptionText = String.Empty;

            /// <summary>
            /// Simple encapsulation of the SHMalloc calls
            /// </summary>
            private Win32API.IMalloc GetSHMalloc()
            {
                // SHGetMalloc writes the interface into a one-element array, as declared by
                // SizeConst=1.
                Win32API.IMalloc[] malloc = new Win32API.IMalloc[1];
                Win32API.SHGetMalloc(malloc);
                return malloc[0];
            }
            
            /// <summary>
            /// Resets properties to their default values.
            /// </summary>
            public override void Reset()
            {
                m_selectedPath = String.Empty;
            }
            
            /// <summary>
            /// Called by ShowDialog() to run the browse for printers dialog
            /// </summary>
            protected override bool RunDialog(IntPtr hwndOwner)
            {
                bool result = false;
                IntPtr root = IntPtr.Zero;
                // start at the printers folder
                Win32API.SHGetSpecialFolderLocation(hwndOwner, 4, ref root);
                // Some systems give no pidl for the printers folder, so the desktop is used as the
                // root instead.
                if(root == IntPtr.Zero)
                {
                    //try once more but using the desktop root
                    Win32API.SHGetSpecialFolderLocation(hwndOwner, 0, ref root);
                    if(root == IntPtr.Zero)
                    {
                        // With no root pidl the dialog cannot be shown, so the call fails before
                        // any memory is allocated.
                        throw new System.Exception("FolderBrowserDialogNoRootFolder");
                    }
                }
                
                // The shell browse dialog needs COM/OLE on the calling thread.
                Application.OleRequired();
                IntPtr handle = IntPtr.Zero;
                try
                {
                    Win32API.BROWSEINFO browse = new Win32API.BROWSEINFO();
                    // 260 characters is MAX_PATH; with SystemDefaultCharSize of 2 each buffer is
                    // 520 bytes.
                    IntPtr pszDisplayName = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);
                    IntPtr szBuffer = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);
                    // A null callback marshals as a null lpfn, so the dialog runs with no
                    // callback.
                    Win32API.BrowseCallbackProc callback = null;
                    
                    browse.pidlRoot = root;
                    browse.hwndOwner = hwndOwner;
                    browse.pszDisplayName = pszDisplayName;
                    browse.lpszTitle = m_descriptionText;
                    
                    // Major version 6 and above is Vista or later; earlier systems get only the
                    // printer flag, without the new dialog style.
                    if (Environment.OSVersion.Version.Major > 5)
                        browse.ulFlags = 0x2000 /* BIF_BROWSEFORPRINTER */
                                                | 0x0040 /* BIF_NEWDIALOGSTYLE */;
                    else 
                        browse.ulFlags = 0x2000;

                    browse.lpfn = callback;
                    browse.lParam = IntPtr.Zero;
                    browse.iImage = 0;
                    
                    // Returns the pidl of the chosen item, or zero when the user cancels.
                    handle = Win32API.SHBrowseForFolder(browse);
                    // The display name stands in for an item that has no file-system path.
                    String path = Marshal.PtrToStringAuto(pszDisplayName);
                    if(handle != IntPtr.Zero)
                    {
                        // For a printer the pidl may not map to a file system path; then the
                        // display name is taken.
                        bool hasPath = Win32API.SHGetPathFromIDList(handle, szBuffer);
                        m_selectedPath = hasPath ? Marshal.PtrToStringAuto(szBuffer) : path;
                        result = true;
                    }
                    // These frees run only when no exception is thrown; the finally block frees
                    // only the shell pidls.
                    Marshal.FreeHGlobal(szBuffer);
                    Marshal.FreeHGlobal(pszDisplayName);
                }
                finally
                {
                    // Both pidls come from the shell allocator, so they must be released through
                    // IMalloc.Free and not Marshal.FreeHGlobal.
                    Win32API.IMalloc malloc = GetSHMalloc();
                    try
                    {
                        // root is never zero at this point, because a zero root throws before the
                        // try block starts.
                        malloc.Free(root);
                        if(handle != IntPtr.Zero)
                        {
                            malloc.Free(handle);
                        }
                    }
                    catch
                    {
                        // failures while freeing are ignored
                    }
                }
                return result;
            }
            
            /// <summary>
            /// Get accessor for the user's selected path.
            /// </summary>
            public String SelectedPath
            {
                get
                {
                    return m_selectedPath;
                }
            }

            /// <summary>
            /// Get/Set accessor for the description text.
            /// </summary>
            public String Description 
            {
                get
                {   
                    return m_descriptionText;
                }
                set
                {
                    // null is stored as an empty string, so lpszTitle never marshals a null.
                    m_descriptionText = (value == null) ? String.Empty : value;
                }
            }
        }
    }
}
