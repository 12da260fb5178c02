/*
 * Main window of a drag-and-drop archive extractor. At construction it copies the static
 * Setting.ExtractInfo values into its radio buttons and check boxes, user changes write back to
 * those same values, and OnClosing saves them. Each dropped file goes to Program.ExtractAll with a
 * directory from Setting.ExtractInfo.GetExtractDir, and non-empty results are collected in the
 * result box. The association tab holds one PiyoExtAssociation control per archive type: hovering
 * one shows its details, and the uninstall button calls UnInstall on each.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PiyoExt
{
  // メインウィンドウ
  public class FormMain : Form
  {
    /// <summary>
    /// Owns the tooltip, which is created with this container; Dispose releases it through here.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private RadioButton radioExtractTo_Determine;
    private RadioButton radioExtractTo_Temp;
    private RadioButton radioExtractTo_Desktop;
    private RadioButton radioExtractTo_MyDocument;
    private RadioButton radioExtractTo_Shoko;
    private TabControl tabControl1;
    private TabPage tabGeneral;
    private TabPage tabAssociation;
    private TextBox textExtractTo_Path;
    private RadioButton radioMethod_Proper;
    private RadioButton radioMethod_Folder;
    private RadioButton radioMethod_Direct;
    private CheckBox checkForceOverwrite;
    private CheckBox checkOpenAfterExtract;
    private FolderBrowserDialog folderBrowserDialog1;
    private TextBox textResult;
    private TextBox textAssociation;
    private Label labelAssociationInfo;
    private ListBox listBoxTypes;
    private ToolTip toolTip;
    /// <summary>
    /// Each association control gets its ArchiveType in InitializeComponent and is added to
    /// tabAssociation, which is where buttonUninstall_Click finds them.
    /// </summary>
    PiyoExt.Association.PiyoExtAssociation c_associationCAB;
    PiyoExt.Association.PiyoExtAssociation c_associationZIP;
    PiyoExt.Association.PiyoExtAssociation c_associationLHA;
    PiyoExt.Association.PiyoExtAssociation c_association7z;
    PiyoExt.Association.PiyoExtAssociation c_associationRAR;
    PiyoExt.Association.PiyoExtAssociation c_associationHKI;
    PiyoExt.Association.PiyoExtAssociation c_associationIMP;
    PiyoExt.Association.PiyoExtAssociation c_associationYZ1;
    PiyoExt.Association.PiyoExtAssociation c_associationARJ;
    PiyoExt.Association.PiyoExtAssociation c_associationACE;
    PiyoExt.Association.PiyoExtAssociation c_associationBGA;
    PiyoExt.Association.PiyoExtAssociation c_associationTAR;
    PiyoExt.Association.PiyoExtAssociation c_associationGCA;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    // デザイナで生成されるコードです．
    // ちょっとだけ変更しています．
    #region Window Forms Designer Generated Code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = 
          new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
      System.Windows.Forms.GroupBox groupExtractTo;
      this.textExtractTo_Path = new System.Windows.Forms.TextBox();
      this.radioExtractTo_Determine = new System.Windows.Forms.RadioButton();
      this.radioExtractTo_Temp = new System.Windows.Forms.RadioButton();
      this.radioExtractTo_Desktop = new System.Windows.Forms.RadioButton();
      this.radioExtractTo_MyDocument = new System.Windows.Forms.RadioButton();
      this.radioExtractTo_Shoko = new System.Windows.Forms.RadioButton();
      System.Windows.Forms.Button buttonBrowseFolder;
      System.Windows.Forms.GroupBox groupMethod;
      System.Windows.Forms.GroupBox groupMethodInner;
      this.checkOpenAfterExtract = new System.Windows.Forms.CheckBox();
      this.radioMethod_Proper = new System.Windows.Forms.RadioButton();
      this.radioMethod_Folder = new System.Windows.Forms.RadioButton();
      this.radioMethod_Direct = new System.Windows.Forms.RadioButton();
      this.checkForceOverwrite = new System.Windows.Forms.CheckBox();
      System.Windows.Forms.Label labelResult;
      System.Windows.Forms.Button buttonVersion;
      System.Windows.Forms.Button buttonUninstall;
      System.Windows.Forms.Button buttonExit;
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabGeneral = new System.Windows.Forms.TabPage();
      this.tabAssociation = new System.Windows.Forms.TabPage();
      System.Windows.Forms.Label labelAssociation1;
      System.Windows.Forms.Label labelAssociation2;
      System.Windows.Forms.Label labelVersion2;
      System.Windows.Forms.Label labelVersion1;
      System.Windows.Forms.Label labelIcon1;
      System.Windows.Forms.Label labelIcon2;
      this.listBoxTypes = new System.Windows.Forms.ListBox();
      System.Windows.Forms.Label labelTypes;
      this.textAssociation = new System.Windows.Forms.TextBox();
      this.labelAssociationInfo = new System.Windows.Forms.Label();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.textResult = new System.Windows.Forms.TextBox();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.c_associationHKI = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationIMP = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationYZ1 = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationARJ = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationACE = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationBGA = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationTAR = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationGCA = new PiyoExt.Association.PiyoExtAssociation();
      this.c_association7z = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationRAR = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationCAB = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationZIP = new PiyoExt.Association.PiyoExtAssociation();
      this.c_associationLHA = new PiyoExt.Association.PiyoExtAssociation();
      groupExtractTo = new System.Windows.Forms.GroupBox();
      buttonBrowseFolder = new System.Windows.Forms.Button();
      groupMethod = new System.Windows.Forms.GroupBox();
      groupMethodInner = new System.Windows.Forms.GroupBox();
      labelResult = new System.Windows.Forms.Label();
      buttonVersion = new System.Windows.Forms.Button();
      buttonUninstall = new System.Windows.Forms.Button();
      buttonExit = new System.Windows.Forms.Button();
      labelAssociation1 = new System.Windows.Forms.Label();
      labelAssociation2 = new System.Windows.Forms.Label();
      labelVersion2 = new System.Windows.Forms.Label();
      labelVersion1 = new System.Windows.Forms.Label();
      labelIcon1 = new System.Windows.Forms.Label();
      labelIcon2 = new System.Windows.Forms.Label();
      labelTypes = new System.Windows.Forms.Label();
      groupExtractTo.SuspendLayout();
      groupMethod.SuspendLayout();
      groupMethodInner.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabGeneral.SuspendLayout();
      this.tabAssociation.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupExtractTo
      // 
      groupExtractTo.Controls.Add(this.textExtractTo_Path);
      groupExtractTo.Controls.Add(this.radioExtractTo_Determine);
      groupExtractTo.Controls.Add(this.radioExtractTo_Temp);
      groupExtractTo.Controls.Add(this.radioExtractTo_Desktop);
      groupExtractTo.Controls.Add(this.radioExtractTo_MyDocument);
      groupExtractTo.Controls.Add(this.radioExtractTo_Shoko);
      groupExtractTo.Location = new System.Drawing.Point(6, 6);
      groupExtractTo.Name = "groupExtractTo";
      groupExtractTo.Size = new System.Drawing.Size(520, 78);
      groupExtractTo.TabIndex = 0;
      groupExtractTo.TabStop = false;
      groupExtractTo.Text = "解凍先";
      this.toolTip.SetToolTip(groupExtractTo, "解凍先を設定してください．");
      // 
      // textExtractTo_Path
      // 
      this.textExtractTo_Path.Location = new System.Drawing.Point(12, 28);
      this.textExtractTo_Path.Name = "textExtractTo_Path";
      this.textExtractTo_Path.ReadOnly = true;
      this.textExtractTo_Path.Size = new System.Drawing.Size(412, 19);
      this.textExtractTo_Path.TabIndex = 0;
      this.textExtractTo_Path.TabStop = false;
      this.toolTip.SetToolTip(this.textExtractTo_Path, "解凍先フォルダのフルパス");
      // 
      // radioExtractTo_Determine
      // 
      this.radioExtractTo_Determine.AutoSize = true;
      this.radioExtractTo_Determine.Checked = true;
      this.radioExtractTo_Determine.Location = new System.Drawing.Point(424, 55);
      this.radioExtractTo_Determine.Name = "radioExtractTo_Determine";
      this.radioExtractTo_Determine.Size = new System.Drawing.Size(81, 16);
      this.radioExtractTo_Determine.TabIndex = 6;
      this.radioExtractTo_Determine.TabStop = true;
      this.radioExtractTo_Determine.Text = "自分で指定";
      this.toolTip.SetToolTip(this.radioExtractTo_Determine, "解凍先フォルダを選択する．");
      this.radioExtractTo_Determine.UseVisualStyleBackColor = true;
      this.radioExtractTo_Determine.CheckedChanged += new System.EventHandler(this.radioExtractTo_CheckedChanged);
      // 
      // radioExtractTo_Temp
      // 
      this.radioExtractTo_Temp.AutoSize = true;
      this.radioExtractTo_Temp.Location = new System.Drawing.Point(308, 53);
      this.radioExtractTo_Temp.Name = "radioExtractTo_Temp";
      this.radioExtractTo_Temp.Size = new System.Drawing.Size(101, 16);
      this.radioExtractTo_Temp.TabIndex = 5;
      this.radioExtractTo_Temp.Text = "テンポラリフォルダ";
      this.toolTip.SetToolTip(this.radioExtractTo_Temp, "「テンポラリフォルダ」 に解凍．");
      this.radioExtractTo_Temp.UseVisualStyleBackColor = true;
      this.radioExtractTo_Temp.CheckedChanged += new System.EventHandler(this.radioExtractTo_CheckedChanged);
      // 
      // radioExtractTo_Desktop
      // 
      this.radioExtractTo_Desktop.AutoSize = true;
      this.radioExtractTo_Desktop.Location = new System.Drawing.Point(220, 53);
      this.radioExtractTo_Desktop.Name = "radioExtractTo_Desktop";
      this.radioExtractTo_Desktop.Size = new System.Drawing.Size(74, 16);
      this.radioExtractTo_Desktop.TabIndex = 4;
      this.radioExtractTo_Desktop.Text = "デスクトップ";
      this.toolTip.SetToolTip(this.radioExtractTo_Desktop, "「デスクトップ」 に解凍．");
      this.radioExtractTo_Desktop.UseVisualStyleBackColor = true;
      this.radioExtractTo_Desktop.CheckedChanged += new System.EventHandler(this.radioExtractTo_CheckedChanged);
      // 
      // radioExtractTo_MyDocument
      // 
      this.radioExtractTo_MyDocument.AutoSize = true;
      this.radioExtractTo_MyDocument.Location = new System.Drawing.Point(107, 53);
      this.radioExtractTo_MyDocument.Name = "radioExtractTo_MyDocument";
      this.radioExtractTo_MyDocument.Size = new System.Drawing.Size(99, 16);
      this.radioExtractTo_MyDocument.TabIndex = 3;
      this.radioExtractTo_MyDocument.Text = "マイ・ドキュメント";
      this.toolTip.SetToolTip(this.radioExtractTo_MyDocument, "「マイ・ドキュメント」 に解凍．");
      this.radioExtractTo_MyDocument.UseVisualStyleBackColor = true;
      this.radioExtractTo_MyDocument.CheckedChanged += new System.EventHandler(this.radioExtractTo_CheckedChanged);
      // 
      // radioExtractTo_Shoko
      // 
      this.radioExtractTo_Shoko.AutoSize = true;
      this.radioExtractTo_Shoko.Location = new System.Drawing.Point(12, 53);
      this.radioExtractTo_Shoko.Name = "radioExtractTo_Shoko";
      this.radioExtractTo_Shoko.Size = new System.Drawing.Size(81, 16);
      this.radioExtractTo_Shoko.TabIndex = 2;
      this.radioExtractTo_Shoko.Text = "書庫の場所";
      this.toolTip.SetToolTip(this.radioExtractTo_Shoko, "書庫の場所に解凍．");
      this.radioExtractTo_Shoko.UseVisualStyleBackColor = true;
      this.radioExtractTo_Shoko.CheckedChanged += new System.EventHandler(this.radioExtractTo_CheckedChanged);
      // 
      // buttonBrowseFolder
      // 
      buttonBrowseFolder.Location = new System.Drawing.Point(430, 32);
      buttonBrowseFolder.Name = "buttonBrowseFolder";
      buttonBrowseFolder.Size = new System.Drawing.Size(84, 23);
      buttonBrowseFolder.TabIndex = 1;
      buttonBrowseFolder.Text = "参照";
      this.toolTip.SetToolTip(buttonBrowseFolder, "解凍先フォルダを選択できます．");
      buttonBrowseFolder.UseVisualStyleBackColor = true;
      buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
      // 
      // groupMethod
      // 
      groupMethod.Controls.Add(this.checkOpenAfterExtract);
      groupMethod.Controls.Add(groupMethodInner);
      groupMethod.Controls.Add(this.checkForceOverwrite);
      groupMethod.Location = new System.Drawing.Point(6, 90);
      groupMethod.Name = "groupMethod";
      groupMethod.Size = new System.Drawing.Size(520, 69);
      groupMethod.TabIndex = 2;
      groupMethod.TabStop = false;
      groupMethod.Text = "解凍方法";
      this.toolTip.SetToolTip(groupMethod, "解凍方法を設定してください．");
      // 
      // checkOpenAfterExtract
      // 
      this.checkOpenAfterExtract.AutoSize = true;
      this.checkOpenAfterExtract.Location = new System.Drawing.Point(424, 36);
      this.checkOpenAfterExtract.Name = "checkOpenAfterExtract";
      this.checkOpenAfterExtract.Size = new System.Drawing.Size(87, 16);
      this.checkOpenAfterExtract.TabIndex = 12;
      this.checkOpenAfterExtract.Text = "解凍先を開く";
      this.toolTip.SetToolTip(this.checkOpenAfterExtract, "フォルダが作成された場合には，そのフォルダを開きます．");
      this.checkOpenAfterExtract.UseVisualStyleBackColor = true;
      this.checkOpenAfterExtract.CheckedChanged += new System.EventHandler(this.checkMethod_CheckedChanged);
      // 
      // groupMethodInner
      // 
      groupMethodInner.Controls.Add(this.radioMethod_Proper);
      groupMethodInner.Controls.Add(this.radioMethod_Folder);
      groupMethodInner.Controls.Add(this.radioMethod_Direct);
      groupMethodInner.Location = new System.Drawing.Point(6, 18);
      groupMethodInner.Name = "groupMethodInner";
      groupMethodInner.Size = new System.Drawing.Size(288, 44);
      groupMethodInner.TabIndex = 1;
      groupMethodInner.TabStop = false;
      // 
      // radioMethod_Proper
      // 
      this.radioMethod_Proper.AutoSize = true;
      this.radioMethod_Proper.Location = new System.Drawing.Point(214, 18);
      this.radioMethod_Proper.Name = "radioMethod_Proper";
      this.radioMethod_Proper.Size = new System.Drawing.Size(71, 16);
      this.radioMethod_Proper.TabIndex = 10;
      this.radioMethod_Proper.TabStop = true;
      this.radioMethod_Proper.Text = "自動判別";
      this.toolTip.SetToolTip(this.radioMethod_Proper, "複数のファイルやフォルダが出来るときは，自動的にフォルダを作って解凍します．");
      this.radioMethod_Proper.UseVisualStyleBackColor = true;
      this.radioMethod_Proper.CheckedChanged += new System.EventHandler(this.radioMethod_CheckedChanged);
      // 
      // radioMethod_Folder
      // 
      this.radioMethod_Folder.AutoSize = true;
      this.radioMethod_Folder.Location = new System.Drawing.Point(101, 18);
      this.radioMethod_Folder.Name = "radioMethod_Folder";
      this.radioMethod_Folder.Size = new System.Drawing.Size(88, 16);
      this.radioMethod_Folder.TabIndex = 9;
      this.radioMethod_Folder.TabStop = true;
      this.radioMethod_Folder.Text = "フォルダを作る";
      this.toolTip.SetToolTip(this.radioMethod_Folder, "書庫名のフォルダをつくり，そこに解凍します．");
      this.radioMethod_Folder.UseVisualStyleBackColor = true;
      this.radioMethod_Folder.CheckedChanged += new System.EventHandler(this.radioMethod_CheckedChanged);
      // 
      // radioMethod_Direct
      // 
      this.radioMethod_Direct.AutoSize = true;
      this.radioMethod_Direct.Location = new System.Drawing.Point(6, 18);
      this.radioMethod_Direct.Name = "radioMethod_Direct";
      this.radioMethod_Direct.Size = new System.Drawing.Size(84, 16);
      this.radioMethod_Direct.TabIndex = 8;
      this.radioMethod_Direct.TabStop = true;
      this.radioMethod_Direct.Text = "そのまま解凍";
      this.toolTip.SetToolTip(this.radioMethod_Direct, "そのまま解凍します．");
      this.radioMethod_Direct.UseVisualStyleBackColor = true;
      this.radioMethod_Direct.CheckedChanged += new System.EventHandler(this.radioMethod_CheckedChanged);
      // 
      // checkForceOverwrite
      // 
      this.checkForceOverwrite.AutoSize = true;
      this.checkForceOverwrite.Location = new System.Drawing.Point(308, 36);
      this.checkForceOverwrite.Name = "checkForceOverwrite";
      this.checkForceOverwrite.Size = new System.Drawing.Size(102, 16);
      this.checkForceOverwrite.TabIndex = 11;
      this.checkForceOverwrite.Text = "強制的に上書き";
      this.toolTip.SetToolTip(this.checkForceOverwrite, "強制的に上書きします．");
      this.checkForceOverwrite.UseVisualStyleBackColor = true;
      this.checkForceOverwrite.CheckedChanged += new System.EventHandler(this.checkMethod_CheckedChanged);
      // 
      // labelResult
      // 
      labelResult.Location = new System.Drawing.Point(20, 205);
      labelResult.Name = "labelResult";
      labelResult.Size = new System.Drawing.Size(64, 12);
      labelResult.TabIndex = 0;
      labelResult.Text = "結果表示";
      labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // buttonVersion
      // 
      buttonVersion.Location = new System.Drawing.Point(464, 220);
      buttonVersion.Name = "buttonVersion";
      buttonVersion.Size = new System.Drawing.Size(88, 23);
      buttonVersion.TabIndex = 26;
      buttonVersion.Text = "バージョン情報";
      this.toolTip.SetToolTip(buttonVersion, "バージョン情報を表示します．");
      buttonVersion.UseVisualStyleBackColor = true;
      buttonVersion.Click += new System.EventHandler(this.buttonVersion_Click);
      // 
      // buttonUninstall
      // 
      buttonUninstall.Location = new System.Drawing.Point(464, 271);
      buttonUninstall.Name = "buttonUninstall";
      buttonUninstall.Size = new System.Drawing.Size(88, 23);
      buttonUninstall.TabIndex = 27;
      buttonUninstall.Text = "アンインストール";
      this.toolTip.SetToolTip(buttonUninstall, "アンインストールします．\r\nこのボタンを押した後にフォルダごと削除してください．");
      buttonUninstall.UseVisualStyleBackColor = true;
      buttonUninstall.Click += new System.EventHandler(this.buttonUninstall_Click);
      // 
      // buttonExit
      // 
      buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      buttonExit.Location = new System.Drawing.Point(464, 322);
      buttonExit.Name = "buttonExit";
      buttonExit.Size = new System.Drawing.Size(88, 23);
      buttonExit.TabIndex = 28;
      buttonExit.Text = "終了";
      this.toolTip.SetToolTip(buttonExit, "アプリケーションを終了します．");
      buttonExit.UseVisualStyleBackColor = true;
      buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabGeneral);
      this.tabControl1.Controls.Add(this.tabAssociation);
      this.tabControl1.Location = new System.Drawing.Point(12, 12);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(540, 190);
      this.tabControl1.TabIndex = 1;
      // 
      // tabGeneral
      // 
      this.tabGeneral.Controls.Add(buttonBrowseFolder);
      this.tabGeneral.Controls.Add(groupMethod);
      this.tabGeneral.Controls.Add(groupExtractTo);
      this.tabGeneral.Location = new System.Drawing.Point(4, 21);
      this.tabGeneral.Name = "tabGeneral";
      this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
      this.tabGeneral.Size = new System.Drawing.Size(532, 165);
      this.tabGeneral.TabIndex = 0;
      this.tabGeneral.Text = "一般設定";
      this.tabGeneral.UseVisualStyleBackColor = true;
      // 
      // tabAssociation
      // 
      this.tabAssociation.BackColor = System.Drawing.Color.Transparent;
      this.tabAssociation.Controls.Add(this.c_associationHKI);
      this.tabAssociation.Controls.Add(this.c_associationIMP);
      this.tabAssociation.Controls.Add(this.c_associationYZ1);
      this.tabAssociation.Controls.Add(this.c_associationARJ);
      this.tabAssociation.Controls.Add(this.c_associationACE);
      this.tabAssociation.Controls.Add(this.c_associationBGA);
      this.tabAssociation.Controls.Add(this.c_associationTAR);
      this.tabAssociation.Controls.Add(this.c_associationGCA);
      this.tabAssociation.Controls.Add(this.c_association7z);
      this.tabAssociation.Controls.Add(this.c_associationRAR);
      this.tabAssociation.Controls.Add(this.c_associationCAB);
      this.tabAssociation.Controls.Add(this.c_associationZIP);
      this.tabAssociation.Controls.Add(this.c_associationLHA);
      this.tabAssociation.Controls.Add(this.listBoxTypes);
      this.tabAssociation.Controls.Add(labelTypes);
      this.tabAssociation.Controls.Add(this.textAssociation);
      this.tabAssociation.Controls.Add(this.labelAssociationInfo);
      this.tabAssociation.Controls.Add(labelIcon2);
      this.tabAssociation.Controls.Add(labelIcon1);
      this.tabAssociation.Controls.Add(labelVersion1);
      this.tabAssociation.Controls.Add(labelVersion2);
      this.tabAssociation.Controls.Add(labelAssociation2);
      this.tabAssociation.Controls.Add(labelAssociation1);
      this.tabAssociation.Location = new System.Drawing.Point(4, 21);
      this.tabAssociation.Name = "tabAssociation";
      this.tabAssociation.Padding = new System.Windows.Forms.Padding(3);
      this.tabAssociation.Size = new System.Drawing.Size(532, 165);
      this.tabAssociation.TabIndex = 1;
      this.tabAssociation.Text = "関連付けの設定";
      this.tabAssociation.UseVisualStyleBackColor = true;
      // 
      // labelAssociation1
      // 
      labelAssociation1.Location = new System.Drawing.Point(6, 4);
      labelAssociation1.Name = "labelAssociation1";
      labelAssociation1.Size = new System.Drawing.Size(64, 12);
      labelAssociation1.TabIndex = 0;
      labelAssociation1.Text = "関連付け";
      labelAssociation1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // labelAssociation2
      // 
      labelAssociation2.Location = new System.Drawing.Point(6, 90);
      labelAssociation2.Name = "labelAssociation2";
      labelAssociation2.Size = new System.Drawing.Size(64, 12);
      labelAssociation2.TabIndex = 0;
      labelAssociation2.Text = "関連付け";
      labelAssociation2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // labelVersion2
      // 
      labelVersion2.Location = new System.Drawing.Point(6, 111);
      labelVersion2.Name = "labelVersion2";
      labelVersion2.Size = new System.Drawing.Size(64, 12);
      labelVersion2.TabIndex = 0;
      labelVersion2.Text = "バージョン";
      labelVersion2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // labelVersion1
      // 
      labelVersion1.Location = new System.Drawing.Point(6, 25);
      labelVersion1.Name = "labelVersion1";
      labelVersion1.Size = new System.Drawing.Size(64, 12);
      labelVersion1.TabIndex = 0;
      labelVersion1.Text = "バージョン";
      labelVersion1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // labelIcon1
      // 
      labelIcon1.Location = new System.Drawing.Point(6, 54);
      labelIcon1.Name = "labelIcon1";
      labelIcon1.Size = new System.Drawing.Size(64, 12);
      labelIcon1.TabIndex = 0;
      labelIcon1.Text = "アイコン設定";
      labelIcon1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // labelIcon2
      // 
      labelIcon2.Location = new System.Drawing.Point(6, 140);
      labelIcon2.Name = "labelIcon2";
      labelIcon2.Size = new System.Drawing.Size(64, 12);
      labelIcon2.TabIndex = 0;
      labelIcon2.Text = "アイコン設定";
      labelIcon2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // listBoxTypes
      // 
      this.listBoxTypes.FormattingEnabled = true;
      this.listBoxTypes.ItemHeight = 12;
      this.listBoxTypes.Location = new System.Drawing.Point(401, 64);
      this.listBoxTypes.Name = "listBoxTypes";
      this.listBoxTypes.Size = new System.Drawing.Size(124, 100);
      this.listBoxTypes.TabIndex = 0;
      this.listBoxTypes.TabStop = false;
      this.toolTip.SetToolTip(this.listBoxTypes, "Archiver DLL が対応する拡張子を表示します．");
      // 
      // labelTypes
      // 
      labelTypes.AutoSize = true;
      labelTypes.Location = new System.Drawing.Point(399, 49);
      labelTypes.Name = "labelTypes";
      labelTypes.Size = new System.Drawing.Size(84, 12);
      labelTypes.TabIndex = 0;
      labelTypes.Text = "対応する拡張子";
      // 
      // textAssociation
      // 
      this.textAssociation.Location = new System.Drawing.Point(401, 19);
      this.textAssociation.Name = "textAssociation";
      this.textAssociation.ReadOnly = true;
      this.textAssociation.Size = new System.Drawing.Size(124, 19);
      this.textAssociation.TabIndex = 0;
      this.textAssociation.TabStop = false;
      this.textAssociation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.toolTip.SetToolTip(this.textAssociation, "現在関連付けられているプログラムが表示されます．");
      // 
      // labelAssociationInfo
      // 
      this.labelAssociationInfo.AutoSize = true;
      this.labelAssociationInfo.Location = new System.Drawing.Point(399, 4);
      this.labelAssociationInfo.Name = "labelAssociationInfo";
      this.labelAssociationInfo.Size = new System.Drawing.Size(97, 12);
      this.labelAssociationInfo.TabIndex = 0;
      this.labelAssociationInfo.Text = "現在の関連付け（）";
      this.labelAssociationInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // textResult
      // 
      this.textResult.Location = new System.Drawing.Point(12, 220);
      this.textResult.Multiline = true;
      this.textResult.Name = "textResult";
      this.textResult.ReadOnly = true;
      this.textResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textResult.Size = new System.Drawing.Size(446, 125);
      this.textResult.TabIndex = 0;
      this.textResult.TabStop = false;
      this.toolTip.SetToolTip(this.textResult, "Archiver DLL から出力される解凍結果が表示されます．");
      // 
      // c_associationHKI
      // 
      this.c_associationHKI.ArcType = Archiver.ArchiveType.HKI;
      this.c_associationHKI.Location = new System.Drawing.Point(303, 86);
      this.c_associationHKI.Name = "c_associationHKI";
      this.c_associationHKI.Size = new System.Drawing.Size(38, 80);
      this.c_associationHKI.TabIndex = 39;
      this.c_associationHKI.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationIMP
      // 
      this.c_associationIMP.ArcType = Archiver.ArchiveType.IMP;
      this.c_associationIMP.Location = new System.Drawing.Point(259, 86);
      this.c_associationIMP.Name = "c_associationIMP";
      this.c_associationIMP.Size = new System.Drawing.Size(38, 80);
      this.c_associationIMP.TabIndex = 38;
      this.c_associationIMP.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationYZ1
      // 
      this.c_associationYZ1.ArcType = Archiver.ArchiveType.YZ1;
      this.c_associationYZ1.Location = new System.Drawing.Point(215, 86);
      this.c_associationYZ1.Name = "c_associationYZ1";
      this.c_associationYZ1.Size = new System.Drawing.Size(38, 80);
      this.c_associationYZ1.TabIndex = 37;
      this.c_associationYZ1.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationARJ
      // 
      this.c_associationARJ.ArcType = Archiver.ArchiveType.ARJ;
      this.c_associationARJ.Location = new System.Drawing.Point(171, 86);
      this.c_associationARJ.Name = "c_associationARJ";
      this.c_associationARJ.Size = new System.Drawing.Size(38, 80);
      this.c_associationARJ.TabIndex = 35;
      this.c_associationARJ.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationACE
      // 
      this.c_associationACE.ArcType = Archiver.ArchiveType.ACE;
      this.c_associationACE.Location = new System.Drawing.Point(127, 86);
      this.c_associationACE.Name = "c_associationACE";
      this.c_associationACE.Size = new System.Drawing.Size(38, 80);
      this.c_associationACE.TabIndex = 34;
      this.c_associationACE.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationBGA
      // 
      this.c_associationBGA.ArcType = Archiver.ArchiveType.BGA;
      this.c_associationBGA.Location = new System.Drawing.Point(83, 86);
      this.c_associationBGA.Name = "c_associationBGA";
      this.c_associationBGA.Size = new System.Drawing.Size(38, 80);
      this.c_associationBGA.TabIndex = 33;
      this.c_associationBGA.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationTAR
      // 
      this.c_associationTAR.ArcType = Archiver.ArchiveType.TAR;
      this.c_associationTAR.Location = new System.Drawing.Point(347, 0);
      this.c_associationTAR.Name = "c_associationTAR";
      this.c_associationTAR.Size = new System.Drawing.Size(38, 80);
      this.c_associationTAR.TabIndex = 32;
      this.c_associationTAR.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationGCA
      // 
      this.c_associationGCA.ArcType = Archiver.ArchiveType.GCA;
      this.c_associationGCA.Location = new System.Drawing.Point(303, 0);
      this.c_associationGCA.Name = "c_associationGCA";
      this.c_associationGCA.Size = new System.Drawing.Size(38, 80);
      this.c_associationGCA.TabIndex = 31;
      this.c_associationGCA.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_association7z
      // 
      this.c_association7z.ArcType = Archiver.ArchiveType.SevenZ;
      this.c_association7z.Location = new System.Drawing.Point(259, 0);
      this.c_association7z.Name = "c_association7z";
      this.c_association7z.Size = new System.Drawing.Size(38, 80);
      this.c_association7z.TabIndex = 30;
      this.c_association7z.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationRAR
      // 
      this.c_associationRAR.ArcType = Archiver.ArchiveType.RAR;
      this.c_associationRAR.Location = new System.Drawing.Point(215, 0);
      this.c_associationRAR.Name = "c_associationRAR";
      this.c_associationRAR.Size = new System.Drawing.Size(38, 80);
      this.c_associationRAR.TabIndex = 29;
      this.c_associationRAR.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationCAB
      // 
      this.c_associationCAB.ArcType = Archiver.ArchiveType.CAB;
      this.c_associationCAB.Location = new System.Drawing.Point(171, 0);
      this.c_associationCAB.Name = "c_associationCAB";
      this.c_associationCAB.Size = new System.Drawing.Size(38, 80);
      this.c_associationCAB.TabIndex = 28;
      this.c_associationCAB.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationZIP
      // 
      this.c_associationZIP.ArcType = Archiver.ArchiveType.ZIP;
      this.c_associationZIP.Location = new System.Drawing.Point(127, 0);
      this.c_associationZIP.Name = "c_associationZIP";
      this.c_associationZIP.Size = new System.Drawing.Size(38, 80);
      this.c_associationZIP.TabIndex = 27;
      this.c_associationZIP.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // c_associationLHA
      // 
      this.c_associationLHA.ArcType = Archiver.ArchiveType.LHA;
      this.c_associationLHA.Location = new System.Drawing.Point(83, 0);
      this.c_associationLHA.Name = "c_associationLHA";
      this.c_associationLHA.Size = new System.Drawing.Size(38, 80);
      this.c_associationLHA.TabIndex = 26;
      this.c_associationLHA.MouseEnter += new System.EventHandler(this.piyoExtAssociation_MouseEnter);
      // 
      // FormMain
      // 
      this.AcceptButton = buttonExit;
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = buttonExit;
      this.ClientSize = new System.Drawing.Size(559, 351);
      this.Controls.Add(buttonUninstall);
      this.Controls.Add(buttonExit);
      this.Controls.Add(buttonVersion);
      this.Controls.Add(labelResult);
      this.Controls.Add(this.textResult);
      this.Controls.Add(this.tabControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "FormMain";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "タマピヨ解凍";
      this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
      this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
      groupExtractTo.ResumeLayout(false);
      groupExtractTo.PerformLayout();
      groupMethod.ResumeLayout(false);
      groupMethod.PerformLayout();
      groupMethodInner.ResumeLayout(false);
      groupMethodInner.PerformLayout();
      this.tabControl1.ResumeLayout(false);
      this.tabGeneral.ResumeLayout(false);
      this.tabAssociation.ResumeLayout(false);
      this.tabAssociation.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    // --------------------------------------------------------
    // コンストラクタ等
    public FormMain()
    {
      //
      // Windows フォーム デザイナ サポートに必要
      //
      InitializeComponent();

      // Must follow InitializeComponent because it sets Checked on controls created there; those
      // assignments fire the CheckedChanged handlers, which write the same values back to Setting
      // and fill the path box.
      ApplySettingToForm();
    }

    // --------------------------------------------------------
    // イベントハンドラ

    // 解凍先の設定
    private void radioExtractTo_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged fires both for the radio losing its check and the one gaining it, so only
      // the newly checked one updates the setting.
      if (((RadioButton)sender).Checked)
      {
        if (sender == radioExtractTo_Desktop)
        {
          Setting.ExtractInfo.extractTo = Setting.ExtractTo.Desktop;
        }
        else if (sender == radioExtractTo_MyDocument)
        {
          Setting.ExtractInfo.extractTo = Setting.ExtractTo.MyDocument;
        }
        else if (sender == radioExtractTo_Temp)
        {
          Setting.ExtractInfo.extractTo = Setting.ExtractTo.Temp;
        }
        else if (sender == radioExtractTo_Shoko)
        {
          Setting.ExtractInfo.extractTo = Setting.ExtractTo.Shoko;
        }
        else
        {
          // The determine radio opens the folder dialog instead of setting extractTo directly;
          // BrowseFolder sets it only on OK, and on cancel re-checks the previous radio, which
          // re-enters this handler for that radio.
          Setting.ExtractInfo.determinedPath = BrowseFolder();
        }
        SetPathToTextBox();
      }
    }

    // 解凍方法の設定
    private void radioMethod_CheckedChanged(object sender, EventArgs e)
    {
      if (((RadioButton)sender).Checked)
      {
        if (sender == radioMethod_Direct)
        {
          Setting.ExtractInfo.extractMethod = Setting.ExtractMethod.Direct;
        }
        else if (sender == radioMethod_Folder)
        {
          Setting.ExtractInfo.extractMethod = Setting.ExtractMethod.Folder;
        }
        else
        {
          Setting.ExtractInfo.extractMethod = Setting.ExtractMethod.Proper;
        }
      }
    }

    // チェックボタン
    private void checkMethod_CheckedChanged(object sender, EventArgs e)
    {
      // Shared by both check boxes: any sender other than checkOpenAfterExtract is treated as the
      // overwrite box.
      if (sender == checkOpenAfterExtract)
      {
        Setting.ExtractInfo.openAfterExtract = checkOpenAfterExtract.Checked;
      }
      else
      {
        Setting.ExtractInfo.forceOverwrite = checkForceOverwrite.Checked;
      }
    }

    // フォルダを選択するダイアログを出す
    private string BrowseFolder()
    {
      // Starts from the stored path so that a cancelled dialog returns it unchanged and
      // determinedPath keeps its old value.
      string path = Setting.ExtractInfo.determinedPath;
      folderBrowserDialog1.Description = "解凍先を指定してください．";
      // The dialog is preset only when the stored folder still exists.
      if (System.IO.Directory.Exists(path))
      {
        folderBrowserDialog1.SelectedPath = path;
      }
      if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // The trailing backslash is trimmed to match the form shown by SetPathToTextBox, e.g.
        // "D:\Work\" becomes "D:\Work".
        path = (folderBrowserDialog1.SelectedPath).TrimEnd(new char[] { '\\' });
        Setting.ExtractInfo.extractTo = Setting.ExtractTo.Determine;
      }
      else
      {
        // On cancel, the radio matching the current extractTo is checked again so the form does
        // not show "自分で指定" while another location is in effect; checking it fires
        // radioExtractTo_CheckedChanged for that radio.
        switch (Setting.ExtractInfo.extractTo)
        {
          case Setting.ExtractTo.Desktop:
            radioExtractTo_Desktop.Checked = true;
            break;
          case Setting.ExtractTo.MyDocument:
            radioExtractTo_MyDocument.Checked = true;
            break;
          case Setting.ExtractTo.Temp:
            radioExtractTo_Temp.Checked = true;
            break;
          case Setting.ExtractTo.Shoko:
            radioExtractTo_Shoko.Checked = true;
            break;
          default:
            radioExtractTo_Determine.Checked = true;
            break;
        }
      }
      return path;
    }

    // 参照ボタンが押されたとき
    private void buttonBrowseFolder_Click(object sender, EventArgs e)
    {
      // If the determine radio is already selected, the dialog is opened here. Otherwise checking
      // that radio fires its CheckedChanged handler, which opens the dialog itself, so the dialog
      // appears once either way.
      if (radioExtractTo_Determine.Checked)
      {
        Setting.ExtractInfo.determinedPath = BrowseFolder();
        SetPathToTextBox();
      }
      else
      {
        radioExtractTo_Determine.Checked = true;
      }
    }

    // パスをテキストボックスに設定する
    private void SetPathToTextBox()
    {
      // Fixed locations are resolved to real folders with any trailing backslash trimmed
      // (GetTempPath ends with one). The archive-location choice shows only a label because that
      // folder differs for each dropped file.
      switch (Setting.ExtractInfo.extractTo)
      {
        case Setting.ExtractTo.Desktop:
          textExtractTo_Path.Text = (System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.Desktop)).TrimEnd(new char[] { '\\' });
          break;
        case Setting.ExtractTo.MyDocument:
          textExtractTo_Path.Text = (System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.Personal)).TrimEnd(new char[] { '\\' });
          break;
        case Setting.ExtractTo.Temp:
          textExtractTo_Path.Text = (System.IO.Path.GetTempPath()).TrimEnd(new char[] { '\\' });
          break;
        case Setting.ExtractTo.Shoko:
          textExtractTo_Path.Text = "書庫の場所";
          break;
        default:
          textExtractTo_Path.Text = Setting.ExtractInfo.determinedPath;
          break;
      }
    }

    // Windows のSETTING　をフォームに反映
    private void ApplySettingToForm()
    {
      // 解凍先設定
      switch (Setting.ExtractInfo.extractTo)
      {
        case Setting.ExtractTo.Determine:
          radioExtractTo_Determine.Checked = true;
          // The designer already checks this radio, so no event fills the path box.
          SetPathToTextBox();
          break;
        case Setting.ExtractTo.Desktop:
          radioExtractTo_Desktop.Checked = true;
          break;
        case Setting.ExtractTo.MyDocument:
          radioExtractTo_MyDocument.Checked = true;
          break;
        case Setting.ExtractTo.Temp:
          radioExtractTo_Temp.Checked = true;
          break;
        // Shoko and any unrecognised stored value both fall back to the archive's own location.
        default:
          radioExtractTo_Shoko.Checked = true;
          break;
      }

      // The designer leaves every method radio unchecked, so checking one here always fires
      // radioMethod_CheckedChanged.
      switch (Setting.ExtractInfo.extractMethod)
      {
        case Setting.ExtractMethod.Direct:
          radioMethod_Direct.Checked = true;
          break;
        case Setting.ExtractMethod.Folder:
          radioMethod_Folder.Checked = true;
          break;
        default:
          radioMethod_Proper.Checked = true;
          break;
      }

      // チェックボタンの設定
      checkForceOverwrite.Checked = Setting.ExtractInfo.forceOverwrite;
      // CheckedChanged fires only if the value differs from the designer default; either way the
      // form and Setting end up in agreement.
      checkOpenAfterExtract.Checked = Setting.ExtractInfo.openAfterExtract;

    }

    // ファイルがドロップされた時
    private void FormMain_DragDrop(object sender, DragEventArgs e)
    {
      // 初期化しておく
      textResult.Text = "";
      string result = "";

      // ここではドロップされたファイルを解凍するだけ
      string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
      // The form is disabled while the files are extracted one at a time, so no further drops or
      // setting changes are accepted mid-loop.
      Enabled = false;
      foreach (string fileName in fileNames)
      {
        result = Program.ExtractAll(this, fileName,
            Setting.ExtractInfo.GetExtractDir(fileName));
        // Empty results are skipped, and the separator goes only between results: for "A", "", "B"
        // the box ends up as "A" + Separator + "B".
        if (result != "")
        {
          if (textResult.Text == "")
          {
            textResult.Text += result;
          }
          else
          {
            textResult.Text += Setting.Consts.Separator + result;
          }
        }
      }
      Enabled = true;
    }

    // ファイルがドラッグ＆ドロップされた時
    private void FormMain_DragEnter(object sender, DragEventArgs e)
    {
      // Only file drops are accepted; any other data shows the no-drop cursor, so DragDrop is not
      // raised for it.
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.All;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    // 終了ボタンが押されたとき
    private void buttonExit_Click(object sender, EventArgs e)
    {
      Close();
    }

    // アンインストールボタンが押されたとき
    private void buttonUninstall_Click(object sender, EventArgs e)
    {
      try
      {
        foreach (Control control in tabAssociation.Controls)
        {
          // The exact runtime type is compared by name, so labels, the list box and text boxes on
          // the tab are skipped.
          if (control.GetType() == Type.GetType("PiyoExt.Association.PiyoExtAssociation"))
          {
            ((PiyoExt.Association.PiyoExtAssociation)control).UnInstall();
          }
        }
        // Reached only after every UnInstall call succeeds; an exception skips the remaining
        // controls and goes to the catch. The form closes in both cases.
        System.Windows.Forms.MessageBox.Show("関連付けの設定を消去しました．\r\n" +
                        "タマピヨ解凍のフォルダごと削除してください．", "アンインストール");
      }
      catch
      {
        System.Windows.Forms.MessageBox.Show("関連付けの消去が失敗しました．", "エラー");
      }
      Close();
    }

    // バージョン情報が押されたとき
    private void buttonVersion_Click(object sender, EventArgs e)
    {
      // The about box is disposed as soon as its modal dialog returns.
      using (AboutBox aboutBox = new AboutBox())
      {
        aboutBox.ShowDialog(this);
      }
    }

    // 閉じる時はセッティングを保存
    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing (e);
		
      // Settings are saved after the base Closing event runs, whatever e.Cancel holds.
      Setting.ExtractInfo.SaveSettings();
    }

    // 関連付けを表示する
    private void piyoExtAssociation_MouseEnter(object sender, System.EventArgs e)
    {
      // Cleared first so extensions from the previously hovered control do not pile up.
      listBoxTypes.Items.Clear();
      labelAssociationInfo.Text = string.Format("現在の関連付け（{0}）", ((PiyoExt.Association.PiyoExtAssociation)sender).ArchiveDescription);
      textAssociation.Text = ((PiyoExt.Association.PiyoExtAssociation)sender).CurrentAssociation;
      listBoxTypes.Items.AddRange(((PiyoExt.Association.PiyoExtAssociation)sender).Extensions);
    }
  }
}
