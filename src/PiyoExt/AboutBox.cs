using System;
using System.Reflection;
using System.Windows.Forms;

namespace PiyoExt
{
	public partial class AboutBox : Form
	{
		const string URL = "http://author-homepage.example/";

		#region メソッド
		public AboutBox()
		{
			InitializeComponent();
			this.labelProductName.Text = AssemblyProduct;
			this.labelVersion.Text = string.Format(
				"バージョン {0}{1}", AssemblyVersion.Substring(0, AssemblyVersion.Length - 4), AssemblyVersion[4]);
			this.labelCopyright.Text = AssemblyCopyright;
			this.labelCompanyName.Text = AssemblyCompany;
			this.labelDescription.Text = AssemblyDescription;
			this.linkLabelURL.Text = "URL: " + URL;
			System.Media.SystemSounds.Asterisk.Play();
		}
		#endregion メソッド

		#region アセンブリ属性アクセス
		public string AssemblyTitle
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0)
				{
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					if (titleAttribute.Title != "")
					{
						return titleAttribute.Title;
					}
				}
				// When no non-empty title attribute exists, the assembly's file name without its
				// extension is taken from its CodeBase URI.
				return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}

		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		public string AssemblyDescription
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		public string AssemblyProduct
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public string AssemblyCopyright
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		public string AssemblyCompany
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}
		#endregion

		private void buttonOK_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void linkLabelURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				string path = GetBrowser();
				// The command is cut at its first '-', keeping only what precedes any dash
				// options; for example, "C:\b\browser.exe" -url becomes "C:\b\browser.exe" with
				// its quotes. The link is marked visited only if the process starts.
				System.Diagnostics.Process.Start(path.Split('-')[0].Trim(), URL);
				this.linkLabelURL.LinkVisited = true;
			}
			catch { }
		}

		private string GetBrowser()
		{
			// Reads two values under HKEY_CLASSES_ROOT: the default value of .html names a file
			// type, and that type's shell\open\command default value is the launch command. Both
			// the quoted "%1" and a bare %1 placeholder are removed, and a missing key throws.
			string htmlExtensionPath = ".html";
			using (Microsoft.Win32.RegistryKey extensionKey =
				Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(htmlExtensionPath))
			{
				if (extensionKey == null)
					throw new Exception("見つかりませんでした。");
				string associatedValue = (string)extensionKey.GetValue("");

				const string cmd = "open";
				using (Microsoft.Win32.RegistryKey commandKey =
					Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(
					string.Format(@"{0}\shell\{1}\command", associatedValue, cmd)))
				{
					if (commandKey == null)
						throw new Exception("見つかりませんでした。");
					string value = (string)commandKey.GetValue("");
					return value.Replace("\"%1\"", "").Replace(@"%1", "").Trim();
				}
			}
		}
	}
}
