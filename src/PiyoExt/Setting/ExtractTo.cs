namespace PiyoExt.Setting
{
	/// <summary>
	/// 解凍先を示す列挙型
	/// </summary>
	public enum ExtractTo
	{
		Shoko,
		MyDocument,
		Desktop,
		Temp,
		Determine
	}
}
