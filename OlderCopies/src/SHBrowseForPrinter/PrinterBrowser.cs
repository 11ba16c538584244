using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security;
using System.Windows.Forms;

namespace SHBrowseForPrinter
{
    /// <summary>
    /// Representation of a Printer Browser - simulating the Vista
    /// Common Printer Browse dialog
    /// </summary>
    public class PrinterBrowser
    {
        /// <summary>
        /// All work is delegated to this nested CommonDialog so the public surface stays limited to
        /// ShowDialog, SelectedPath and Description.
        /// </summary>
        private InternalFolderBrowser m_InternalFolderBrowser;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterBrowser"/> class.
        /// </summary>
        public PrinterBrowser()
        {
            m_InternalFolderBrowser = new InternalFolderBrowser();
        }
        /// <summary>
        /// Runs a common dialog box with a default owner.
        /// </summary>
        /// <returns>System.Windows.Forms.DialogResult.OK if the user clicks OK in the dialog box; otherwise, System.Windows.Forms.DialogResult.Cancel.</returns>
        public DialogResult ShowDialog()
        {
            // A null owner lets CommonDialog choose the owner window itself.
            return (ShowDialog((IWin32Window)null));
        }

        /// <summary>
        /// Specifies a common dialog box with a specified owner.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window and represents the top-level window that will own the modal dialog box.</param>
        /// <returns>DialogResult.OK if the user clicks OK in the dialog box; otherwise, DialogResult.Cancel.</returns>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return (m_InternalFolderBrowser.ShowDialog(owner));
        }

        /// <summary>
        /// Gets the selected path.
        /// </summary>
        /// <returns>The selected path.</returns>
        public string SelectedPath
        {
            get
            {
                return (m_InternalFolderBrowser.SelectedPath);
            }
        }

        /// <summary>
        /// Gets or sets the Descritpion text
        /// </summary>
        /// <value>The descritpion.</value>
        public string Description
        {
            get
            {
                return (m_InternalFolderBrowser.Description);
            }
            set
            {
                m_InternalFolderBrowser.Description = value;
            }
        }

        /// <summary>
        /// Raw shell32 and user32 imports; only SHBrowseForFolder, SHGetMalloc, SHGetPathFromIDList
        /// and SHGetSpecialFolderLocation are called in this file.
        /// </summary>
        private class Win32API
        {
            //  direct unmanaged call to shell32.dll functions
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr
               SHBrowseForFolder([In] BROWSEINFO lpbi);

            [DllImport("shell32.dll")]
            public static extern int
               SHGetMalloc([Out, MarshalAs(UnmanagedType.LPArray)] IMalloc[] ppMalloc);

            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern Boolean
               SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);

            [DllImport("shell32.dll")]
            public static extern int
               SHGetSpecialFolderLocation(IntPtr hwnd,
                                          int csidl,
                                          ref IntPtr ppidl);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr
               SendMessage(HandleRef hWnd,
                           int msg,
                           int wParam,
                           string lParam);


            [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
            public static extern IntPtr
               SendMessage2(HandleRef hWnd,
                            int msg,
                            int wParam,
                            int lParam);


            [DllImport("user32.dll")]
            public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

            [DllImport("user32.dll")]
            public static extern int GetWindowText(int hWnd, StringBuilder text, int count);

            [DllImport("user32.dll")]
            public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowThreadProcessId(IntPtr hwnd, IntPtr lpdwProcessId);

            [DllImport("user32.dll")]
            public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

            // IMalloc COM interface
            [ComImport, Guid("00000002-0000-0000-c000-000000000046"),
               InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
               SuppressUnmanagedCodeSecurity]
            public interface IMalloc
            {
                IntPtr Alloc(int cb);
                void Free(IntPtr pv);
                IntPtr Realloc(IntPtr pv, int cb);
                int GetSize(IntPtr pv);
                int DidAlloc(IntPtr pv);
                void HeapMinimize();
            }

            //  BROWSEINFO Structure
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            [ComVisible(false)]
            public class BROWSEINFO
            {
                /// <summary>
                /// Field order and types must match the native BROWSEINFO layout exactly, because
                /// the struct is marshalled sequentially and a reordered field would shift every
                /// later one.
                /// </summary>
                public IntPtr hwndOwner = IntPtr.Zero;
                public IntPtr pidlRoot = IntPtr.Zero;
                public IntPtr pszDisplayName = IntPtr.Zero;
                public string lpszTitle = null;
                public uint ulFlags = 0;
                /// <summary>
                /// Whatever delegate is stored here must stay referenced until SHBrowseForFolder
                /// returns, or the garbage collector could free the thunk the shell calls back
                /// into.
                /// </summary>
                public BrowseCallbackProc lpfn = null;
                public IntPtr lParam = IntPtr.Zero;
                public int iImage = 0;
            }
            public delegate int BrowseCallbackProc(IntPtr hwnd, int msg,
                     IntPtr lParam, IntPtr lpData);

        }
        private class InternalFolderBrowser : CommonDialog
        {
            private string m_selectedPath;


            /// <summary>
            /// Gets the SH malloc.
            /// </summary>
            /// <returns></returns>
            private Win32API.IMalloc GetSHMalloc()
            {
                // SHGetMalloc fills a one-element out array, so the allocator is read back from
                // index 0.
                Win32API.IMalloc[] malloc = new Win32API.IMalloc[1];
                Win32API.SHGetMalloc(malloc);
                return (malloc[0]);
            }


            /// <summary>
            /// Resets the properties to their default values.
            /// </summary>
            public override void Reset()
            {
                // Reset leaves the description untouched; only the last selection is cleared.
                m_selectedPath = string.Empty;
            }


            /// <summary>
            /// Runs a common dialog box with a default owner value.
            /// </summary>
            /// <param name="hwndOwner">A value that represents the window handle of the owner window for the common dialog box.</param>
            /// <returns>
            /// true if the dialog box was successfully run; otherwise, false.
            /// </returns>
            protected override bool RunDialog(IntPtr hwndOwner)
            {
                IntPtr root = IntPtr.Zero;
                Boolean retval = false;

                // The shell owns the returned root ID list, and the finally block frees it with
                // the shell allocator.
                Win32API.SHGetSpecialFolderLocation(hwndOwner,
                   4, ref root);
                // If the first folder location cannot be obtained, the second call is the
                // fallback; with neither there is no root for the dialog and it cannot run.
                if (root == IntPtr.Zero)
                {
                    Win32API.SHGetSpecialFolderLocation(hwndOwner,
                        0, ref root);
                    if (root == IntPtr.Zero)
                    {
                        throw new Exception("FolderBrowserDialogNoRootFolder");
                    }
                }

                // SHBrowseForFolder needs OLE initialised on this thread, so this must run before
                // the browse call.
                Application.OleRequired();

                IntPtr pidlRetVal = IntPtr.Zero;
                try
                {
                    Win32API.BROWSEINFO browse;

                    // Each buffer holds 260 characters; with a two-byte system character size that
                    // is 520 bytes each.
                    IntPtr pszPathRetVal = System.Runtime.InteropServices.Marshal.AllocHGlobal(260 * System.Runtime.InteropServices.Marshal.SystemDefaultCharSize);
                    IntPtr pszDisplayName = System.Runtime.InteropServices.Marshal.AllocHGlobal(260 * System.Runtime.InteropServices.Marshal.SystemDefaultCharSize);

                    browse = new Win32API.BROWSEINFO();
                    Win32API.BrowseCallbackProc callback = null;

                    browse.pidlRoot = root;
                    browse.hwndOwner = hwndOwner;
                    browse.pszDisplayName = pszDisplayName;
                    browse.lpszTitle = m_descriptionText;
                    // This flag value asks the dialog to offer printers rather than file-system
                    // folders.
                    browse.ulFlags = (uint)0x2000;
                    browse.lpfn = callback;
                    browse.lParam = IntPtr.Zero;
                    browse.iImage = 0;
                    // The call blocks until the user closes the dialog; a zero result means no
                    // item was chosen.
                    pidlRetVal = Win32API.SHBrowseForFolder(browse);

                    String s = Marshal.PtrToStringAuto(pszDisplayName);
                    // The HGlobal buffers are released only on this path; a cancelled dialog or an
                    // exception leaves them allocated.
                    if (pidlRetVal != IntPtr.Zero)
                    {
                        Boolean hasPath = Win32API.SHGetPathFromIDList(pidlRetVal, pszPathRetVal);
                        // The selected path is updated only when the user confirms, so after
                        // Cancel it keeps its earlier value.
                        m_selectedPath = hasPath ? Marshal.PtrToStringAuto(pszPathRetVal) : s;
                        Marshal.FreeHGlobal(pszPathRetVal);
                        Marshal.FreeHGlobal(pszDisplayName);

                        retval = true;
                    }
                }
                finally
                {
                    // Both ID lists came from the shell, so they have to be returned to the shell
                    // allocator and not to Marshal.FreeHGlobal.
                    Win32API.IMalloc malloc = GetSHMalloc();
                    try
                    {
                        malloc.Free(root);
                        if (pidlRetVal != IntPtr.Zero)
                        {
                            malloc.Free(pidlRetVal);
                        }
                    }
                    catch
                    {
                    }
                }
                return (retval);
            }


            /// <summary>
            /// Gets the selected path.
            /// </summary>
            /// <returns>The selected path.</returns>
            public string SelectedPath
            {
                get
                {
                    return (m_selectedPath);
                }
            }

            private string m_descriptionText = string.Empty;


            /// <summary>
            /// Gets or sets the Descritpion text
            /// </summary>
            /// <value>The descritpion.</value>
            public string Description
            {
                get
                {
                    return (m_descriptionText);
                }
                set
                {
                    // Null is stored as an empty string, so the title handed to BROWSEINFO is
                    // never null.
                    m_descriptionText = value == null ? string.Empty : value;
                }
            }
        }
    }
}
