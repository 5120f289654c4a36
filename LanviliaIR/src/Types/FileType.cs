namespace Lanvilia.IR.Types
{
	/// <summary>
	/// Each value maps to one controller directory. For example, UserProgram maps to the plains
	/// directory.
	/// </summary>
	public enum FileType
	{
		/// <summary>
		///用户程序
		/// </summary>
		UserProgram,
		/// <summary>
		///分块程序
		/// </summary>
		BlockProgram,
		/// <summary>
		///轨迹程序
		/// </summary>
		TrajectoryProgram,
		/// <summary>
		///临时文件
		/// </summary>
		TmpFile
	}
}
