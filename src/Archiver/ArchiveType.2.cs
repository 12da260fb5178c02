namespace Archiver
{
	/// <summary>
	/// 書庫の種類
	/// </summary>
	public enum ArchiveType
	{
		/// <summary>
		/// Order matches the archive kinds in IconIndex after its first two entries.
		/// </summary>
		LHA, ZIP, CAB, RAR, SevenZ, GCA, TAR, BGA, ACE, ARJ, YZ1, IMP, HKI
	}
}
