/*
 * Wraps a family of Windows archive-extraction DLLs that share one export scheme: a base name for
 * the command function, plus GetVersion, GetRunning and CheckArchive exports formed by appending a
 * suffix. The static constructor loads each DLL once and records its version, and an empty string
 * marks that DLL as unusable; this table gates both CreateArchiverInstance and the DLL choice
 * inside Extract. An instance holds at most one loaded DLL at a time, replaced by SetDll and
 * released by FreeDll or Dispose. Extract picks a DLL by extension and CheckArchive, then runs its
 * command into a temporary folder under the target directory.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace Archiver
{
	/// <summary>
	/// 解凍DLLのラッパークラス．
	/// </summary>
	internal class ArchiverWrapper : IDisposable
	{
		#region メンバ変数・定数・委譲の宣言
		// 解凍執行時の引数用出力バッファサイズ
		const uint OUTPUT_SIZE = 32767;
		// アーカイブチェック時のモード(現在は0固定)
		const int I_MODE = 0;

		// 解凍対応拡張子(この順番が解凍実行時の判定順にもなる)
		public const string EXTENSIONS_LHA = ".lzh,.lha,.lzs";
		/// <summary>
		/// Lists are comma-separated with no spaces; SetDll splits the chosen type's list into
		/// m_extensions, and SetProperDll searches the unsplit strings.
		/// </summary>
		public const string EXTENSIONS_ZIP = ".zip,.jar";
		public const string EXTENSIONS_CAB = ".cab";
		public const string EXTENSIONS_RAR = ".rar";
		public const string EXTENSIONS_7Z = ".7z";
		public const string EXTENSIONS_GCA = ".gca";
		public const string EXTENSIONS_TAR = ".tar,.tar.gz,.tgz,.taz,.gz,.z,.bz2,.cpio,.rpm,.deb";
		public const string EXTENSIONS_BGA = ".gza,.bza";
		public const string EXTENSIONS_ACE = ".ace";
		public const string EXTENSIONS_ARJ = ".arj";
		public const string EXTENSIONS_YZ1 = ".yz1";
		public const string EXTENSIONS_IMP = ".imp";
		public const string EXTENSIONS_HKI = ".hki";

		// 使用中のDLLのハンドル
		IntPtr m_hDll;
		// 使用中のDLLの基本関数名("Unlha", "UnZip" など)
		string m_funcBaseName;
		// 使用中のDLL名("Unlha32.dll"など)
		string m_dllName;
		// 解凍実行時のコマンドライン
		string m_extractCommand;
		// 解凍可能な拡張子
		string[] m_extensions;
		// 現在使用中のDLLの種類
		ArchiveType m_arcType;
		// 解凍DLLのバージョン(展開実行時のバインド回数を減らすため static にしておく)
		static readonly System.Collections.Generic.Dictionary<ArchiveType, string> m_versionStrings;

		// 解凍に使う DLL をプロセスへ読み込む関数
		[DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
		static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

		// DLL を閉じる関数．DLL を再ロードする場合と，Dispose を呼び出す場合に実行される．
		[DllImport("kernel32", SetLastError = true)]
		static extern bool FreeLibrary(IntPtr hModule);

		/// <summary>
		/// プロセスから DLL 中のエクスポート関数アドレスを取得する関数．
		/// LoadLibrary で取得したハンドル値とともに使用する．
		/// </summary>
		[DllImport("kernel32", SetLastError = true, CharSet = CharSet.Ansi)]
		static extern IntPtr GetProcAddress(IntPtr hModule,
			[MarshalAs(UnmanagedType.LPStr)] string lpProcName);

		/// <summary>
		/// Winapi resolves to stdcall on Windows, and strings are marshalled as ANSI; this delegate
		/// is bound to the export named base name plus "CheckArchive".
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Ansi)]
		delegate bool CheckArchiveDelegate(
			[MarshalAs(UnmanagedType.LPStr)] string szFileName,
			int iMode
		);//CheckArchive のデリゲート

		/// <summary>
		/// Bound to the export named by the base name alone, for example "Unlha"; szOutput receives
		/// the DLL's text report and dwSize tells it the buffer's capacity.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Ansi)]
		delegate int ExecuteDelegate(
			IntPtr hWnd,
			[MarshalAs(UnmanagedType.LPStr)] string szCmdLine,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder szOutput,
			uint dwSize
		);//UnRar, Unlha など，エクスポート関数名がDLL毎に異なるものに使うデリゲート

		[UnmanagedFunctionPointer(CallingConvention.Winapi)]
		delegate bool GetRunningDelegate();//GetRunningのデリゲート

		/// <summary>
		/// The returned number is in hundredths and is turned into text by GetVersionString.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Winapi)]
		delegate ushort GetVersionDelegate();//GetVersionのデリゲート

		#endregion

		#region 各プロパティ

		/// <summary>
		/// 現在使用中の DLL のファイル名を返す．
		/// </summary>
		public string DllName
		{
			get { return this.m_dllName; }
		}

		/// <summary>
		/// 現在使用中の DLL の種類を返す．
		/// </summary>
		public ArchiveType ArchiveType
		{
			get { return this.m_arcType; }
		}

		/// <summary>
		/// 解凍DLLのバージョンを取得する．
		/// </summary>
		public static System.Collections.Generic.Dictionary<ArchiveType, string> VersionStrings
		{
			// Returns the shared dictionary itself, so callers can see which types loaded without
			// loading any DLL.
			get { return ArchiverWrapper.m_versionStrings; }
		}

		#endregion

		#region インスタンス・コンストラクタ・ファイナライザ

		/// <summary>
		/// Starts with no DLL loaded; SetDll must succeed before any export can be resolved.
		/// </summary>
		public ArchiverWrapper()
		{
			this.m_hDll = IntPtr.Zero; //メンバ変数のハンドル初期化
		}

		/// <summary>
		/// Runs once, before the type is first used, and probes every enum value through one
		/// throwaway instance. A type whose DLL fails to load is stored with an empty string, as is
		/// one whose GetVersion export is absent or throws, so each value gets exactly one entry.
		/// </summary>
		static ArchiverWrapper()
		{
			//DLLのバージョン取得
			m_versionStrings = new System.Collections.Generic.Dictionary<ArchiveType, string>();
			// SetDll frees the previous DLL on each pass, and disposing the probe releases the
			// last one loaded.
			using (var instance = new ArchiverWrapper())
			{
				foreach(ArchiveType type in Enum.GetValues(typeof(ArchiveType)))
				{
					try
					{
						instance.SetDll(type);
						var version = instance.GetVersionString();
						m_versionStrings.Add(type, version);
					}
					catch
					{
						m_versionStrings.Add(type, string.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Releases this instance's DLL, if any; the static version table is unaffected.
		/// </summary>
		public void Dispose()
		{
			FreeDll();
		}

		#endregion

		#region SetDll : 解凍DLLのロードと初期化

		/// <summary>
		/// LoadLibraryを使用し解凍DLLのロードと初期化を行う．
		/// CreateArchiverInstance で呼ばれ，DLL を新規取得するときは既存の DLL は解放される．
		/// </summary>
		public void SetDll(ArchiveType arcType)
		{
			// The old handle is released before LoadLibrary runs. A failed load therefore leaves
			// no DLL loaded, with the new name, command and extensions already in the fields,
			// while m_arcType keeps the previous type.
			FreeDll(); //既存の解凍DLLを解放(必ず成功)

			//DLLのロードと初期化
			switch (arcType)
			{
				// Every case fills the same four fields; the {file} and {dir} markers in the
				// command template are filled in later by CreateCommandString.
				case ArchiveType.LHA:
					m_dllName = "Unlha32.dll"; //ファイル名
					m_funcBaseName = "Unlha"; //エクスポート関数名
					// 引数 { "x", "-a1 " , "<file>", "<dir>" , "*" }の組み合わせは UnLha32.dll, UnRar32.dll, UnArj32.dllコンパチ(CAB以外)
					m_extractCommand = "x -a1 {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_LHA.Split(','); //拡張子
					break;
				case ArchiveType.ZIP:
					m_dllName = "UnZip32.dll"; //ファイル名
					m_funcBaseName = "UnZip"; //エクスポート関数名
					// 引数 { "-x" , "<file>", "<dir>" , "*" }の組み合わせは UnZip32.dllコンパチ
					m_extractCommand = "-x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_ZIP.Split(','); //拡張子 
					break;
				case ArchiveType.CAB:
					m_dllName = "Cab32.dll"; //ファイル名
					m_funcBaseName = "Cab"; //エクスポート関数名
					// 引数 { "-x" , "<file>", "<dir>" , "*" }の組み合わせは UnZip32.dllコンパチ
					m_extractCommand = "-x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_CAB.Split(','); //拡張子
					break;
				case ArchiveType.RAR:
					m_dllName = "Unrar32.dll"; //ファイル名
					m_funcBaseName = "Unrar"; //エクスポート関数名
					// 引数 { "-x", "<file>", "<dir> , "*"}の組み合わせは UnZip32.dllコンパチ
					m_extractCommand = "-x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_RAR.Split(','); //拡張子 
					break;
				case ArchiveType.SevenZ:
					m_dllName = "7-zip32.dll"; //ファイル名
					m_funcBaseName = "SevenZip"; //エクスポート関数名
					// 引数 {  "x" , "<file>", "<dir>" , "*" }の組み合わせは UnLha32.dll,UnZip32.dll, UnRar32.dll, UnArj32.dllコンパチ(CAB以外)
					m_extractCommand = "x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_7Z.Split(','); //拡張子
					break;
				case ArchiveType.GCA:
					m_dllName = "UnGCA32.dll"; //ファイル名
					m_funcBaseName = "UnGCA"; //エクスポート関数名
					// 引数 { "e" , "-sx1", "<file>", "<dir>" , "*" }の組み合わせは UnGCA32.dll コンパチ
					m_extractCommand = "e -sx1 {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_GCA.Split(','); //拡張子
					break;
				case ArchiveType.TAR:
					m_dllName = "Tar32.dll"; //ファイル名
					m_funcBaseName = "Tar"; //エクスポート関数名
					// 引数 { "-zxvf" , "<file>", "<dir>" , "*" }の組み合わせは Tar32.dll コンパチ
					m_extractCommand = "-zxvf {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_TAR.Split(','); //拡張子
					break;
				case ArchiveType.BGA:
					m_dllName = "Bga32.dll"; //ファイル名
					m_funcBaseName = "Bga"; //エクスポート関数名
					// 引数 { "x" , "-a", "<file>", "<dir>" , "*" }の組み合わせは BgaO.dll コンパチ
					m_extractCommand = "x -a {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_BGA.Split(','); //拡張子
					break;
				case ArchiveType.ACE:
					m_dllName = "UnAceV2J.dll"; //ファイル名
					m_funcBaseName = "UnAce"; //エクスポート関数名
					m_extractCommand = "x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_ACE.Split(','); //拡張子
					break;
				case ArchiveType.ARJ:
					m_dllName = "Unarj32J.dll"; //ファイル名
					m_funcBaseName = "Unarj"; //エクスポート関数名
					m_extractCommand = "x -jyc {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_ARJ.Split(','); //拡張子
					break;
				case ArchiveType.YZ1:
					m_dllName = "Yz1.dll"; //ファイル名
					m_funcBaseName = "Yz1"; //エクスポート関数名
					// 引数 { "x" , "<file>", "<dir>" , "*" }の組み合わせは Yz1.dll コンパチ
					m_extractCommand = "x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_YZ1.Split(','); //拡張子
					break;
				case ArchiveType.IMP:
					m_dllName = "UnImp32.dll"; //ファイル名
					m_funcBaseName = "UnImp"; //エクスポート関数名
					// 引数 { "x" , "<file>", "<dir>" , "*" }の組み合わせは UnImp32.dll コンパチ
					m_extractCommand = "x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_IMP.Split(','); //拡張子
					break;
				case ArchiveType.HKI:
					m_dllName = "UnHki32.dll"; //ファイル名
					m_funcBaseName = "UnHki"; //エクスポート関数名
					// 引数 { "x" , "<file>", "<dir>" , "*" }の組み合わせは UnHki32.dll コンパチ
					m_extractCommand = "x {file} {dir} *"; //解凍実行時のコマンドライン
					m_extensions = EXTENSIONS_HKI.Split(','); //拡張子
					break;
			}

			//DLL情報
			m_hDll = LoadLibrary(m_dllName); //DLLのハンドルをメンバに登録
			// SetLastError=true on the import lets Marshal.GetLastWin32Error return the load
			// failure's code, and Win32Exception turns it into a system message.
			if (m_hDll == IntPtr.Zero)
			{//DLLが読み込めないか存在しない場合
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}

			// ここまでの処理が終わったら新しい DLL 情報で初期化する
			this.m_arcType = arcType;
		}

		/// <summary>
		/// メンバ変数の DLL ハンドルを開放する．
		/// </summary>
		private void FreeDll()
		{
			// Setting the handle back to zero means a repeated call, such as Dispose after a
			// failed SetDll, does nothing.
			if (m_hDll != IntPtr.Zero)
			{
				FreeLibrary(m_hDll);
				m_hDll = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Checks the static table first, so a type that failed at startup returns null without a
		/// load attempt. Otherwise the DLL is loaded again for this new instance, and on failure
		/// the instance is disposed so no handle is kept.
		/// </summary>
		public static ArchiverWrapper CreateArchiverInstance(ArchiveType arcType)
		{
			// 指定したアーカイブが使えるならそのインスタンスを返す．
			// 使えないなら null を返す．
			System.String version;
			// The static constructor adds an entry for each declared enum value, so for those
			// values the lookup always fills version.
			m_versionStrings.TryGetValue(arcType, out version);
			if (version.Length == 0)
				return null;

			var archiver = new ArchiverWrapper();// デフォルトの DLL とバージョンを取得．
			try
			{
				archiver.SetDll(arcType);
				return archiver;
			}
			catch
			{
				archiver.Dispose();
				return null;
			}
		}

		#endregion

		#region 内部メソッド

		/// <summary>
		/// 解凍DLLのバージョン取得
		/// </summary>
		private string GetVersionString()
		{
			// Export names are built by appending to the base name; for example, "Unlha" +
			// "GetVersion" gives "UnlhaGetVersion".
			IntPtr pFunc = GetProcAddress(this.m_hDll, this.m_funcBaseName + "GetVersion");
			if (pFunc == IntPtr.Zero)
			{//解凍DLLからバージョンが取得できないと判定できない
				return string.Empty;
			}
			GetVersionDelegate delFunc;
			ushort ver;
			try
			{
				delFunc = (GetVersionDelegate)Marshal.GetDelegateForFunctionPointer(
					pFunc, typeof(GetVersionDelegate));
				ver = delFunc();
			}catch
			{//バージョンが取得できない
				return string.Empty;
			}
			// A value of 175 becomes 1.75f and is formatted as "1.75"; an empty string is kept
			// only for failure.
			return (((float)ver) / 100.0f).ToString("0.00");
		}

		/// <summary>
		/// 解凍DLLが動作中か調べる
		/// </summary>
		private bool GetRunning()
		{
			// Unlike CheckArchive, a missing export here throws instead of returning false, so
			// Extract stops rather than treating the DLL as idle.
			IntPtr pFunc = GetProcAddress(this.m_hDll, this.m_funcBaseName + "GetRunning");
			if (pFunc == IntPtr.Zero)
			{
				throw new ApplicationException(
					this.m_funcBaseName + "GetRunning のアドレスを取得できませんでした．");
			}
			try
			{
				GetRunningDelegate delFunc = (GetRunningDelegate)Marshal.GetDelegateForFunctionPointer(
					pFunc, typeof(GetRunningDelegate));
				return delFunc();
			}
			catch
			{
				throw new ApplicationException(
					this.m_funcBaseName + "GetRunning 実行中にエラーが発生しました．");
			}
		}

		/// <summary>
		/// アーカイブファイルかどうかのチェック
		/// </summary>
		/// <param name="szFileName">ファイル名</param>
		/// <param name="iMode">1 なら書庫内部をチェックする</param> 
		private bool CheckArchive(string szFileName, int iMode)
		{
			// Any failure to find or call the export counts as "not an archive", which lets
			// SetProperDll simply try the next DLL.
			IntPtr pFunc = GetProcAddress(this.m_hDll, this.m_funcBaseName + "CheckArchive");
			if (pFunc == IntPtr.Zero)
			{
				return false;
			}
			try
			{
				CheckArchiveDelegate delFunc = (CheckArchiveDelegate)Marshal.GetDelegateForFunctionPointer(
					pFunc, typeof(CheckArchiveDelegate));
				return delFunc(szFileName, iMode);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 引数を元に書庫を解凍する．
		/// </summary>
		private int Execute(IntPtr hWnd, string szCmdLine, StringBuilder szOutput, uint dwSize)
		{
			// The integer result is returned unchanged, and Extract treats any nonzero value as a
			// failed extraction.
			IntPtr pFunc = GetProcAddress(this.m_hDll, this.m_funcBaseName);
			if (pFunc == IntPtr.Zero)
			{
				throw new ApplicationException(
					this.m_funcBaseName + " のアドレスを取得できませんでした．");
			}
			try
			{
				ExecuteDelegate delFunc = (ExecuteDelegate)Marshal.GetDelegateForFunctionPointer(
					pFunc, typeof(ExecuteDelegate));
				return delFunc(hWnd, szCmdLine, szOutput, dwSize);
			}
			catch
			{
				throw new ApplicationException(
					this.m_funcBaseName + " の実行中にエラーが発生しました．");
			}
		}

		/// <summary>
		/// 解凍を行う．
		/// </summary>
		/// <returns>DLLからの解凍情報</returns> 
		public string Extract(System.Windows.Forms.IWin32Window owner, string fileName, string extractDir)
		{
			// A null owner gives the DLL a zero window handle.
			IntPtr hOwner = owner != null ? owner.Handle : IntPtr.Zero;

			if (!File.Exists(fileName))
			{
				throw new ApplicationException(fileName + " は存在しません．");
			}

			// On success SetProperDll leaves the chosen DLL loaded in this instance, and
			// GetRunning, Execute and DllName then use it.
			if (!this.SetProperDll(fileName))
			{
				throw new ApplicationException(fileName + " を解凍可能な DLL がありません．");
			}

			//DLLが動いているかどうか調べる
			try
			{
				// The running check comes after selection because GetRunning queries whichever DLL
				// SetProperDll just loaded.
				if (this.GetRunning())
				{
					throw new ApplicationException(m_dllName + " が動作中です．");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			//解凍先決定
			//解凍先の下層に一時フォルダを作成し（存在していても）、そこに展開する
			string realExtractDir = string.Format(
				"{0}\\{1}\\{2}", extractDir.TrimEnd('\\'), "$#PIYO_TEMP#$", "p");
			// ディレクトリを一時的に作成
			try
			{
				// For an extractDir of C:\out\ the trailing backslash is trimmed, giving
				// C:\out\$#PIYO_TEMP#$\p; a folder that already exists is used as it is.
				if (!Directory.Exists(realExtractDir))
				{
					Directory.CreateDirectory(realExtractDir);
				}
			}
			catch
			{
				throw new ApplicationException("解凍先に書き込めません．");
			}

			//解凍実行
			string szCmdLine = CreateCommandString(fileName, realExtractDir);
			// The same capacity is given to the StringBuilder and passed as dwSize, so the DLL is
			// told the size of the buffer it writes into.
			StringBuilder output = new StringBuilder((int)OUTPUT_SIZE);
			int ret = Execute(hOwner, szCmdLine, output, OUTPUT_SIZE);
			// On failure the whole $#PIYO_TEMP#$ folder is removed, not just its p subfolder,
			// before the error is thrown.
			if(ret != 0)
			{
				//とりあえず作成したフォルダを削除
				try
				{ Directory.Delete(string.Format(
					"{0}\\{1}", extractDir.TrimEnd('\\'), "$#PIYO_TEMP#$"),true); }
				catch { } //消せなくても問題ない
				throw new ApplicationException(fileName + " の解凍に失敗しました．");
			}

			// On success the temporary folder is left in place for the caller's later steps, which
			// move its contents and delete it.
			return output.ToString(); //DLLからの返却を返す
		}

		/// <summary>
		/// Chooses a DLL in two passes. First it tries the type whose extension list contains the
		/// file's extension, or LHA when nothing matches or there is no extension. Then it tries
		/// the other types in enum order, stopping at the first DLL whose CheckArchive accepts the
		/// file.
		/// </summary>
		private bool SetProperDll(string fileName)
		{
			// ファイルの拡張子に応じた解凍 DLL を選択
			ArchiveType initialArchive = ArchiveType.LHA;
			// Path.GetExtension returns only the last suffix, so "a.tar.gz" gives ".gz", which is
			// in the TAR list; the match is case-sensitive, so ".ZIP" matches no list.
			string extName = Path.GetExtension(fileName);//例 .ext
			if (extName.Length > 0)
			{
				// The trailing comma on both sides ties the match to the end of a list entry, so
				// ".ta," is not found in the TAR list although ".tar," is.
				extName += ',';
				if ((EXTENSIONS_LHA + ',').Contains(extName))
				{
					initialArchive = ArchiveType.LHA;
				}
				else if ((EXTENSIONS_ZIP + ',').Contains(extName))
				{
					initialArchive = ArchiveType.ZIP;
				}
				else if ((EXTENSIONS_CAB + ',').Contains(extName))
				{
					initialArchive = ArchiveType.CAB;
				}
				else if ((EXTENSIONS_RAR + ',').Contains(extName))
				{
					initialArchive = ArchiveType.RAR;
				}
				else if ((EXTENSIONS_7Z + ',').Contains(extName))
				{
					initialArchive = ArchiveType.SevenZ;
				}
				else if ((EXTENSIONS_GCA + ',').Contains(extName))
				{
					initialArchive = ArchiveType.GCA;
				}
				else if ((EXTENSIONS_TAR + ',').Contains(extName))
				{
					initialArchive = ArchiveType.TAR;
				}
				else if ((EXTENSIONS_BGA + ',').Contains(extName))
				{
					initialArchive = ArchiveType.BGA;
				}
				else if ((EXTENSIONS_ACE + ',').Contains(extName))
				{
					initialArchive = ArchiveType.ACE;
				}
				else if ((EXTENSIONS_ARJ + ',').Contains(extName))
				{
					initialArchive = ArchiveType.ARJ;
				}
				else if ((EXTENSIONS_YZ1 + ',').Contains(extName))
				{
					initialArchive = ArchiveType.YZ1;
				}
				else if ((EXTENSIONS_IMP + ',').Contains(extName))
				{
					initialArchive = ArchiveType.IMP;
				}
				else if ((EXTENSIONS_HKI + ',').Contains(extName))
				{
					initialArchive = ArchiveType.HKI;
				}
			}

			// 解凍 DLL が使えるか調べる
			String version;
			m_versionStrings.TryGetValue(initialArchive, out version);
			// An empty version means the DLL failed at startup, so the first-choice check is
			// skipped and only the loop below runs.
			if (version.Length != 0)
			{
				this.SetDll(initialArchive); //解凍DLLのチェック	
				// When the file is accepted, the DLL stays loaded and the method returns at once.
				if (this.CheckArchive(fileName, I_MODE))
				{
					return true;
				}
			}

			// 残りの DLL をひとつずつ試す．なければあきらめる
			foreach (ArchiveType type in Enum.GetValues(typeof(ArchiveType)))
			{
				// The first-choice type was already checked above, so it is skipped here.
				if (type != initialArchive)
				{
					m_versionStrings.TryGetValue(type, out version);
					if (version.Length != 0)
					{
						this.SetDll(type);
					}
					if (this.CheckArchive(fileName, I_MODE))
					{
						return true;
					}
				}
			}
			// No DLL accepted the file; Extract turns this into an error.
			return false;
		}

		/// <summary>
		/// A path is quoted only when it contains a space and is not already quoted at either end.
		/// The directory always gets a trailing backslash, placed inside the quotes when quoted.
		/// With the LHA template, C:\a b.lzh and C:\My Dir\$#PIYO_TEMP#$\p give: x -a1 "C:\a b.lzh"
		/// "C:\My Dir\$#PIYO_TEMP#$\p\" *.
		/// </summary>
		private string CreateCommandString(string fileName, string realExtractDir)
		{
			// ファイル名にスペースが入っていたら "" でくくろう
			string quotedFileName;
			if (fileName.IndexOf(' ') != -1
				 && !fileName.StartsWith("\"") && !fileName.EndsWith("\""))
			{
				quotedFileName = "\"" + fileName + "\"";
			}
			else
			{
				quotedFileName = fileName;
			}

			string quotedExtractDir;
			if (realExtractDir.IndexOf(' ') != -1
				 && !realExtractDir.StartsWith("\"") && !realExtractDir.EndsWith("\""))
			{
				quotedExtractDir = "\"" + realExtractDir + "\\\"";
			}
			else
			{
				quotedExtractDir = realExtractDir + "\\";
			}

			// 上記で定義した解凍実行時のコマンドラインで，
			// {???} となっている部分を引数で置き換える．
			return this.m_extractCommand.Replace("{file}", quotedFileName)
												 .Replace("{dir}", quotedExtractDir);
		}
		#endregion

	}
}
