namespace PiyoExt.Setting
{
	/// <summary>
	/// 解凍方法を示す列挙型
	/// </summary>
	public enum ExtractMethod
	{
		Direct,
		Folder,
		Proper
	}
}
