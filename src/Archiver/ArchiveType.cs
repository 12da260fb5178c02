namespace Archiver
{
	/// <summary>
	/// 解凍DLLの種類を指定する列挙型．
	/// </summary>
	public enum ArchiveType
	{
		NOUSE = int.MinValue,
		/// <summary>
		/// Order matches the archive kinds in IconIndex after its first four entries.
		/// </summary>
		LHA = 0, ZIP, CAB, RAR, SevenZ, GCA, TAR, BGA, ACE, ARJ, YZ1, IMP, HKI
	}
}
