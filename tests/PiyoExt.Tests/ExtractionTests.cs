/*
 * Runs real extractions end to end through Program.ExtractAll, Program.Main, the main form's drop
 * handler and ArchiverWrapper. The inputs are zip files built with System.IO.Compression and an
 * LZH fixture copied from the data folder beside the test binaries. Each test gets its own temp
 * folder, which is deleted with its contents in Dispose, and the settings are reset at both ends.
 * Several tests also check that no folder named Consts.PiyoTempDirName is left behind in the
 * output folder or mentioned in the result text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Archiver;
using PiyoExt.Setting;
using Xunit;
using static PiyoExt.Tests.TestHelpers;

namespace PiyoExt.Tests
{
	public class ExtractionTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets a fresh folder.
		/// </summary>
		readonly string dir = NewTempDir();

		public ExtractionTests() { ResetSettings(); }
		public void Dispose() { ResetSettings(); Directory.Delete(dir, true); }

		// 各エントリの中身はその名前
		static string MakeZip(string path, params string[] entries)
		{
			// An entry name containing "/", such as "a/sub/x.txt", becomes nested folders in the
			// archive.
			using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
				foreach (string entry in entries)
					using (var writer = new StreamWriter(zip.CreateEntry(entry).Open()))
						writer.Write(entry);
			return path;
		}

		string TwoLzh()
		{
			// The copy is named b.lzh so that its output can be looked for under dir/b.
			string path = Path.Combine(dir, "b.lzh");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "two.lzh"), path);
			return path;
		}

		string Extract(string archive)
		{
			// The target folder comes from the current ExtractInfo settings, so each test sets
			// them before calling this.
			return Program.ExtractAll(null, archive, ExtractInfo.GetExtractDir(archive));
		}

		[Fact]
		public void CommandLineExtractsEachArchiveBesideItselfBySavedSettings()
		{
			string zip = MakeZip(Path.Combine(dir, "a.zip"), "a/readme.txt", "a/sub/x.txt");
			string lzh = TwoLzh();
			// Main is expected to extract by the saved file, so the reset defaults (Shoko, Proper)
			// are written first.
			ExtractInfo.SaveSettings();

			// Main is static and non-public; its single string[] argument has to be wrapped in an
			// object[] for Invoke.
			typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
				.Invoke(null, new object[] { new[] { zip, lzh } });

			// a.zip has one top-level folder, a, so Proper puts it straight into dir. two.lzh has
			// two top-level files, so they go into dir/b.
			Assert.Equal("a/readme.txt", File.ReadAllText(Path.Combine(dir, "a", "readme.txt")));
			Assert.Equal("a/sub/x.txt", File.ReadAllText(Path.Combine(dir, "a", "sub", "x.txt")));
			Assert.Equal("one\n", File.ReadAllText(Path.Combine(dir, "b", "one.txt")));
			Assert.Equal("two\n", File.ReadAllText(Path.Combine(dir, "b", "two.txt")));
			Assert.False(Directory.Exists(Path.Combine(dir, Consts.PiyoTempDirName)));
		}

		[Fact]
		public void DropOnMainWindowShowsEachListingSeparated()
		{
			string first = MakeZip(Path.Combine(dir, "first.zip"), "f.txt");
			string second = MakeZip(Path.Combine(dir, "second.zip"), "s.txt");
			using (var form = new FormMain())
			{
				var data = new DataObject(DataFormats.FileDrop, new[] { first, second });
				Call(form, "FormMain_DragDrop", form,
					new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

				string text = Field<TextBox>(form, "textResult").Text;
				// Listings are joined by CRLF, 70 hyphens and CRLF. Each listing is a heading, a
				// blank line and then the extracted paths.
				string separator = "\r\n" + new string('-', 70) + "\r\n";
				Assert.Equal(
					"UnZip32.dll を用いて解凍．\r\n\r\n" + Path.Combine(dir, "f.txt") + "\r\n" + separator +
					"UnZip32.dll を用いて解凍．\r\n\r\n" + Path.Combine(dir, "s.txt") + "\r\n", text);
				Assert.True(form.Enabled);
			}
		}

		/// <summary>
		/// Rows traced: Direct with two entries puts x.txt in dir, Folder with one entry puts it
		/// under arc, Proper with one entry puts it in dir, and Proper with two entries puts it
		/// under arc.
		/// </summary>
		[Theory]
		[InlineData(ExtractMethod.Direct, true, "x.txt")]
		[InlineData(ExtractMethod.Folder, false, "arc/x.txt")]
		[InlineData(ExtractMethod.Proper, false, "x.txt")]
		[InlineData(ExtractMethod.Proper, true, "arc/x.txt")]
		public void ExtractMethodPlacesTopLevelEntries(ExtractMethod method, bool several, string expected)
		{
			ExtractInfo.extractMethod = method;
			string zip = several ? MakeZip(Path.Combine(dir, "arc.zip"), "x.txt", "y.txt")
			                     : MakeZip(Path.Combine(dir, "arc.zip"), "x.txt");

			string result = Extract(zip);

			Assert.True(File.Exists(Path.Combine(dir, expected)));
			// The arc folder must exist exactly when the expected path is inside it.
			Assert.Equal(expected.StartsWith("arc/"), Directory.Exists(Path.Combine(dir, "arc")));
			Assert.Contains(Path.Combine(dir, expected), result);
			Assert.DoesNotContain(Consts.PiyoTempDirName, result);
			Assert.False(Directory.Exists(Path.Combine(dir, Consts.PiyoTempDirName)));
		}

		[Theory]
		[InlineData(false, "old")]
		[InlineData(true, "x.txt")]
		public void ExistingFileIsReplacedOnlyWithForceOverwrite(bool force, string expected)
		{
			ExtractInfo.extractMethod = ExtractMethod.Direct;
			ExtractInfo.forceOverwrite = force;
			File.WriteAllText(Path.Combine(dir, "x.txt"), "old");

			string result = Extract(MakeZip(Path.Combine(dir, "arc.zip"), "x.txt"));

			Assert.Equal(expected, File.ReadAllText(Path.Combine(dir, "x.txt")));
			// With force off, the old file is kept and the result text is empty; with force on, it
			// is replaced and the result is not empty.
			Assert.Equal(force, result != "");
			Assert.False(Directory.Exists(Path.Combine(dir, Consts.PiyoTempDirName)));
		}

		[Fact]
		public void ArchiveWithWrongExtensionIsFoundByTheTrialLoop()
		{
			// A zip named .lzh; the UnZip32 heading shows the zip handler was used despite the
			// extension.
			string result = Extract(MakeZip(Path.Combine(dir, "zip.lzh"), "w.txt"));

			Assert.StartsWith("UnZip32.dll を用いて解凍．", result);
			Assert.Equal("w.txt", File.ReadAllText(Path.Combine(dir, "w.txt")));
		}

		[Fact]
		public void PathsWithSpacesAreExtracted()
		{
			string spaced = Path.Combine(dir, "my dir");
			Directory.CreateDirectory(spaced);

			Extract(MakeZip(Path.Combine(spaced, "my arc.zip"), "in side.txt"));

			Assert.Equal("in side.txt", File.ReadAllText(Path.Combine(spaced, "in side.txt")));
		}

		[Fact]
		public void ExtractThrowsForMissingFileAndForFileNoDllAccepts()
		{
			// Text with a .zip name checks the failure path, which is reached when no handler
			// accepts the file.
			string text = Path.Combine(dir, "plain.zip");
			File.WriteAllText(text, "not an archive");
			using (var archiver = new ArchiverWrapper())
			{
				string missing = Path.Combine(dir, "none.zip");
				Assert.Equal(missing + " は存在しません．",
					Assert.Throws<ApplicationException>(() => archiver.Extract(null, missing, dir)).Message);
				Assert.Equal(text + " を解凍可能な DLL がありません．",
					Assert.Throws<ApplicationException>(() => archiver.Extract(null, text, dir)).Message);
			}
		}
	}
}
