namespace Lanvilia.IR.Types
{
	/// <summary>
	/// Every coordinate call takes this to choose between user frames and tool frames.
	/// </summary>
	public enum CoordinateType
	{
		/// <summary>
		/// 用户坐标系
		/// </summary>
		UserCoordinate,
		/// <summary>
		/// 工具坐标系
		/// </summary>
		ToolCoordinate
	}
}
