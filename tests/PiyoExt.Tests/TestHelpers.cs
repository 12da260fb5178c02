/*
 * Reflection access to private fields and methods, a reset of the global settings, and creation of
 * temp folders for the tests. The assembly attribute runs all tests one at a time, because they
 * share the static ExtractInfo fields, the settings file and registry keys.
 */
using System.IO;
using System.Reflection;
using PiyoExt.Setting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PiyoExt.Tests
{
	internal static class TestHelpers
	{
		// フォームなどの private なフィールドを取り出す
		public static T Field<T>(object target, string name)
		{
			// Looks up the field by exact name on the runtime type; a wrong name gives null and
			// then a NullReferenceException.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		// private なメソッドを呼ぶ
		public static object Call(object target, string name, params object[] args)
		{
			// Public methods are found too. An overloaded name makes GetMethod throw
			// AmbiguousMatchException.
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		// 設定を既定値に戻し，設定ファイルを消す
		public static void ResetSettings()
		{
			ExtractInfo.extractTo = ExtractTo.Shoko;
			ExtractInfo.extractMethod = ExtractMethod.Proper;
			ExtractInfo.determinedPath = "";
			ExtractInfo.forceOverwrite = false;
			ExtractInfo.openAfterExtract = false;
			// File.Delete does not throw when the file is already missing.
			File.Delete(Consts.SETTING_FILE_PATH);
		}

		// 空の作業フォルダを作る
		public static string NewTempDir()
		{
			// A random name keeps folders from separate tests and runs apart.
			string dir = Path.Combine(Path.GetTempPath(), "piyoext-test-" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
