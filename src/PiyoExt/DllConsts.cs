/*
 * Holds, for each supported archive format, four constants: the archiver DLL file name, the name
 * of its exported command function, a command-line template, and a comma-separated list of file
 * extensions for that DLL. The groups are independent of one another and share only the naming
 * pattern DllName, FuncName, Command and Extensions plus a format suffix. Every template carries
 * {file} and {dir} placeholders, which must be replaced with the archive path and the destination
 * directory before the string is passed to the function.
 */
namespace PiyoExt
{
	internal static class DllConsts
	{
        public const string DllNameLha = "Unlha32.dll";
        public const string FuncNameLha = "Unlha";
        /// <summary>
        /// Templates are stored verbatim; {file} and {dir} are literal tokens, not numeric
        /// String.Format slots, so they have to be substituted by text replacement.
        /// </summary>
        public const string CommandLha = @"x -a1 {file} {dir} *";
        /// <summary>
        /// Extensions keep their leading dot and are separated by commas without spaces; for
        /// example, splitting on ',' gives ".lzh", ".lha" and ".lzs".
        /// </summary>
        public const string ExtensionsLha = ".lzh,.lha,.lzs";

        public const string DllNameZip = "UnZip32.dll";
        public const string FuncNameZip = "UnZip";
        public const string CommandZip = "-x {file} {dir} *";
        public const string ExtensionsZip = ".zip,.jar";

        public const string DllNameCab = "Cab32.dll";
        public const string FuncNameCab = "Cab";
        public const string CommandCab = "-x {file} {dir} *";
        public const string ExtensionsCab = ".cab";

        public const string DllNameRar = "Unrar32.dll";
        public const string FuncNameRar = "Unrar";
        public const string CommandRar = "-x {file} {dir} *";
        public const string ExtensionsRAR = ".rar";

        public const string DllName7z = "7-zip32.dll";
        public const string FuncName7z = "SevenZip";
        public const string Command7z = @"x {file} {dir} *";
        public const string Extensions7z = ".7z";

        public const string DllNameGca = "UnGCA32.dll";
        public const string FuncNameGca = "UnGCA";
        public const string CommandGca = @"e -sx1 {file} {dir} *";
        public const string ExtensionsGca = ".gca";

        public const string DllNameTar = "Tar32.dll";
        public const string FuncNameTar = "Tar";
        public const string CommandTar = @"-zxvf {file} {dir} *";
        /// <summary>
        /// Unlike the other lists, this one contains a two-part suffix, ".tar.gz", alongside plain
        /// ones such as ".gz".
        /// </summary>
        public const string ExtensionsTar = ".tar,.tar.gz,.tgz,.taz,.gz,.z,.bz2,.cpio,.rpm,.deb";

        public const string DllNameBga = "Bga32.dll";
        public const string FuncNameBga = "Bga";
        public const string CommandBga = @"x -a {file} {dir} *";
        public const string ExtensionsBga = ".gza,.bza";

        public const string DllNameAce = "UnAceV2J.dll";
        public const string FuncNameAce = "UnAce";
        public const string CommandAce = @"x {file} {dir} *";
        public const string ExtensionsAce = ".ace";

        public const string DllNameArj = "Unarj32J.dll";
        public const string FuncNameArj = "Unarj";
        public const string CommandArj = @"x -jyc {file} {dir} *";
        public const string ExtensionsArj = ".arj";

        public const string DllNameYz1 = "Yz1.dll";
        public const string FuncNameYz1 = "Yz1";
        public const string CommandYz1 = @"x {file} {dir} *";
        public const string ExtensionsYz1 = ".yz1";

        public const string DllNameImp = "UnImp32.dll";
        public const string FuncNameImp = "UnImp";
        public const string CommandImp = @"x {file} {dir} *";
        public const string ExtensionsImp = ".imp";

        public const string DllNameHki = "UnHki32.dll";
        public const string FuncNameHki = "UnHki";
        public const string CommandHki = @"x {file} {dir} *";
        public const string ExtensionsHki = ".hki";

        public const string DllNameBelon = "Unbel32.dll";
        public const string FuncNameBelon = "Unbel";
        /// <summary>
        /// This is the only template with no leading command word and no trailing '*'; it consists
        /// solely of the two placeholders.
        /// </summary>
        public const string CommandBelon = @"{file} {dir}";
        public const string ExtensionsBelon = ".bel";
	}
}
