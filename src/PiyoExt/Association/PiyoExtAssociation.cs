/*
 * A WinForms user control that shows and toggles a per-user file association for one archive type,
 * writing it under HKCU Software\Classes. Setting ArcType fills the version label, the
 * description, the extension list and the icon index, so it must happen before the control loads
 * or its icon button is clicked. On Load the control reads the current association for the first
 * extension; if it points at this executable, the checkbox is checked and the shell icon is shown.
 * Checking writes the extension, ProgID, command and DefaultIcon keys, and unchecking deletes
 * them. The icon button works only while checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;
using System.IO;
using PiyoExt.Win32;
using PiyoExt.Setting;


namespace PiyoExt.Association
{
    public class PiyoExtAssociation : UserControl
    {
        #region コントロール
        /// <summary>
        /// Designer container; it is disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Button c_buttonIcon;
        protected System.Windows.Forms.Label c_labelDLLVersion;
        protected System.Windows.Forms.CheckBox c_checkAssociate;
        #endregion
        #region 変数
        /// <summary>
        /// Backing field for ArcType; the setter also fills the description, extension and icon
        /// fields below.
        /// </summary>
        private Archiver.ArchiveType m_arcType;   //アーカイブの種別
        protected string m_archiveDescription;    //アーカイブの説明
        /// <summary>
        /// Until ArcType is set this holds one empty extension; element 0 is the key every
        /// association lookup uses.
        /// </summary>
        protected string[] m_extensions = { "" }; //拡張子
        /// <summary>
        /// Buffer handed to the icon picker, which rewrites it in place. It is null until ArcType
        /// is set.
        /// </summary>
        protected StringBuilder m_iconFilePath;   //アイコンファイルへのフルパス
        /// <summary>
        /// Starts as the enum value for the type and is overwritten by the icon picker's choice.
        /// </summary>
        protected int m_iconIndex;                //アイコンのインデックス
        /// <summary>
        /// Kept apart from m_iconIndex so checking the box always extracts this type's built-in
        /// icon from the executable.
        /// </summary>
        private IconIndex m_enumIcon;             //アイコンインデックスの列挙型
        /// <summary>
        /// Cached association: null means not read yet; otherwise the "none" marker, an executable
        /// file name with its arguments, or the tool's display name when it points here.
        /// </summary>
        protected string currentAssociation;      //現在の関連付け
        #endregion
        #region プロパティ
        //アーカイブの種別
        public Archiver.ArchiveType ArcType
        {
            set
            {
                // The version label and the extension data are both looked up by this same value.
                m_arcType = value;
                //ver.を表示
                string ver;
                Archiver.ArchiverWrapper.VersionStrings.TryGetValue(value, out ver);
                // An empty version string shows a placeholder and disables the whole control, so
                // no association can be toggled for this type.
                if (ver.Length == 0)
                {
                    this.c_labelDLLVersion.Text = "---";
                    this.Enabled = false;
                }
                else
                {
                    this.c_labelDLLVersion.Text = ver;
                }
                //説明と拡張子をセット
                GetDescriptionAndExtensions(value);
                // The toggle button's caption is the short format name, for example "ZIP".
                this.c_checkAssociate.Text = m_archiveDescription;
                // This resets the icon source to the tool's own executable every time the type is
                // set, so an icon picked earlier is dropped. The icon dialog is told that it may
                // write up to this capacity.
                m_iconFilePath = new StringBuilder(Application.ExecutablePath, 2048); //初期値に本体を設定
            }
            get { return m_arcType; }
        }
        //拡張しの説明
        public string ArchiveDescription
        {
            get { return m_archiveDescription; }
        }
        public string[] Extensions
        {
            get { return m_extensions; }
        }
        /// <summary>
        /// Reads the association lazily when the cache is null, as it is after unchecking.
        /// </summary>
        public string CurrentAssociation
        {
            get
            {
                if (currentAssociation == null)
                {
                    currentAssociation = FindAssociatedExecutableFile("open");
                    // The stored command has its quotes stripped before the file name is taken, so
                    // "\"dir\\app.exe\" \"%1\"" becomes "app.exe %1"; a match is replaced by the
                    // display name that the other handlers compare against.
                    if (currentAssociation == System.IO.Path.GetFileName(Application.ExecutablePath) + " %1")
                        currentAssociation = "タマピヨ解凍";
                }
                return currentAssociation;
            }
        }
        #endregion
        #region コンストラクタ
        public PiyoExtAssociation()
        {
            InitializeComponent();
            // The designer creates the icon button disabled; enabling it here leaves
            // buttonIcon_Click to reject clicks while the box is unchecked.
            this.c_buttonIcon.Enabled = true;
        }
        #endregion
        #region デザイナ
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 38 by 80 control holding the toggle, the version label and the icon
        /// button, with the Click, MouseEnter, CheckedChanged and Load handlers wired.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_buttonIcon = new System.Windows.Forms.Button();
            this.c_labelDLLVersion = new System.Windows.Forms.Label();
            this.c_checkAssociate = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // c_buttonIcon
            // 
            this.c_buttonIcon.Enabled = false;
            this.c_buttonIcon.Location = new System.Drawing.Point(0, 41);
            this.c_buttonIcon.Name = "c_buttonIcon";
            this.c_buttonIcon.Size = new System.Drawing.Size(38, 38);
            this.c_buttonIcon.TabIndex = 3;
            this.c_buttonIcon.Text = "icon";
            this.c_buttonIcon.UseVisualStyleBackColor = true;
            this.c_buttonIcon.Click += new System.EventHandler(this.buttonIcon_Click);
            this.c_buttonIcon.MouseEnter += new System.EventHandler(this.buttonIcon_MouseEnter);
            // 
            // c_labelDLLVersion
            // 
            this.c_labelDLLVersion.AutoSize = true;
            this.c_labelDLLVersion.Location = new System.Drawing.Point(8, 26);
            this.c_labelDLLVersion.Name = "c_labelDLLVersion";
            this.c_labelDLLVersion.Size = new System.Drawing.Size(21, 12);
            this.c_labelDLLVersion.TabIndex = 2;
            this.c_labelDLLVersion.Text = "ver";
            this.c_labelDLLVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // c_checkAssociate
            // 
            this.c_checkAssociate.Appearance = System.Windows.Forms.Appearance.Button;
            this.c_checkAssociate.Location = new System.Drawing.Point(0, 0);
            this.c_checkAssociate.Name = "c_checkAssociate";
            this.c_checkAssociate.Size = new System.Drawing.Size(38, 23);
            this.c_checkAssociate.TabIndex = 0;
            this.c_checkAssociate.Text = "type";
            this.c_checkAssociate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.c_checkAssociate.UseVisualStyleBackColor = true;
            this.c_checkAssociate.MouseEnter += new System.EventHandler(this.checkAssociate_MouseEnter);
            this.c_checkAssociate.CheckedChanged += new System.EventHandler(this.checkAssociate_CheckedChanged);
            // 
            // PiyoExtAssociation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c_checkAssociate);
            this.Controls.Add(this.c_labelDLLVersion);
            this.Controls.Add(this.c_buttonIcon);
            this.Name = "PiyoExtAssociation";
            this.Size = new System.Drawing.Size(38, 80);
            this.Load += new System.EventHandler(this.PiyoExtAssociation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #region イベントハンドラ
        //フォームが開かれた時の処理
        protected void PiyoExtAssociation_Load(object sender, EventArgs e)
        {
            // Read fresh here instead of through the lazy property, so a value cached earlier is
            // refreshed.
            currentAssociation = FindAssociatedExecutableFile("open");
            if (currentAssociation == System.IO.Path.GetFileName(Application.ExecutablePath) + " %1")
            {
                // This must come before the Checked assignment: that assignment fires
                // CheckedChanged, which finds the display name and writes nothing.
                currentAssociation = "タマピヨ解凍";
                this.c_checkAssociate.Checked = true;
            }
            //アイコンをボタンに表示
            ShowIconsOnButton();
        }
        //アーカイブの説明と拡張子，アイコンのインデックスを設定する
        private void GetDescriptionAndExtensions(Archiver.ArchiveType arcType)
        {
            // Each case sets the description, the extension list and the icon index together. TAR
            // gets ten extensions with ".tar" first, so lookups use ".tar". A type with no case
            // keeps the earlier values.
            switch (arcType)
            {
                case Archiver.ArchiveType.LHA:
                    m_archiveDescription = "LHA";
                    m_extensions = ".lzh,.lha,.lzs".Split(',');
                    m_enumIcon = IconIndex.Lha;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.ZIP:
                    m_archiveDescription = "ZIP";
                    m_extensions = ".zip,.jar".Split(',');
                    m_enumIcon = IconIndex.Zip;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.CAB:
                    m_archiveDescription = "CAB";
                    m_extensions = ".cab".Split(',');
                    m_enumIcon = IconIndex.Cab;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.RAR:
                    m_archiveDescription = "RAR";
                    m_extensions = ".rar".Split(',');
                    m_enumIcon = IconIndex.Rar;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.SevenZ:
                    m_archiveDescription = "7z";
                    m_extensions = ".7z".Split(',');
                    m_enumIcon = IconIndex.SevenZ;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.GCA:
                    m_archiveDescription = "GCA";
                    m_extensions = ".gca".Split(',');
                    m_enumIcon = IconIndex.Gca;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.TAR:
                    m_archiveDescription = "TAR";
                    m_extensions = ".tar,.tar.gz,.tgz,.taz,.gz,.z,.bz2,.cpio,.rpm,.deb".Split(',');
                    m_enumIcon = IconIndex.Tar;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.BGA:
                    m_archiveDescription = "BGA";
                    m_extensions = ".gza,.bza".Split(',');
                    m_enumIcon = IconIndex.Bga;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.ACE:
                    m_archiveDescription = "ACE";
                    m_extensions = ".ace".Split(',');
                    m_enumIcon = IconIndex.Ace;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.ARJ:
                    m_archiveDescription = "ARJ";
                    m_extensions = ".arj".Split(',');
                    m_enumIcon = IconIndex.Arj;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.YZ1:
                    m_archiveDescription = "YZ1";
                    m_extensions = ".yz1".Split(',');
                    m_enumIcon = IconIndex.Yz1;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.IMP:
                    m_archiveDescription = "IMP";
                    m_extensions = ".imp".Split(',');
                    m_enumIcon = IconIndex.Imp;
                    m_iconIndex = (int)m_enumIcon;
                    break;
                case Archiver.ArchiveType.HKI:
                    m_archiveDescription = "HKI";
                    m_extensions = ".hki".Split(',');
                    m_enumIcon = IconIndex.Hki;
                    m_iconIndex = (int)m_enumIcon;
                    break;
            }
        }
        //「アイコン」ボタンのクリック
        //アイコンを変更する
        protected void buttonIcon_Click(object sender, EventArgs e)
        {
            // The picker and the DefaultIcon write run only for an association made by this tool.
            if (c_checkAssociate.Checked)
            {
                //アイコン変更用のダイアログを開いて，
                //アイコンファイルへのフルパスとアイコンのインデックスを取得する
                if (PiyoExt.Win32.IconOperation.PickIconDlg(this.Handle, m_iconFilePath, m_iconFilePath.Capacity,
                    ref m_iconIndex) == 1)
                {
                    try
                    {
                        /////////アイコンを取得してボタンに表示する//////////////////////////////
                        IntPtr[] largeIcon = { IntPtr.Zero };
                        IntPtr[] smallIcon = { IntPtr.Zero };
                        // Requests one icon at the picked index, with a large and a small handle.
                        PiyoExt.Win32.IconOperation.ExtractIconEx(m_iconFilePath.ToString(), m_iconIndex, largeIcon, smallIcon, 1);
                        // アイコンのクローンを生成
                        Icon icon = (Icon)Icon.FromHandle(largeIcon[0]).Clone();
                        // ビットマップイメージ化
                        SetButtonImage(icon.ToBitmap());
                        icon.Dispose();
                        //アイコンハンドルの掃除
                        if(largeIcon[0] != IntPtr.Zero)
                            PiyoExt.Win32.IconOperation.DestroyIcon(largeIcon[0]);
                        if(smallIcon[0]!=IntPtr.Zero)
                            PiyoExt.Win32.IconOperation.DestroyIcon(smallIcon[0]);

                        //レジストリにアイコンの情報を書き込む．
                        SaveIconSettingToRegistry();

                    }
                    //アイコンの取得に失敗したらアイコンはなかったことにしてしまう．
                    catch
                    {
                        // Any exception in the extraction or conversion ends here, and the button
                        // is left with no image and no text.
                        MessageBox.Show("アイコンの取得失敗", "エラー");
                        SetButtonImage(null);
                        this.c_buttonIcon.Text = "";
                    }
                }
            }
            //関連付けされていなかったら，注意を表示する
            else
                MessageBox.Show("タマピヨ解凍に関連付けられていません．", "注意");
        }
        //関連付けをするチェックボックスCheck変更時
        protected void checkAssociate_CheckedChanged(object sender, EventArgs e)
        {
            //関連付ける
            if (this.c_checkAssociate.Checked)
            {
                // Skips the registry write when the association already points here, as it does
                // when Load checks the box.
                if (currentAssociation != "タマピヨ解凍")
                {
                    //関連付けをレジストリに書き込む．
                    // A failed write unchecks the box again, which removes what was written.
                    if (!WriteAssociation())
                    {
                        this.c_checkAssociate.Checked = false;
                        return;
                    }
                    // Makes later checks see the association as this tool's own even if the icon
                    // extraction below fails.
                    currentAssociation = "タマピヨ解凍";
                    //アイコン変更&ボタンに変更後のアイコンを表示
                    try
                    {
                        IntPtr[] largeIcon = { IntPtr.Zero };
                        IntPtr[] smallIcon = { IntPtr.Zero };
                        // Uses the type's enum value as the icon index inside the executable, not
                        // the path chosen in the picker.
                        PiyoExt.Win32.IconOperation.ExtractIconEx(Application.ExecutablePath, (int)this.m_enumIcon, largeIcon, smallIcon, 1);
                        // アイコンのクローンを生成
                        Icon icon = (Icon)Icon.FromHandle(largeIcon[0]).Clone();
                        // ビットマップイメージ化
                        SetButtonImage(icon.ToBitmap());
                        icon.Dispose();
                        // Clears the "none" caption that ShowIconsOnButton may have set.
                        c_buttonIcon.Text = "";
                        //アイコンハンドルの掃除
                        if (largeIcon[0] != IntPtr.Zero)
                            PiyoExt.Win32.IconOperation.DestroyIcon(largeIcon[0]);
                        if (smallIcon[0] != IntPtr.Zero)
                            PiyoExt.Win32.IconOperation.DestroyIcon(smallIcon[0]);
                    }
                    catch
                    {
                        MessageBox.Show("タマピヨ解凍のアイコンの取得に失敗しました．\nタマピヨ解凍で用いるアイコンがタマピヨ解凍のフォルダに存在していない可能性があります．", "エラー");
                    }
                }
            }
            //関連付けを解除
            else
            {
                // Clearing the cache makes ShowIconsOnButton re-read the association, which may
                // now come from HKCR.
                DeleteAssociation();
                currentAssociation = null;
                this.ShowIconsOnButton();
            }
        }
        /// <summary>
        /// 指定拡張子の関連付けられたアプリケーション名を取得する
        /// </summary>
        /// <param name="verb"> シェルの動詞（open など） </param>
        /// <returns></returns>
        protected string FindAssociatedExecutableFile(string verb)
        {
            // Holds the ProgID read from the extension key's default value.
            string key = "";
            string command = "";

            try
            {

                // The per-user key wins; HKCR is consulted only when the HKCU extension key is
                // absent.
                using (RegistryKey extensionKey = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + m_extensions[0]))
                {
                    if (extensionKey == null)
                    {
                        using (RegistryKey rootExtensionKey = Registry.ClassesRoot.OpenSubKey(m_extensions[0]))
                        {
                            if (rootExtensionKey == null)
                                return "なし";
                            // The extension's default value names the ProgID, whose
                            // shell\verb\command holds the command line.
                            key = (string)rootExtensionKey.GetValue("");
                            using (RegistryKey rootCommandKey = Registry.ClassesRoot.OpenSubKey(key + "\\shell\\" + verb + "\\command"))
                            {
                                if (rootCommandKey == null)
                                    return "なし";
                                else
                                {
                                    command = (string)rootCommandKey.GetValue("");
                                    command = command.Replace("\"", "");
                                    // Returns the file name with any arguments kept, for example
                                    // "app.exe %1".
                                    return System.IO.Path.GetFileName(command);
                                }
                            }
                        }
                    }
                    key = (string)extensionKey.GetValue("");
                }
                // When the HKCU extension key exists, the command is looked up only under HKCU,
                // and a missing one returns "none".
                using (RegistryKey commandKey = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + key + "\\shell\\" + verb + "\\command"))
                {
                    if (commandKey == null)
                        return "なし";
                    else
                        command = (string)commandKey.GetValue("");
                }
                command = command.Replace("\"", "");
                return System.IO.Path.GetFileName(command);
            }
            catch
            {
                MessageBox.Show("関連付けられたアプリケーションの取得に失敗しました．", "エラー");
                // Errors are reported and turned into the same "none" marker as a missing key.
                return "なし";
            }
        }
        private void checkAssociate_MouseEnter(object sender, EventArgs e)
        {
            // Re-raises the child's MouseEnter as this control's own, so subscribers to the
            // control also see entry into the toggle.
            this.OnMouseEnter(e);
        }
        #endregion
        #region メソッド
        /// <summary>
        /// 関連付けをレジストリに書き込む．
        /// </summary>
        private bool WriteAssociation()
        {
            int idx;
            // Both the path and the argument are quoted so paths with spaces survive, e.g.
            // "\"C:\\app.exe\" \"%1\"".
            string command = "\"" + Application.ExecutablePath + "\" \"%1\"";
            // ProgID such as "<RegistryFileType>.ZIP"; DeleteAssociation, UnInstall and
            // SaveIconSettingToRegistry build the same name.
            string prog = Consts.RegistryFileType + "." + m_archiveDescription;
            string description = m_archiveDescription + " Archive";
            // key of open.command
            string key = "open";
            // メニューに表示させる文字列
            string menu = "タマピヨ解凍で開く(&O)";
            try
            {
                for (idx = 0; idx < m_extensions.Length; idx++)
                {
                    //拡張子から，ProgIDへ
                    using (RegistryKey target = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + m_extensions[idx])) {
                        target.SetValue("", prog);
                    }
                }
                using (RegistryKey target = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + prog))
                {
                    target.SetValue("", description);
                    using (RegistryKey openKey = target.CreateSubKey("shell\\" + key))
                    {
                        openKey.SetValue("", menu);
                        using (RegistryKey commandKey = openKey.CreateSubKey("command"))
                        {
                            commandKey.SetValue("", command);
                        }
                    }
                }


                //アイコンも関連付ける
                using (RegistryKey iconKey = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + prog + "\\DefaultIcon"))
                {
                    // Stored as "path,index", for example "C:\\app.exe,4".
                    iconKey.SetValue("", m_iconFilePath.ToString() + "," + m_iconIndex);
                }
                currentAssociation = "タマピヨ解凍";
                return true;
            }
            catch
            {
                MessageBox.Show("関連付けの設定に失敗しました．", "エラー");
                return false;
            }
        }

        /// <summary>
        /// レジストリから情報を削除する．
        /// </summary>
        protected void DeleteAssociation()
        {
            try
            {
                string prog = Consts.RegistryFileType + "." + m_archiveDescription;
                for (int idx = 0; idx < m_extensions.Length; idx++)
                {
                    // A missing key is skipped, so one absent extension does not stop the loop
                    // or the ProgID deletion.
                    Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\" + m_extensions[idx], false);
                }
                // The false argument makes a missing ProgID tree a no-op instead of an error.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\" + prog, false);
            }
            catch
            {
                MessageBox.Show("関連付けの消去に失敗しました．", "エラー");
            }
        }

        //タマピヨ解凍に関する情報を消去する．
        public void UnInstall()
        {
            string prog = Consts.RegistryFileType + "." + m_archiveDescription;
            bool found = false;
            try
            {
                for (int idx = 0; idx < m_extensions.Length; idx++)
                {
                    using (RegistryKey thisKey = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + m_extensions[idx]))
                    {
                        // A missing extension key is skipped, and the extensions after it are
                        // still checked.
                        if (thisKey == null)
                            continue;
                        // A key with no default value reads as null and does not match.
                        if ((string)thisKey.GetValue("") == prog)
                        {
                            found = true;
                            Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\" + m_extensions[idx]);
                        }
                    }
                }
                // The ProgID is removed only when at least one extension still pointed to it.
                if (found)
                {
                    Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\" + prog);
                }
            }
            catch
            {
                MessageBox.Show("レジストリの情報が消去できませんでした", "エラー");
            }
        }

        //チェックボックスの下にアイコンを表示する
        private void ShowIconsOnButton()
        {
            SHFILEINFO shFileInfo = new SHFILEINFO();
            try
            {
                // The "*" plus extension form, with SHGFI_USEFILEATTRIBUTES, asks the shell for the
                // icon by file type without needing the file to exist.
                IntPtr dllResult = PiyoExt.Win32.IconOperation.SHGetFileInfo("*" + this.m_extensions[0], 0, ref shFileInfo, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shFileInfo),
                    IconOperation.SHGFI_SYSICONINDEX | IconOperation.SHGFI_ICON | IconOperation.SHGFI_USEFILEATTRIBUTES);
                if (dllResult != IntPtr.Zero)
                {

                    // Cloned before DestroyIcon so the button's bitmap does not depend on the
                    // released handle.
                    System.Drawing.Icon icon = (Icon)System.Drawing.Icon.FromHandle(shFileInfo.hIcon).Clone();
                    PiyoExt.Win32.IconOperation.DestroyIcon(shFileInfo.hIcon);
                    SetButtonImage(icon.ToBitmap());
                    icon.Dispose();
                    c_buttonIcon.Text = "";
                }

                // Read through the property, which re-reads the registry when the cache is null.
                if (CurrentAssociation == "なし")
                {
                    SetButtonImage(null);
                    c_buttonIcon.Text = "なし";
                }
            }
            catch
            {
                MessageBox.Show("アイコンの取得に失敗しました", "エラー");
            }

        }

        //ボタンの画像を置き換える．前の画像は解放する
        private void SetButtonImage(Image image)
        {
            // Each caller passes a fresh bitmap, so the old one is disposed here instead of being
            // left to the garbage collector.
            if (c_buttonIcon.Image != null) c_buttonIcon.Image.Dispose();
            c_buttonIcon.Image = image;
        }

        private void buttonIcon_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Rewrites only DefaultIcon for this type's ProgID; the extension and command keys are
        /// left as they are.
        /// </summary>
        private void SaveIconSettingToRegistry()
        {
            try
            {
                // The StringBuilder joins in through its ToString, giving "path,index", for
                // example "C:\\icons.dll,12".
                string iconPath = m_iconFilePath + "," + m_iconIndex;
                string prog = Consts.RegistryFileType + "." + m_archiveDescription;

                using (RegistryKey iconKey = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + prog + "\\DefaultIcon"))
                {
                    iconKey.SetValue("", iconPath);
                }
            }
            catch
            {
                MessageBox.Show("アイコンの設定の保存失敗", "エラー");
            }
        }
        #endregion
    }
}
