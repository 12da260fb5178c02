/*
 * Moves the items an archiver unpacked into the work folder extractDir\$#PIYO_TEMP#$\p up into the
 * destination directory with the shell's SHFileOperation, and rewrites the archiver's output text
 * so its paths no longer show the work folder. MoveExtractedItems chooses between direct placement
 * and a folder named after the archive, and fills the shared m_sh structure and m_madeFolder; on
 * failure it clears Result. OpenAfterExtract relies on both values, so it must run afterwards, and
 * DeletePiyoTemp removes the work folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using Archiver;
using PiyoExt.Setting;

namespace PiyoExt
{
	internal class OperationAfterExtraction
	{
		private string m_result;

		private bool m_madeFolder = false;

		private IntPtr m_hWnd;
		private string m_filePath;
		private string m_extractDir;

		public string Result{
			get{ return m_result; }
		}

		Shell.SHFILEOPSTRUCT m_sh = new Shell.SHFILEOPSTRUCT();

		public OperationAfterExtraction(string result, string filePath, string extractDir, IWin32Window owner)
		{
			m_result    = result;
			m_hWnd      = (owner!=null ? owner.Handle : IntPtr.Zero);
			m_filePath  = filePath;
			m_extractDir= extractDir;
		}

		public bool MoveExtractedItems()
		{
			switch(ExtractInfo.extractMethod)
			{
				case ExtractMethod.Direct:
					SetShParamDirect();
					break;
				case ExtractMethod.Folder:
					SetShParamFolder();
					break;
				case ExtractMethod.Proper:
				default:
					// With two or more top-level entries a folder is made; with zero or one entry
					// the contents move directly.
					if(this.CheckMultipleEntry())
						SetShParamFolder();
					else
						SetShParamDirect();
					break;
			}

			// A nonzero return means the move failed; Result is emptied so that OpenAfterExtract
			// skips opening the folder.
			if(Shell.SHFileOperation(ref m_sh)!=0)
			{
				m_result = "";
				return false;
			}
			return true;
		}

		private void SetShParamDirect()
		{
			m_sh.hwnd = this.m_hWnd;
			m_sh.wFunc = Shell.FOFunc.FO_MOVE;
			m_sh.fFlags = Shell.FOFlags.FOF_NOCONFIRMMKDIR;
			if(ExtractInfo.forceOverwrite)
			{
				m_sh.fFlags |= Shell.FOFlags.FOF_NOCONFIRMATION;
			}
			m_sh.fAnyOperationsAborted = false;
			m_sh.hNameMappings = IntPtr.Zero;
			m_sh.lpszProgressTitle = "";
			// SHFileOperation takes double-null-terminated path lists, and the trailing \* moves
			// the contents of p rather than p itself.
			m_sh.pFrom = ExtractInfo.AddPiyoTempAndP(this.m_extractDir) + "\\*\0\0";
			m_sh.pTo   = this.m_extractDir + "\0\0";

			m_result = m_result.Replace(String.Format("\\{0}\\{1}", Consts.PiyoTempDirName, Consts.DestDirName), "");
			m_result = m_result.Replace(String.Format("/{0}/{1}", Consts.PiyoTempDirName, Consts.DestDirName), "");
			// Puts each "  inflating to" message on its own line by turning the two leading spaces
			// into a line break plus one space.
			m_result = m_result.Replace("  inflating to", "\r\n inflating to");

			m_madeFolder = false;
		}

		private void SetShParamFolder()
		{
			string folderPath = ExtractInfo.AddPiyoTemp(this.m_extractDir) + '\\' + Path.GetFileNameWithoutExtension(this.m_filePath);

			m_sh.hwnd = this.m_hWnd;
			m_sh.wFunc = Shell.FOFunc.FO_MOVE;
			m_sh.fFlags = Shell.FOFlags.FOF_NOCONFIRMMKDIR;

			if(ExtractInfo.forceOverwrite)
			{
				m_sh.fFlags |= Shell.FOFlags.FOF_NOCONFIRMATION;
			}

			m_sh.fAnyOperationsAborted = false;
			m_sh.hNameMappings = IntPtr.Zero;
			m_sh.lpszProgressTitle = "";

			// Renaming p to the archive's base name first makes the move produce that folder; for
			// example, C:\a\foo.zip gives C:\a\$#PIYO_TEMP#$\foo, which is then moved to C:\a\foo.
			Directory.Move(ExtractInfo.AddPiyoTempAndP(this.m_extractDir), folderPath);
			m_sh.pFrom = folderPath + "\0\0";
			m_sh.pTo  = this.m_extractDir + "\0\0";


			// Here the work path is replaced by the archive name instead of being removed, so the
			// paths in Result match the new folder.
			m_result = m_result.Replace(String.Format("{0}\\{1}", Consts.PiyoTempDirName, Consts.DestDirName), Path.GetFileNameWithoutExtension(m_filePath));
			m_result = m_result.Replace(String.Format("{0}/{1}", Consts.PiyoTempDirName, Consts.DestDirName), Path.GetFileNameWithoutExtension(m_filePath));

			m_madeFolder = true;
		}

		private bool CheckMultipleEntry()
		{
			string[] entries = Directory.GetFileSystemEntries(ExtractInfo.AddPiyoTempAndP(this.m_extractDir) + '\\');
			if(entries.Length > 1)
				return true;
			else
				return false;
		}

		/// <summary>
		///  PiyoTemp を削除
		/// </summary>
		public void DeletePiyoTemp()
		{
			if(Directory.Exists(ExtractInfo.AddPiyoTemp(this.m_extractDir)))
				Directory.Delete(ExtractInfo.AddPiyoTemp(this.m_extractDir), true);
		}

		/// <summary>
		///  解凍終了後フォルダを開く
		/// </summary>
		public void OpenAfterExtract()
		{
			if(ExtractInfo.openAfterExtract  &&  this.m_madeFolder  &&  this.m_result != "")
			{
				string folder = this.m_extractDir + '\\' + Path.GetFileNameWithoutExtension(this.m_filePath);
				// Mono の Process.Start(フォルダ) は xdg-open に渡らずに例外になるので，Unix では xdg-open を直接起動する
				if(Environment.OSVersion.Platform == PlatformID.Unix)
					Process.Start("xdg-open", "\"" + folder.Replace('\\', '/') + "\"");
				else
					Process.Start(folder);
			}
		}
	}
}
