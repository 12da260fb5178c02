/*
 * Managed layout of the shell's SHFILEINFO; both strings are marshalled inline as fixed 260- and
 * 80-character buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace PiyoExt.Win32
{
	public struct SHFILEINFO
	{
		public IntPtr hIcon;
		public int iIcon;
		public uint dwAttributes;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public string szDisplayName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
		public string szTypeName;
	}
}
