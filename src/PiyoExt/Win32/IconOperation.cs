/*
 * Declares shell32 and user32 imports for reading and choosing file icons, with SHGFI flag values
 * that are OR-ed together into the uFlags argument of SHGetFileInfo.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace PiyoExt.Win32
{
    class IconOperation
    {
        public const uint SHGFI_ICON = 0x000000100;                       // get icon
        public const uint SHGFI_LARGEICON = 0x000000000;                  // get large icon
        public const uint SHGFI_SMALLICON = 0x000000001;                  // get small icon
        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;          // use passed dwFileAttributes
        public const uint SHGFI_SYSICONINDEX = 0x000004000;               // SysIconIndex

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern UInt32 ExtractIconEx(
            string szFileName, int nIconIndex,
            IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        /// <summary>
        /// Frees icon handles obtained from ExtractIconEx, or from SHGetFileInfo called with
        /// SHGFI_ICON.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int DestroyIcon(IntPtr hIcon);

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        /// <summary>
        /// PickIconDlg is bound by its export ordinal 62; the file name buffer is UTF-16, and
        /// dwBufSize gives its capacity in characters.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "#62")]
        public static extern Int32 PickIconDlg(IntPtr hWnd, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpszFileName, Int32 dwBufSize, ref Int32 iconIndex);
    }
}
