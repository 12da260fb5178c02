/*
 * Tests the ZIP association panel of the main form by toggling its private checkbox and then
 * reading the per-user HKCU Software\Classes keys directly. The constructor resets the settings
 * and deletes the keys before it builds a form, and Dispose deletes them again, so each test
 * starts and ends with no .zip, .jar, .lzh or PiyoExt.ZIP key. Because these keys are shared per
 * user, the tests depend on test parallelization being disabled in TestHelpers.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using PiyoExt.Association;
using Xunit;
using static PiyoExt.Tests.TestHelpers;

namespace PiyoExt.Tests
{
	public class AssociationTests : IDisposable
	{
		readonly FormMain form;

		public AssociationTests()
		{
			ResetSettings();
			DeleteKeys();
			form = new FormMain();
		}

		public void Dispose()
		{
			form.Dispose();
			DeleteKeys();
		}

		static void DeleteKeys()
		{
			// Passing false as the second argument makes DeleteSubKeyTree do nothing for a key
			// that does not exist, so cleanup works on a fresh machine too.
			foreach (string key in new[] { ".zip", ".jar", ".lzh", "PiyoExt.ZIP" })
				Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\" + key, false);
		}

		/// <summary>
		/// Returns the key's default value, or null when the key is absent, so Assert.Null covers a
		/// key that was removed entirely.
		/// </summary>
		static object Value(string key)
		{
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + key))
				return k == null ? null : k.GetValue("");
		}

		PiyoExtAssociation Zip { get { return Field<PiyoExtAssociation>(form, "c_associationZIP"); } }

		static void Toggle(PiyoExtAssociation association, bool pressed)
		{
			// Writes Checked directly, as a click would. The tests expect that change alone to
			// write or remove the registry entries.
			Field<CheckBox>(association, "c_checkAssociate").Checked = pressed;
		}

		[Fact]
		public void PressingTheToggleAssociatesAndReleasingRemoves()
		{
			string exe = Application.ExecutablePath;
			Toggle(Zip, true);

			Assert.Equal("PiyoExt.ZIP", Value(".zip"));
			Assert.Equal("PiyoExt.ZIP", Value(".jar"));
			Assert.Equal("ZIP Archive", Value("PiyoExt.ZIP"));
			// Both the exe path and %1 are quoted, so paths with spaces each stay one argument.
			Assert.Equal("\"" + exe + "\" \"%1\"", Value("PiyoExt.ZIP\\shell\\open\\command"));
			Assert.Equal(exe + ",5", Value("PiyoExt.ZIP\\DefaultIcon"));
			Assert.Equal("タマピヨ解凍", Zip.CurrentAssociation);

			// 再起動したときは押された状態で出てくる
			using (var restarted = new FormMain())
			{
				var zip = Field<PiyoExtAssociation>(restarted, "c_associationZIP");
				// The restarted form is never shown, so its Load handler is called by hand to make
				// the panel read the registry.
				Call(zip, "PiyoExtAssociation_Load", zip, EventArgs.Empty);
				Assert.True(Field<CheckBox>(zip, "c_checkAssociate").Checked);
				Assert.Equal("タマピヨ解凍", zip.CurrentAssociation);
			}

			Toggle(Zip, false);

			Assert.Null(Value(".zip"));
			Assert.Null(Value(".jar"));
			Assert.Null(Value("PiyoExt.ZIP"));
			Assert.Equal("なし", Zip.CurrentAssociation);
		}

		[Fact]
		public void IconButtonWritesTheChosenIconAsDefaultIcon()
		{
			Toggle(Zip, true);
			// アイコン選択ダイアログは渡されたバッファに 2048 文字まで書く
			StringBuilder iconFilePath = Field<StringBuilder>(Zip, "m_iconFilePath");
			Assert.True(iconFilePath.Capacity >= 2048);
			// アイコン選択ダイアログが返すパスとインデックス
			iconFilePath.Clear().Append("/icons/archive.ico");
			// With the path set above, index 9 should come back as "/icons/archive.ico,9".
			SetField(Zip, "m_iconIndex", 9);

			Call(Zip, "buttonIcon_Click", Field<Button>(Zip, "c_buttonIcon"), EventArgs.Empty);

			Assert.Equal("/icons/archive.ico,9", Value("PiyoExt.ZIP\\DefaultIcon"));
			Assert.NotNull(Field<Button>(Zip, "c_buttonIcon").Image);
		}

		[Fact]
		public void UnInstallKeepsAnExtensionThatAnotherProgramTookOver()
		{
			Toggle(Zip, true);
			// Simulates another program taking over .jar after the toggle.
			using (RegistryKey jar = Registry.CurrentUser.CreateSubKey("Software\\Classes\\.jar"))
				jar.SetValue("", "Other.Jar");

			// Only .zip and the PiyoExt.ZIP class should go; .jar is kept because its default
			// value no longer names PiyoExt.ZIP.
			Zip.UnInstall();

			Assert.Null(Value(".zip"));
			Assert.Equal("Other.Jar", Value(".jar"));
			Assert.Null(Value("PiyoExt.ZIP"));
		}

		[Fact]
		public void CurrentAssociationIsNashiWhenNothingIsAssociated()
		{
			// The LHA panel is never toggled, so it must report the nashi label.
			var lha = Field<PiyoExtAssociation>(form, "c_associationLHA");

			Assert.Equal("なし", lha.CurrentAssociation);
			Assert.Equal("3.06", Field<Label>(lha, "c_labelDLLVersion").Text);
			Assert.Equal("---", Field<Label>(Field<PiyoExtAssociation>(form, "c_associationGCA"), "c_labelDLLVersion").Text);
		}
	}
}
