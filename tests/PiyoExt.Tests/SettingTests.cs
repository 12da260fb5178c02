/*
 * Checks the static ExtractInfo settings. It covers a save and load round trip through
 * Consts.SETTING_FILE_PATH, how bad lines in that file are handled, GetExtractDir for each
 * ExtractTo value, and whether the main form and the about box show those values. All of this
 * state is static and global, so it is reset before and after each test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PiyoExt.Setting;
using Xunit;
using static PiyoExt.Tests.TestHelpers;

namespace PiyoExt.Tests
{
	public class SettingTests : IDisposable
	{
		public SettingTests() { ResetSettings(); }
		public void Dispose() { ResetSettings(); }

		[Fact]
		public void SavedSettingsComeBackFromLoadSettings()
		{
			string dir = NewTempDir();
			ExtractInfo.extractTo = ExtractTo.Determine;
			ExtractInfo.extractMethod = ExtractMethod.Folder;
			ExtractInfo.determinedPath = dir;
			ExtractInfo.forceOverwrite = true;
			ExtractInfo.openAfterExtract = false;
			ExtractInfo.SaveSettings();

			// Every field is changed to a different value, so the asserts pass only if
			// LoadSettings restores them from the file.
			ExtractInfo.extractTo = ExtractTo.Shoko;
			ExtractInfo.extractMethod = ExtractMethod.Proper;
			ExtractInfo.determinedPath = "";
			ExtractInfo.forceOverwrite = false;
			ExtractInfo.openAfterExtract = true;
			ExtractInfo.LoadSettings();

			Assert.Equal(ExtractTo.Determine, ExtractInfo.extractTo);
			Assert.Equal(ExtractMethod.Folder, ExtractInfo.extractMethod);
			Assert.Equal(dir, ExtractInfo.determinedPath);
			Assert.True(ExtractInfo.forceOverwrite);
			Assert.False(ExtractInfo.openAfterExtract);
		}

		[Fact]
		public void LoadSettingsKeepsDefaultsForUnreadableLinesAndDropsMissingFolder()
		{
			// The expected values assume the line order extractTo, extractMethod, forceOverwrite,
			// openAfterExtract, determinedPath. "x" and "yes" are unreadable and leave the
			// defaults, "1" gives Folder, "True" is read, and the missing folder leaves the path
			// empty.
			File.WriteAllLines(Consts.SETTING_FILE_PATH, new[] { "x", "1", "yes", "True", "/no/such/folder" });
			ExtractInfo.LoadSettings();

			Assert.Equal(ExtractTo.Shoko, ExtractInfo.extractTo);
			Assert.Equal(ExtractMethod.Folder, ExtractInfo.extractMethod);
			Assert.False(ExtractInfo.forceOverwrite);
			Assert.True(ExtractInfo.openAfterExtract);
			Assert.Equal("", ExtractInfo.determinedPath);
		}

		[Fact]
		public void GetExtractDirFollowsExtractTo()
		{
			string archive = Path.Combine(NewTempDir(), "a.zip");
			ExtractInfo.extractTo = ExtractTo.Shoko;
			Assert.Equal(Path.GetDirectoryName(archive), ExtractInfo.GetExtractDir(archive));
			ExtractInfo.extractTo = ExtractTo.Desktop;
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ExtractInfo.GetExtractDir(archive));
			ExtractInfo.extractTo = ExtractTo.MyDocument;
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ExtractInfo.GetExtractDir(archive));
			ExtractInfo.extractTo = ExtractTo.Temp;
			// Both sides are trimmed of trailing separators, because the temp path ends with one.
			Assert.Equal(Path.GetTempPath().TrimEnd('\\', '/'), ExtractInfo.GetExtractDir(archive).TrimEnd('/'));
			ExtractInfo.extractTo = ExtractTo.Determine;
			// The trailing backslash is expected to be trimmed, giving "/work".
			ExtractInfo.determinedPath = "/work\\";
			Assert.Equal("/work", ExtractInfo.GetExtractDir(archive));
		}

		[Fact]
		public void MainWindowShowsLoadedSettings()
		{
			ExtractInfo.extractTo = ExtractTo.Temp;
			ExtractInfo.extractMethod = ExtractMethod.Direct;
			ExtractInfo.forceOverwrite = true;
			ExtractInfo.openAfterExtract = false;
			ExtractInfo.SaveSettings();
			// This clears the values in memory but keeps the file, so the form below shows what
			// LoadSettings read.
			ResetSettingsInMemoryOnly();
			ExtractInfo.LoadSettings();

			using (var form = new FormMain())
			{
				Assert.True(Field<RadioButton>(form, "radioExtractTo_Temp").Checked);
				Assert.True(Field<RadioButton>(form, "radioMethod_Direct").Checked);
				Assert.True(Field<CheckBox>(form, "checkForceOverwrite").Checked);
				Assert.False(Field<CheckBox>(form, "checkOpenAfterExtract").Checked);
				// The path box shows the temp path without its trailing backslash.
				Assert.Equal(Path.GetTempPath().TrimEnd('\\'), Field<TextBox>(form, "textExtractTo_Path").Text);
			}
		}

		[Fact]
		public void AboutBoxShowsProductAndVersion()
		{
			using (var about = new AboutBox())
			{
				Assert.Equal("タマピヨ解凍", Field<Label>(about, "labelProductName").Text);
				Assert.Equal("バージョン 1.00", Field<Label>(about, "labelVersion").Text);
			}
		}

		/// <summary>
		/// Unlike ResetSettings, this keeps the settings file and determinedPath and sets
		/// openAfterExtract to true.
		/// </summary>
		static void ResetSettingsInMemoryOnly()
		{
			ExtractInfo.extractTo = ExtractTo.Shoko;
			ExtractInfo.extractMethod = ExtractMethod.Proper;
			ExtractInfo.forceOverwrite = false;
			ExtractInfo.openAfterExtract = true;
		}
	}
}
