/*
 * Declares the Shell32 SHFileOperation entry point with Unicode marshalling, together with its
 * request struct and its operation and flag values. A caller fills SHFILEOPSTRUCT, sets wFunc and
 * any ORed flags, and passes the struct by reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using Microsoft.Win32;

namespace PiyoExt
{
	public class Shell
	{
		public struct SHFILEOPSTRUCT
		{
			public IntPtr hwnd;
			public FOFunc wFunc;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pFrom;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pTo;
			public FOFlags fFlags;
			public bool fAnyOperationsAborted;
			public IntPtr hNameMappings;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpszProgressTitle;
		}
		public enum FOFunc : uint
		{
			FO_MOVE = 0x0001,
			FO_COPY = 0x0002,
			FO_DELETE = 0x0003,
			FO_RENAME = 0x0004,
		}
		/// <summary>
		/// Flags are combined bitwise into the struct's 16-bit fFlags field.
		/// </summary>
		public enum FOFlags : ushort
		{
			FOF_MULTIDESTFILES = 0x0001,      // 先が複数（true）／単一（false）
			FOF_CONFIRMMOUSE = 0x0002,
			FOF_SILENT = 0x0004,
			FOF_RENAMEONCOLLISION = 0x0008,   // ファイルが存在したら別名にする
			FOF_NOCONFIRMATION = 0x0010,      // 削除の時の確認ダイアログを省略
			FOF_WANTMAPPINGHANDLE = 0x0020,
			FOF_ALLOWUNDO = 0x0040,           // undo ON
			FOF_FILESONLY = 0x0080,           // ワイルドカードがあった時ファイルのみ
			FOF_SIMPLEPROGRESS = 0x0100,      // 簡易な進捗表示
			FOF_NOCONFIRMMKDIR = 0x0200,      // フォルダを作成するとき確認ダイアログを省略
			FOF_NOERRORUI = 0x0400,           // エラーUIを表示しない
			FOF_NOCOPYSECURITYATTRIBS = 0x0800,  // セキュリティ属性をコピーしない
			FOF_NORECURSION = 0x1000,
			FOF_NO_CONNECTED_ELEMENTS = 0x2000,
			FOF_WANTNUKEWARNING = 0x4000,
			FOF_NORECURSEREPARSE = 0x8000
		}

		[DllImport("Shell32.dll", CharSet = CharSet.Unicode)]
		public static extern int SHFileOperation(
			ref SHFILEOPSTRUCT lpFileOp
		);
	}
}
