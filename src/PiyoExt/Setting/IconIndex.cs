/*
 * Orders the icon slots by declaration, from Ext = 0 through Hki = 16.
 */
namespace PiyoExt.Setting
{
	/// <summary>
	/// アイコンのインデックスを示す列挙型
	/// </summary>
	public enum IconIndex
	{
		Ext,
		Piyo,
		Furo,
		Kara,
		Lha,
		Zip,
		Cab,
		Rar,
		SevenZ,
		Gca,
		Tar,
		Bga,
		Ace,
		Arj,
		Yz1,
		Imp,
		Hki
	}
}
