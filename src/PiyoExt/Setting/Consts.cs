/*
 * Holds the values shared by all archiver DLLs: the work-folder names, the output separator, the
 * buffer size, the icon file, the registry file type and the per-user settings path.
 */
namespace PiyoExt.Setting
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// 全ての DLL に共通の値を示す定数クラス
	/// </summary>
	internal static class Consts
	{
		public const string PiyoTempDirName = "$#PIYO_TEMP#$";
		public const string DestDirName = "p";
        public const string Separator = "\r\n----------------------------------------------------------------------\r\n";

        public const int OutputBufferSize = 32767;

        public const string IconFileName = "PiyoExt.icl";


	    public const string RegistryFileType = "PiyoExt";

		public static readonly string SETTING_FILE_PATH = string.Format("{0}\\{1}.ini", Application.StartupPath.TrimEnd('\\'), Environment.UserName);
	}
}
