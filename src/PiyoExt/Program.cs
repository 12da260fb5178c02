using System;
using System.Windows.Forms;

namespace PiyoExt
{
    static class Program
    {
        static System.Threading.Mutex mutex;

        internal static string archiversConfigFile = "";

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

			// 設定ファイルを読めなければ，どの道動かないので必ず読みに行く
			Setting.ExtractInfo.LoadSettings();

	        // With no arguments, the GUI starts. Any other process with the same name blocks it,
	        // including a running command-line extraction.
	        if (args.Length == 0)
	        {
		        // フォームを起動する
		        System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
		        System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName(
			        current.ProcessName);
		        if (ps.Length > 1)
		        {
			        MessageBox.Show(current.ProcessName + "はすでに起動しています。");
			        return;
		        }
		        Application.Run(new FormMain());
	        }
	        else
	        {
		        // 渡されたファイルを解凍する．
		        // もう一つ解凍プロセスが動いていたらファイルシステムがあぼーんしかねない。
		        // なので，他のプロセスが終わるまで待つ
		        mutex = new System.Threading.Mutex(
					false, System.Diagnostics.Process.GetCurrentProcess().ProcessName);
		        // The named mutex serializes command-line runs across processes, so each waits
		        // until the previous one has handled all its files. A failure on one file does not
		        // end the run, so the mutex is always released, and Close runs in every case.
		        try
		        {
			        mutex.WaitOne();
			        foreach (var arg in args)
			        {
				        // Files are handled in argument order. A failure shows a message box,
				        // and processing moves on to the next file.
				        try { ExtractAll(null, arg, Setting.ExtractInfo.GetExtractDir(arg)); }
				        catch (Exception ex) { MessageBox.Show(ex.Message, "エラー"); }
			        }
			        mutex.ReleaseMutex();
		        }
		        catch { return; }
		        finally { mutex.Close();}
	        }
        }

        /// <summary>
        /// 解凍処理を行う．
        /// ファイルの解凍から，指定の移動先への移動，場合によってはそのディレクトリを開くだけ．
        /// </summary>
        public static string ExtractAll(System.Windows.Forms.IWin32Window owner, string filePath, string extractDir)
        {
	        // Returns the error text when extraction or a later step fails, or the
	        // OperationAfterExtraction result on success.
	        string dllResult = "";

	        //解凍処理
	        using (var archiver = new Archiver.ArchiverWrapper())
	        {
		        try
		        {
			        //当該ファイルを解凍し、dllResultに解凍処理の結果（ステータス）が入る
			        dllResult = archiver.Extract(owner, filePath, extractDir);
		        }
		        catch (Exception ex)
		        {
			        dllResult = ex.Message;

			        //処理失敗
			        MessageBox.Show(ex.Message, "エラー");
			        return dllResult;
		        }

		        // The DLL's output is prefixed with the name of the DLL that did the extraction.
		        dllResult = string.Format(
				        "{0} を用いて解凍．\r\n\r\n{1}", archiver.DllName, dllResult);
	        }

	        //解凍後の動作処理
	        {
		        //結果生成
		        OperationAfterExtraction oae = new OperationAfterExtraction(
					dllResult, filePath, extractDir, owner);
		        // The steps run in order: move, open, delete. An exception skips the remaining
		        // steps, and the catch below removes the temp folder.
		        try
		        {
			        //解凍物の移動
			        oae.MoveExtractedItems();

			        //解凍物のオープン
			        oae.OpenAfterExtract();

			        // 不要ゴミ削除
			        oae.DeletePiyoTemp();

			        // 実施した処理を示す文字列を返す
			        return oae.Result;
		        }
		        catch (Exception ex)
		        {
			        //処理失敗．一時フォルダは，残すと次にここへ解凍したものに混ざるので消す
			        MessageBox.Show(ex.Message, "エラー");
			        try { oae.DeletePiyoTemp(); }
			        catch { } //消せなくても問題ない
			        return ex.Message;
		        }
	        }
        }
    }
}
