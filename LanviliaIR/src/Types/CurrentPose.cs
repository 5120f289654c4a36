namespace Lanvilia.IR.Types
{
	/// <summary>
	/// 当前位姿类型
	/// </summary>
	public enum CurrentPose
	{
		/// <summary>
		/// 关节坐标系中的成员
		/// </summary>
		J_POS,     // in joint space
		/// <summary>
		/// 笛卡尔坐标系中的成员
		/// </summary>
		L_POS  // in cartesian space
	};
}
