using System.Collections.Generic;
using Lanvilia.IR.Types;

namespace Lanvilia.IR.ProgramPoses
{
	/// <summary>
	/// Poses are addressed by their index inside the program file, not by line number. Duplicate
	/// indices are rejected with POSE_INDEX_DUPLICATED.
	/// </summary>
	public interface IProgramPoses
	{
		/// <summary>
		/// 读取程序中对应位姿指令
		/// </summary>
		/// <param name="programName"></param>
		/// <param name="index"></param>
		/// <param name="ft"></param>
		(ProgramPose pose, StatusCode sc) Read(string programName, int index,FileType ft = FileType.UserProgram);

		/// <summary>
		/// 读取位姿
		/// </summary>
		/// <param name="programName"></param>
		/// <param name="ft"></param>
		/// <returns></returns>
		(List<ProgramPose>,StatusCode) ReadAllPoses(string programName, FileType ft = FileType.UserProgram);

		/// <summary>
		/// 更新程序中对应位姿指令
		/// </summary>
		/// <param name="programName"></param>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="ft"></param>
		StatusCode Write(string programName, int index, ProgramPose value,FileType ft = FileType.UserProgram);

		/// <summary>
		/// 添加程序中对应位姿指令
		/// </summary>
		/// <param name="programName"></param>
		/// <param name="index"></param>
		/// <param name="value"></param>
		/// <param name="ft"></param>
		StatusCode Add(string programName, int index, ProgramPose value,FileType ft = FileType.UserProgram);

		/// <summary>
		/// 删除位姿
		/// </summary>
		/// <param name="programName"></param>
		/// <param name="index"></param>
		/// <param name="ft"></param>
		StatusCode Delete(string programName, int index,FileType ft = FileType.UserProgram);

		/// <summary>
		/// 转换位姿
		/// </summary>
		/// <param name="pose"></param>
		/// <param name="toType"></param>
		(ProgramPose newpose, StatusCode sc) ConvertPose(ProgramPose pose, PoseType toType);
	}
}
