/*
 * Keeps the extraction settings in static fields that the rest of the program reads directly, and
 * persists them as a five-line text file. SaveSettings writes destination, method, overwrite flag,
 * open-after flag and fixed path in that order, and LoadSettings reads them back in the same
 * order, so the two must change together. GetExtractDir and the AddPiyoTemp helpers build the
 * destination and work-folder paths used during extraction.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using PiyoExt.Setting;

namespace PiyoExt.Setting
{
	/// <summary>
	/// 解凍関連の設定を保持，管理するクラス
	/// </summary>
	public static class ExtractInfo
	{
		public static ExtractTo     extractTo     = ExtractTo.Shoko;
		public static ExtractMethod extractMethod = ExtractMethod.Proper;
		public static string        determinedPath= "";
		public static bool          forceOverwrite= false;
		public static bool          openAfterExtract = true;


		/// <summary>
		/// 設定を読み込む
		/// </summary>
		public static void LoadSettings()
		{
			try
			{
				if(File.Exists(Consts.SETTING_FILE_PATH))
				{
					int index;
					bool boolean;
					String savedPath;
					using(StreamReader sr = new StreamReader(Consts.SETTING_FILE_PATH, Encoding.UTF8))
					{
						// Each line is applied only when it parses; an unreadable or missing line
						// leaves the field at its current value.
						if(Int32.TryParse(sr.ReadLine(), out index) &&  0<=index && index<=Enum.GetValues(extractTo.GetType()).Length)
							extractTo = (ExtractTo)index;
						if(Int32.TryParse(sr.ReadLine(), out index) &&  0<=index && index<=Enum.GetValues(extractMethod.GetType()).Length)
							extractMethod = (ExtractMethod)index;
						if(Boolean.TryParse(sr.ReadLine(), out boolean))
							forceOverwrite = boolean;
						if(Boolean.TryParse(sr.ReadLine(), out boolean))
							openAfterExtract = boolean;

						savedPath = sr.ReadLine();
						// A missing fifth line reads as null, which Directory.Exists treats as
						// nonexistent, so the path becomes empty.
						if(!Directory.Exists(savedPath))
							savedPath = "";
						determinedPath = savedPath;
					}
				}
			}
			catch
			{
				// 設定ファイルはないものとして処理を続行
			}

			// This runs even when reading failed, so a fixed destination that no longer exists
			// always falls back to the archive's own folder (Shoko).
			if(extractTo == ExtractTo.Determine  &&  !Directory.Exists(determinedPath) ) {
				MessageBox.Show("指定された解凍先フォルダが存在しないので，解凍先を書庫の場所に設定します．", "警告");
				determinedPath = "";
				extractTo = ExtractTo.Shoko;
			}
		}

		/// <summary>
		/// 設定を保存する
		/// </summary>
		public static void SaveSettings()
		{
			try
			{
				using(StreamWriter sw = new StreamWriter(Consts.SETTING_FILE_PATH))
				{
					sw.WriteLine((int)extractTo);
					sw.WriteLine((int)extractMethod);
					sw.WriteLine(forceOverwrite);
					sw.WriteLine(openAfterExtract);
					sw.WriteLine(determinedPath);
				}
			}
			catch
			{
				MessageBox.Show("設定の保存に失敗しました．", "エラー");
			}
		}

		/// <summary>
		/// 解凍先のディレクトリを取得する
		/// </summary>
		public static string GetExtractDir(string fileName)
		{
			switch(extractTo)
			{
				case ExtractTo.Desktop:
					// Trailing backslashes are trimmed so that AddPiyoTemp can append '\' without
					// doubling it.
					return Environment.GetFolderPath(Environment.SpecialFolder.Desktop).TrimEnd('\\');
				case ExtractTo.MyDocument:
					return Environment.GetFolderPath(Environment.SpecialFolder.Personal).TrimEnd('\\');
				case ExtractTo.Temp:
					return Path.GetTempPath().TrimEnd('\\');
				case ExtractTo.Determine:
					return determinedPath.TrimEnd('\\');
				case ExtractTo.Shoko:
				default:
					return Path.GetDirectoryName(fileName).TrimEnd('\\');
			}
		}

		/// <summary>
		/// 指定されたパスに PiyoTemp を追加する
		/// </summary>
		public static string AddPiyoTemp(string extractDir)
		{
			return extractDir + '\\' + Consts.PiyoTempDirName;
		}

		/// <summary>
		/// 指定されたパスに PiyoTemp\p を追加する
		/// </summary>
		public static string AddPiyoTempAndP(string extractDir)
		{
			// For example, C:\a becomes C:\a\$#PIYO_TEMP#$\p.
			return extractDir + '\\' + Consts.PiyoTempDirName + '\\' + Consts.DestDirName;
		}
	}
}
